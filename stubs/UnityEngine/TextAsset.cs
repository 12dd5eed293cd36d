// Stand-in for UnityEngine.TextAsset: an asset that holds a text.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; private set; }

        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
    }
}
