namespace IxdeZo.Data
{
    /// <summary>
    /// A set of battle attributes (the ones SLAttri names): what equipment and refining give.
    /// </summary>
    public class SLAttribute
    {
        public float HP;
        public float PhyAttack;
        public float MagAttack;
        public float Critical;
        public float Armour;
        public float MagicRes;
        public float Dodge;
        public float Hit;
        public float Tenacity;
        public float Arp;
        public float Mgp;

        /// <summary>
        /// The attributes of one refine table row at the given level: the row's values times the
        /// level.
        /// </summary>
        public SLAttribute(RefineAttriData data, int level)
        {
            HP = data.HP * level;
            PhyAttack = data.PhyAttack * level;
            MagAttack = data.MagAttack * level;
            Critical = data.Critical * level;
            Armour = data.Armour * level;
            MagicRes = data.MagicRes * level;
            Dodge = data.Dodge * level;
            Hit = data.Hit * level;
            Tenacity = data.Tenacity * level;
            Arp = data.Arp * level;
            Mgp = data.Mgp * level;
        }

        public SLAttribute(EquipData data)
        {
            HP = data.HP;
            PhyAttack = data.PhyAttack;
            MagAttack = data.MagAttack;
            Critical = data.Critical;
            Armour = data.Armour;
            MagicRes = data.MagicRes;
            Dodge = data.Dodge;
            Hit = data.Hit;
            Tenacity = data.Tenacity;
            Arp = data.Arp;
            Mgp = data.Mgp;
        }

        /// <summary>
        /// The attributes that are not zero, in SLAttri order (those that the set holds).
        /// </summary>
        public System.Collections.Generic.Dictionary<SLAttri, float> GetNonEmptyAttriList()
        {
            var list = new System.Collections.Generic.Dictionary<SLAttri, float>();
            foreach (SLAttri attri in System.Enum.GetValues(typeof(SLAttri)))
            {
                System.Reflection.FieldInfo field = typeof(SLAttribute).GetField(attri.ToString());
                float value = field == null ? 0f : (float)field.GetValue(this);
                if (value != 0f)
                {
                    list.Add(attri, value);
                }
            }
            return list;
        }

        public float GetAttri(SLAttri attri)
        {
            System.Reflection.FieldInfo field = typeof(SLAttribute).GetField(attri.ToString());
            return field == null ? 0f : (float)field.GetValue(this);
        }
    }
}
