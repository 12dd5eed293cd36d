namespace IxdeZo.Data
{
    /// <summary>
    /// What the battle field is doing: fighting a stage's monsters, waiting for the boss challenge
    /// after a lost boss fight, or one of the boss and opponent fights.
    /// </summary>
    public enum EStageState
    {
        Normal,
        Prepare,
        ChallengeBoss,
        ChallengeDungeonBoss,
        ChallengePVP,
        ChallengeWorldBoss,
        ChallengeGuildBoss,
        ChallengeSecret,
    }
}
