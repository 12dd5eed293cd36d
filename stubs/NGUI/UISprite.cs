// Stand-in for NGUI's UISprite: a widget that shows one sprite of an atlas, by name.
public class UISprite : UIWidget
{
    [UnityEngine.SerializeField]
    private string mSpriteName = string.Empty;

    /// <summary>How much of a filled sprite shows, from 0 to 1.</summary>
    public float fillAmount = 1f;

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}
