using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the artifact table.
    /// </summary>
    [System.Serializable]
    public class ArtifactData
    {
        public int Id;
        public string Name;
        /// <summary>The refine level that each of the four tiers asks of the equipment positions.</summary>
        public List<int> NeedRefineLevel = new List<int>();
        /// <summary>The attributes that each of the four tiers gives.</summary>
        public List<RefineAttriData> TierAttri = new List<RefineAttriData>();
    }
}
