namespace IxdeZo.Data
{
    /// <summary>
    /// A monster of the monster table, as stages, dungeons and bosses name it by ID.
    /// </summary>
    public class MonsterInfo
    {
        public int ID;
        public string ShowName;
        public float MaxHP;
        public float Attack;
        public float Armour;
        public float AttackInterval;

        public MonsterInfo(MonsterData data)
        {
            ID = data.ID;
            ShowName = data.Name;
            MaxHP = data.MaxHP;
            Attack = data.Attack;
            Armour = data.Armour;
            AttackInterval = data.AttackInterval;
        }

        public MonsterInfo GetCopy()
        {
            return (MonsterInfo)MemberwiseClone();
        }
    }
}
