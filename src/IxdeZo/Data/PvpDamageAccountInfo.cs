namespace IxdeZo.Data
{
    /// <summary>
    /// One place of the PvP damage ranking: the hero's name and the damage it dealt in PvP.
    /// </summary>
    public class PvpDamageAccountInfo
    {
        public int Rank;
        public string Name;
        public float PvpDamageAccount;
    }
}
