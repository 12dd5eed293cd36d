/// <summary>
/// The channels that CastEvent names through a constant.
/// </summary>
public static class MessageType
{
    public const string Data = "Data";
}
