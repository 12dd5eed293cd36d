/// <summary>
/// The battle's fixed numbers: the hero's attack interval, how long a world or guild boss fight
/// lasts, and how much harder a critical hit strikes.
/// </summary>
public class Config : Singleton<Config>
{
    public float HeroAttackInterval = 0.2f;
    public float BossFightSeconds = 30f;
    public float CritMultiple = 2f;
}
