// Stand-in for NGUI's UITexture: a widget that shows a texture, optionally only partly filled.
using UnityEngine;

public class UITexture : UIWidget
{
    [SerializeField]
    private Texture mTexture;

    [SerializeField]
    private float mFillAmount = 1f;

    public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

    /// <summary>How much of the texture is shown, from 0 to 1.</summary>
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}
