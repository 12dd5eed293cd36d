namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the monster table: a monster's attributes at level 1.
    /// </summary>
    [System.Serializable]
    public class MonsterData
    {
        public int ID;
        public string Name;
        public float MaxHP;
        public float Attack;
        public float Armour;
        public float AttackInterval;
        public string Title;
        public bool IsBoss;
        public string ShowModelName;
        public DamageType DamageType;
    }
}
