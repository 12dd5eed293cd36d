/// <summary>
/// A hit to be computed; the battle system's, only named here.
/// </summary>
public class HitMessage
{
}
