using System;

namespace IxdeZo.Data
{
    /// <summary>
    /// One piece of equipment: a row of the class's equipment table plus the colour it was made
    /// with. The class tables in EquipManager hold the templates; GetCopy makes the pieces players
    /// own.
    /// </summary>
    public class EquipInfo
    {
        public int ID;
        public string Name;
        public string Des;
        public int QualityLevel;
        public EquipPos EquipPosition;
        public MatchedHeroType MatchedHeroType;
        public EquipColor EquipColor;
        public int JewelNum;
        /// <summary>
        /// The battle attributes of the table row.
        /// </summary>
        public SLAttribute BaseAttribute;
        /// <summary>
        /// The base attributes that the colour adds; empty until CreateColorAttribute runs.
        /// </summary>
        public FLAttribute ColorAttribute = new FLAttribute();
        /// <summary>
        /// Set when a hero gains the piece, so that it is shown as new.
        /// </summary>
        public bool IsNew;

        public EquipInfo(EquipData data)
        {
            ID = data.ID;
            Name = data.Name;
            Des = data.Des;
            QualityLevel = data.QualityLevel;
            EquipPosition = (EquipPos)Enum.Parse(typeof(EquipPos), data.EquipPosition);
            MatchedHeroType = (MatchedHeroType)Enum.Parse(typeof(MatchedHeroType), data.MatchedHeroType);
            BaseAttribute = new SLAttribute(data);
            JewelNum = data.JewelNum;
        }

        /// <summary>The name as the player reads it: Name is its key in the localization tables.</summary>
        public string LocalName
        {
            get { return LocalizationHelper.FormatString(Name); }
        }

        public string LocalDes
        {
            get { return LocalizationHelper.FormatString(Des); }
        }

        /// <summary>
        /// Rebuilds a saved piece from the template with the saved ID in the hero's class table.
        /// </summary>
        public EquipInfo(EquipSaveData data, HeroInfo hero)
            : this(Singleton<EquipManager>.Instance.GetBaseEquipList(hero.HeroType).Find(t => t.ID == data.ID))
        {
            EquipColor = (EquipColor)Enum.Parse(typeof(EquipColor), data.EquipColor);
            ColorAttribute = data.ColorAttribute;
            IsNew = data.IsNew;
        }

        private EquipInfo(EquipInfo other)
        {
            ID = other.ID;
            QualityLevel = other.QualityLevel;
            EquipPosition = other.EquipPosition;
            MatchedHeroType = other.MatchedHeroType;
            Name = other.Name;
            Des = other.Des;
            EquipColor = other.EquipColor;
            JewelNum = other.JewelNum;
            BaseAttribute = other.BaseAttribute;
            ColorAttribute = other.ColorAttribute;
            IsNew = other.IsNew;
        }

        /// <summary>
        /// True when the piece is for every class or for the current hero's class. MatchedHeroType
        /// and HeroType number the classes differently, so they are compared by name.
        /// </summary>
        public bool MatchCurHero
        {
            get
            {
                return MatchedHeroType == MatchedHeroType.All || MatchedHeroType.ToString() == User.Me.CurHero.HeroType.ToString();
            }
        }

        /// <summary>
        /// The battle attributes that count for the piece's point. The colour attributes are base
        /// attributes and are not part of them.
        /// </summary>
        public SLAttribute FinalAttribute
        {
            get { return BaseAttribute; }
        }

        /// <summary>
        /// The melt value that melting gives, which the colour decides.
        /// </summary>
        public int MeltValue
        {
            get { return Singleton<EquipManager>.Instance.EquipColorMeltDic[EquipColor]; }
        }

        /// <summary>
        /// The level shown for the quality level: the display table's row of its five-level step.
        /// </summary>
        public int DisplayLevel
        {
            get { return LocalData.Instance.EquipDisplayData[Singleton<EquipManager>.Instance.GetClosestLevel(QualityLevel) / 5].DisplayLevel; }
        }

        public int Point
        {
            get { return Singleton<EquipManager>.Instance.GetPoint(this); }
        }

        public bool IsEquiped
        {
            get { return User.Me.CurHero.EquipedList.ContainsValue(this); }
        }

        public EquipInfo GetCopy()
        {
            return new EquipInfo(this);
        }

        /// <summary>
        /// Gives the piece its colour: the colour attributes of the quality level in the current
        /// class's colour table, times the colour's random ratio.
        /// </summary>
        public void CreateColorAttribute(EquipColor color)
        {
            EquipColor = color;
            EquipManager manager = Singleton<EquipManager>.Instance;
            ColorAttribute = manager.ColorAttriDic[QualityLevel].Multiply(manager.GetRandomRatio(color));
        }

        /// <summary>
        /// Melts the piece: it leaves the current hero's bag and its melt value goes to the hero.
        /// </summary>
        public void Melten()
        {
            HeroInfo hero = User.Me.CurHero;
            hero.BagEquipList.Remove(this);
            hero.MeltValue += MeltValue;
        }

        public EquipSaveData GetSaveData()
        {
            EquipSaveData data = new EquipSaveData();
            data.ID = ID;
            data.EquipColor = EquipColor.ToString();
            data.ColorAttribute = ColorAttribute;
            data.IsNew = IsNew;
            return data;
        }
    }
}
