// Stand-in for NGUI's UISprite: a widget that shows one sprite of an atlas, by name.
public class UISprite : UIWidget
{
    [UnityEngine.SerializeField]
    private string mSpriteName = string.Empty;

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}
