using System;

namespace IxdeZo.Data
{
    /// <summary>
    /// The saved state of UpgradeManager: the upgrade level and the rebirth reward still pending.
    /// </summary>
    [Serializable]
    public class UpgradeSaveData
    {
        public int currentLevel;
        public bool OnReborn;
        public CommonRewardSaveData cSData;
    }
}
