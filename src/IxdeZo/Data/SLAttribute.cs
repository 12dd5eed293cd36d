using System;
using System.Collections.Generic;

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
        public SLAttribute()
        {
        }

        /// <summary>The value of one attribute (0 for one that has no field here).</summary>
        public float GetAttri(SLAttri attri)
        {
            System.Reflection.FieldInfo field = GetType().GetField(attri.ToString());
            return field == null ? 0f : (float)field.GetValue(this);
        }

        /// <summary>The attributes whose value is not 0, in SLAttri order.</summary>
        public Dictionary<SLAttri, float> GetNonEmptyAttriList()
        {
            Dictionary<SLAttri, float> dic = new Dictionary<SLAttri, float>();
            foreach (SLAttri attri in Enum.GetValues(typeof(SLAttri)))
            {
                if (GetAttri(attri) != 0f)
                {
                    dic.Add(attri, GetAttri(attri));
                }
            }
            return dic;
        }

        public Dictionary<SLAttri, float> AttriDic
        {
            get { return GetNonEmptyAttriList(); }
        }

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
    }
}
