namespace IxdeZo.Data
{
    /// <summary>
    /// A monster of the monster table, as stages, dungeons and bosses name it by ID.
    /// </summary>
    public class MonsterInfo
    {
        public int ID;
        public string ShowName;
        public string Name;
        public float MaxHP;
        public float Attack;
        public float Armour;
        public float AttackInterval;
        public string Title;
        public bool IsBoss;
        public string ShowModelName;
        public DamageType DamageType;

        public MonsterInfo(MonsterData data)
        {
            ID = data.ID;
            ShowName = data.Name;
            Name = data.Name;
            MaxHP = data.MaxHP;
            Attack = data.Attack;
            Armour = data.Armour;
            AttackInterval = data.AttackInterval;
            Title = data.Title;
            IsBoss = data.IsBoss;
            ShowModelName = data.ShowModelName;
            DamageType = data.DamageType;
        }

        public MonsterInfo GetCopy()
        {
            return (MonsterInfo)MemberwiseClone();
        }
    }
}
