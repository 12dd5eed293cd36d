// Stand-in for NGUI's NGUIText: the text settings that a label pushes before measuring, and the measuring.
using UnityEngine;

/// <summary>There is no font here: a wide (CJK, full-width) character is as wide as the font size, any other half that.</summary>
public static class NGUIText
{
    /// <summary>The font size that the last label pushed (UILabel.UpdateNGUIText).</summary>
    public static int fontSize = 16;

    /// <summary>The size that measuring uses, set from fontSize by Update.</summary>
    public static int finalSize = 16;

    /// <summary>The width that a label's text may take; there is no wrapping here, so nothing reads it.</summary>
    public static int regionWidth;

    public static void Update(bool request)
    {
        finalSize = fontSize;
    }

    public static void Update()
    {
        Update(true);
    }

    /// <summary>The printed width (widest line) and height (lines times the size) of the text.</summary>
    public static Vector2 CalculatePrintedSize(string text)
    {
        if (string.IsNullOrEmpty(text)) return new Vector2(0f, 0f);
        float width = 0f, line = 0f;
        int lines = 1;
        foreach (char c in text)
        {
            if (c == '\n') { lines++; line = 0f; continue; }
            line += IsWide(c) ? finalSize : finalSize * 0.5f;
            if (line > width) width = line;
        }
        return new Vector2(width, lines * finalSize);
    }

    private static bool IsWide(char c)
    {
        return (c >= 0x1100 && c <= 0x115F) || (c >= 0x2E80 && c <= 0xA4CF) || (c >= 0xAC00 && c <= 0xD7A3)
            || (c >= 0xF900 && c <= 0xFAFF) || (c >= 0xFE30 && c <= 0xFE4F) || (c >= 0xFF00 && c <= 0xFF60) || (c >= 0xFFE0 && c <= 0xFFE6);
    }
}
