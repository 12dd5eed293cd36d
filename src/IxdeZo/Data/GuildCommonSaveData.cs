using System;

namespace IxdeZo.Data
{
    /// <summary>
    /// The hero's saved guild data: the guild gold it holds.
    /// </summary>
    [Serializable]
    public class GuildCommonSaveData
    {
        public int MyGuildGold;
    }
}
