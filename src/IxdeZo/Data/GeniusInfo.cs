using System;
using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// One genius (talent) from the genius table. GeniusManager holds the templates; a hero's
    /// geniuses are copies that carry the level the hero has reached.
    /// </summary>
    public class GeniusInfo
    {
        public int Id;
        public string Name;
        public int QualityLevel;
        public GeniusOccupationType OccupationType;
        public int DiamondPrice;
        public int GoldPrice;
        /// <summary>
        /// The fragments given instead when a hero that has the genius gets it again.
        /// </summary>
        public int ChangeFragNum;
        /// <summary>
        /// The fragments needed to unlock the next level.
        /// </summary>
        public int unlockNextLevelHonour;
        /// <summary>
        /// How many fragments of it a guild member may give to one request.
        /// </summary>
        public int GiftNum;
        /// <summary>
        /// The guild gold that giving one fragment earns.
        /// </summary>
        public int GuildGoldGet;
        /// <summary>
        /// How many fragments of it a guild request asks for.
        /// </summary>
        public int RequestNum;
        public int CurLevel;
        public string EffectDes;
        public int MaxLevel;
        public List<string> SourceList;
        /// <summary>
        /// It sits in one of its hero's genius slots (set for the heroes that the server sends).
        /// </summary>
        public bool IsEquiped;

        public int CurrentLevel
        {
            get { return CurLevel; }
        }

        public GeniusInfo(GeniusData data)
        {
            Id = data.Id;
            Name = data.Name;
            QualityLevel = data.QualityLevel;
            OccupationType = (GeniusOccupationType)Enum.Parse(typeof(GeniusOccupationType), data.OccupationType);
            DiamondPrice = data.DiamondPrice;
            GoldPrice = data.GoldPrice;
            ChangeFragNum = data.ChangeFragNum;
            unlockNextLevelHonour = data.UnlockNextLevelHonour;
            GiftNum = data.GiftNum;
            GuildGoldGet = data.GuildGoldGet;
            RequestNum = data.RequestNum;
            EffectDes = data.EffectDes;
            MaxLevel = data.MaxLevel;
            SourceList = data.SourceList;
        }

        /// <summary>The name as the player reads it: Name is its key in the localization tables.</summary>
        public string LocalName
        {
            get { return LocalizationHelper.FormatString(Name); }
        }

        public string LocalEffectDes
        {
            get { return LocalizationHelper.FormatString(EffectDes); }
        }

        /// <summary>The genius's one description: its effect's.</summary>
        public string LocalDes
        {
            get { return LocalEffectDes; }
        }

        /// <summary>
        /// Readies a genius shown as a reward: it takes the level that the current hero has of
        /// it, or the first level when the hero has none yet.
        /// </summary>
        public void AddCurrentLevelForShow()
        {
            GeniusInfo owned = User.Me.CurHero.GeniusList.Find(t => t.Id == Id);
            CurLevel = owned != null ? owned.CurLevel : 1;
        }

        /// <summary>The current hero has it.</summary>
        public bool IsUnlocked
        {
            get { return User.Me.CurHero.ContainsGenius(this); }
        }

        public bool ReachMaxLevel
        {
            get { return CurLevel >= MaxLevel; }
        }

        /// <summary>The hero has the fragments that the next level needs.</summary>
        public bool IsLevelUpAvailable
        {
            get
            {
                int frags;
                User.Me.CurHero.GeniusFragList.TryGetValue(Id, out frags);
                return !ReachMaxLevel && frags >= unlockNextLevelHonour;
            }
        }

        public string GeniusName
        {
            get { return Name; }
        }

        public GeniusInfo GetCopy()
        {
            return (GeniusInfo)MemberwiseClone();
        }

        public GeniusSaveData GetSaveData()
        {
            GeniusSaveData data = new GeniusSaveData();
            data.Id = Id;
            data.CurLevel = CurLevel;
            return data;
        }
    }
}
