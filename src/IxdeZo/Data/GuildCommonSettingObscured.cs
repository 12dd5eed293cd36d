using CodeStage.AntiCheat.ObscuredTypes;

namespace IxdeZo.Data
{
    /// <summary>
    /// A GuildCommonSetting row with its values held obscured: the setting's name, its cost, and
    /// the guild gold and exp it gives.
    /// </summary>
    public class GuildCommonSettingObscured
    {
        public string ValueDescribe;
        public ObscuredFloat CostValue;
        public ObscuredFloat GetValue1;
        public ObscuredFloat GetValue2;

        public GuildCommonSettingObscured(GuildCommonSetting data)
        {
            ValueDescribe = data.ValueDescribe;
            CostValue = data.CostValue;
            GetValue1 = data.GetValue1;
            GetValue2 = data.GetValue2;
        }
    }
}
