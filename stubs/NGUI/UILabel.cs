// Stand-in for NGUI's UILabel: holds the text that the screen shows.
public class UILabel : UIWidget
{
    [UnityEngine.SerializeField]
    private string mText = string.Empty;

    [UnityEngine.SerializeField]
    private int mFontSize = 16;

    public string text { get { return mText; } set { mText = value ?? string.Empty; } }

    public int fontSize { get { return mFontSize; } set { mFontSize = value; } }

    /// <summary>The printed size of the text at this label's font size.</summary>
    public UnityEngine.Vector2 TextLength
    {
        get
        {
            UpdateNGUIText();
            NGUIText.Update();
            return NGUIText.CalculatePrintedSize(mText);
        }
    }

    /// <summary>Pushes this label's font settings into NGUIText, for measuring text as this label prints it.</summary>
    public void UpdateNGUIText()
    {
        NGUIText.fontSize = mFontSize;
    }
}
