using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace IxdeZo.Data
{
    /// <summary>
    /// The guild's gift module: the members' open genius fragment requests and the requests the
    /// player may still make.
    /// </summary>
    public class GuildGiftModuleInfo
    {
        public List<GeniusGiftRequestData> RequestList = new List<GeniusGiftRequestData>();
        public ObscuredInt RequestChanceRemain;
    }
}
