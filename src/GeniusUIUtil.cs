using IxdeZo.Data;

/// <summary>
/// Sprite names of a genius: its icon is its ID, its frame follows its quality level.
/// </summary>
public static class GeniusUIUtil
{
    public static string GetGeniusIconSprite(GeniusInfo genius)
    {
        return genius.Id.ToString();
    }

    public static string GetGeniusIconSprite(int geniusId)
    {
        return geniusId.ToString();
    }

    public static string GetGeniusFrameSprite(GeniusInfo genius)
    {
        return "kuang_" + genius.QualityLevel;
    }
}
