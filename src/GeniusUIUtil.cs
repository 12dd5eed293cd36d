using IxdeZo.Data;

/// <summary>
/// The sprite names of a genius's icon (its ID) and of its frame (its quality). Art is not
/// shipped; the names only have to be stable.
/// </summary>
public static class GeniusUIUtil
{
    public static string GetGeniusIconSprite(GeniusInfo genius)
    {
        return GetGeniusIconSprite(genius.Id);
    }

    public static string GetGeniusIconSprite(int geniusId)
    {
        return "genius_" + geniusId;
    }

    public static string GetGeniusFrameSprite(GeniusInfo genius)
    {
        return "kuang_" + genius.QualityLevel;
    }
}
