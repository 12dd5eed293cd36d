using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// One artifact of the artifact table for the current hero: four bonus tiers (ids 1 to 4). A
    /// tier can be activated once twice its id of the hero's eight equipment positions reach its
    /// refine level; once every tier is active the artifact is doubled tier by tier, when all
    /// eight positions reach the tier's level.
    /// </summary>
    public class ArtifactInfo
    {
        public int Id;
        public string Name;
        public Dictionary<int, int> ArtifactAttriNeedData = new Dictionary<int, int>();
        public Dictionary<int, SLAttribute> ArtifactAttriData = new Dictionary<int, SLAttribute>();
        public Dictionary<int, bool> ActivateAttriList = new Dictionary<int, bool>();
        public Dictionary<int, bool> DoubledAttriList = new Dictionary<int, bool>();

        public ArtifactInfo(ArtifactData data)
        {
            Id = data.Id;
            Name = data.Name;
            for (int id = 1; id <= data.NeedRefineLevel.Count; id++)
            {
                ArtifactAttriNeedData[id] = data.NeedRefineLevel[id - 1];
                ArtifactAttriData[id] = new SLAttribute(data.TierAttri[id - 1], 1);
                ActivateAttriList[id] = false;
                DoubledAttriList[id] = false;
            }
        }

        public string LocalName
        {
            get { return LocalizationHelper.FormatString(Name); }
        }

        /// <summary>Every tier is active, so the next activation doubles.</summary>
        public bool IsDouble
        {
            get { return !ActivateAttriList.ContainsValue(false); }
        }

        /// <summary>
        /// Activates (or, once all are active, doubles) each tier whose refine threshold is met,
        /// and casts "ArtifactActivate" on "Data" when one changed.
        /// </summary>
        public void ActivateAttribute()
        {
            bool isDouble = IsDouble;
            bool changed = false;
            foreach (int id in new List<int>(ArtifactAttriNeedData.Keys))
            {
                int reached = EquipRefineManager.Instance.GetReachedRefineNum(ArtifactAttriNeedData[id]);
                if (!isDouble && !ActivateAttriList[id] && reached >= id * 2)
                {
                    ActivateAttriList[id] = changed = true;
                }
                else if (isDouble && !DoubledAttriList[id] && reached >= EquipRefineManager.PosCount)
                {
                    DoubledAttriList[id] = changed = true;
                }
            }
            if (changed)
            {
                Singleton<MessageManager>.Instance.CastEvent("Data", "ArtifactActivate");
            }
        }
    }
}
