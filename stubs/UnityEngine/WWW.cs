// Stand-in for UnityEngine.WWW and Texture2D: a download of a picture by its address. Art is not
// shipped, so what arrives is a blank placeholder texture.
namespace UnityEngine
{
    public class WWW : System.IDisposable
    {
        public WWW(string url)
        {
            texture = new Texture2D { name = url };
        }

        public Texture2D texture { get; private set; }

        public void Dispose() { }
    }

    public class Texture2D : Texture
    {
        public byte[] EncodeToPNG() { return new byte[0]; }
    }
}
