// Stand-in for NGUI's UILabel: holds the text that the screen shows.
public class UILabel : UIWidget
{
    [UnityEngine.SerializeField]
    private string mText = string.Empty;

    [UnityEngine.SerializeField]
    private int mFontSize = 16;

    public string text { get { return mText; } set { mText = value ?? string.Empty; } }

    /// <summary>Pushes this label's font settings into NGUIText, for measuring text as this label prints it.</summary>
    public void UpdateNGUIText()
    {
        NGUIText.fontSize = mFontSize;
    }
}
