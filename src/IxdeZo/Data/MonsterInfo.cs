/*
 * Turns a monster table row into the form that stages and battles read: the constructor copies the
 * row, MonsterGeniusList looks up the genius IDs through GeniusManager on each read, SLAttribute
 * puts the attack under physical or magic by damage type, and GetCopy gives a shallow copy whose
 * numbers can change without touching the held entry.
 */
using System.Collections.Generic;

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
        public string ModelName;
        public int MSkill1_ID;
        public int MSkill2_ID;
        public int ExSkill_ID;
        /// <summary>
        /// This is the same list object as the row's GeniusIdList, and every GetCopy result shares
        /// it too, so adding or removing an ID changes all of them.
        /// </summary>
        public List<int> GeniusIdList;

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
            ModelName = data.ModelName;
            MSkill1_ID = data.MSkill1_ID;
            MSkill2_ID = data.MSkill2_ID;
            ExSkill_ID = data.ExSkill_ID;
            GeniusIdList = data.GeniusIdList;
        }

        /// <summary>The monster's geniuses in their slots, null for an empty one.</summary>
        public List<GeniusInfo> MonsterGeniusList
        {
            get { return GeniusIdList.ConvertAll(id => Singleton<GeniusManager>.Instance.GetGeniusInfoById(id)); }
        }

        /// <summary>Its attributes as equipment's are counted: HP, attack of its damage type, armour.</summary>
        public SLAttribute SLAttribute
        {
            get
            {
                SLAttribute attri = new SLAttribute { HP = MaxHP, Armour = Armour };
                // Any damage type other than PhysicalDamage counts as magic: Attack 50 with a
                // magic type gives MagAttack 50 and leaves PhyAttack unset.
                if (DamageType == DamageType.PhysicalDamage)
                {
                    attri.PhyAttack = Attack;
                }
                else
                {
                    attri.MagAttack = Attack;
                }
                return attri;
            }
        }

        public MonsterInfo GetCopy()
        {
            // Shallow: value fields are copied, but GeniusIdList stays the shared list.
            return (MonsterInfo)MemberwiseClone();
        }
    }
}
