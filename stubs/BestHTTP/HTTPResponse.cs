// Stand-in for BestHTTP's HTTPResponse: the status and the body (as text) of a reply.
namespace BestHTTP
{
    public class HTTPResponse
    {
        public HTTPResponse(int statusCode, string dataAsText)
        {
            StatusCode = statusCode;
            DataAsText = dataAsText;
        }

        public int StatusCode { get; private set; }
        public string DataAsText { get; private set; }

        /// <summary>True for a 2xx status.</summary>
        public bool IsSuccess { get { return StatusCode >= 200 && StatusCode < 300; } }
    }
}
