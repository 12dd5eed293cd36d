namespace IxdeZo.Data
{
    /// <summary>
    /// One line of the pet activity's score rank: the place, the player's name and the score
    /// (below zero when the score is not shown).
    /// </summary>
    public class PetActivityRankInfo
    {
        public int Rank;
        public string Name;
        public int Score;
    }
}
