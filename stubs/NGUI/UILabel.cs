// Stand-in for NGUI's UILabel: holds the text that the screen shows.
public class UILabel : UIWidget
{
    [UnityEngine.SerializeField]
    private string mText = string.Empty;

    public string text { get { return mText; } set { mText = value ?? string.Empty; } }
}
