// Stand-in for NGUI's UISprite: a widget that shows one sprite of an atlas, by name, optionally only
// partly filled.
public class UISprite : UIWidget
{
    [UnityEngine.SerializeField]
    private string mSpriteName = string.Empty;

    [UnityEngine.SerializeField]
    private float mFillAmount = 1f;

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

    /// <summary>How much of the sprite is shown, from 0 to 1.</summary>
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = UnityEngine.Mathf.Clamp01(value); } }
}
