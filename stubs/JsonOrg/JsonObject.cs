// Stand-in for the org.json port that the SDK bridges build and read their JSON messages with. It
// hands the work on to System.Text.Json.
using System.Text.Json.Nodes;

namespace JsonOrg
{
    public class JsonObject
    {
        private readonly System.Text.Json.Nodes.JsonObject _json;

        public JsonObject()
        {
            _json = new System.Text.Json.Nodes.JsonObject();
        }

        public JsonObject(string text)
        {
            _json = JsonNode.Parse(text).AsObject();
        }

        public void Put(string key, string value)
        {
            _json[key] = value;
        }

        public string GetString(string key)
        {
            return _json[key].ToString();
        }

        public bool GetBoolean(string key)
        {
            return _json[key].GetValue<bool>();
        }

        public long GetLong(string key)
        {
            return _json[key].GetValue<long>();
        }

        public override string ToString()
        {
            return _json.ToJsonString();
        }
    }
}
