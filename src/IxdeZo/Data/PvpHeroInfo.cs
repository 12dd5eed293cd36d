/*
 * Applies one server hero entry onto a hero built from its class's template through the base
 * constructor. RefreshPVPData first overwrites identity, level and power, then replaces
 * attributes, worn equipment, skills and geniuses only when their keys are present; an absent part
 * keeps the template's values. Slot tables are rebuilt after their lists, because each slot is
 * resolved against the list just filled.
 */
using System.Globalization;
using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// Another player's hero as a PvP fight meets it: a copy of its class's template hero with the
    /// data the server holds for that player applied.
    /// </summary>
    public class PvpHeroInfo : HeroInfo
    {
        public PvpHeroInfo(HeroInfo hero)
            : base(hero)
        {
        }

        /// <summary>
        /// Applies the server's hero entry: "HeroUUID", "Name", "CurLevel" and "Power", and, where
        /// present, the parts under the names the client uploads them with: the attribute points,
        /// "WearEquipData", "SkillData" and "SkillSlotData", "GeniusData" and "GeniusSlotData"
        /// (each a JSON text).
        /// </summary>
        public void RefreshPVPData(JsonData data)
        {
            HeroUUID = data["HeroUUID"].ToString();
            UserHeroName = data["Name"].ToString();
            CurLevel = int.Parse(data["CurLevel"].ToString());
            // Power is read as a float through ReadFloat, so "1234.5" parses the same on any
            // device locale.
            TotalPower = ReadFloat(data, "Power");
            // Only "Strength" is tested; once it is present the other five keys are read as well,
            // and a missing one throws.
            if (data.ContainsKey("Strength"))
            {
                UserAttri.Strength = ReadFloat(data, "Strength");
                UserAttri.Agility = ReadFloat(data, "Agility");
                UserAttri.Intelligence = ReadFloat(data, "Intelligence");
                UserAttri.Spirit = ReadFloat(data, "Spirit");
                UserAttri.Stamina = ReadFloat(data, "Stamina");
                UserAttri.Luck = ReadFloat(data, "Luck");
            }
            if (data.ContainsKey("WearEquipData"))
            {
                // Cleared first so no template equipment survives; Add below throws if two saved
                // items share an EquipPosition.
                EquipedList.Clear();
                foreach (EquipSaveData save in JsonHelper.JsonToClasses<EquipSaveData>(data["WearEquipData"].ToString()))
                {
                    EquipInfo equip = new EquipInfo(save, this);
                    EquipedList.Add(equip.EquipPosition, equip);
                }
            }
            if (data.ContainsKey("SkillData"))
            {
                SkillList.Clear();
                foreach (SkillSaveData save in JsonHelper.JsonToClasses<SkillSaveData>(data["SkillData"].ToString()))
                {
                    SkillInfo skill = new SkillInfo(LocalData.Instance.SkillDataList.Find(t => t.ID == save.Id));
                    skill.CurrentLevel = save.CurrentLevel;
                    SkillList.Add(skill);
                }
                // Read whenever SkillData is present; each slot takes the skill from SkillList
                // just rebuilt, or null if no skill there has that Id.
                SkillSlotInfo.Clear();
                foreach (SkillSlotSaveData save in JsonHelper.JsonToClasses<SkillSlotSaveData>(data["SkillSlotData"].ToString()))
                {
                    SkillSlotInfo.Add(save.SlotId, SkillList.Find(t => t.Id == save.SkillId));
                }
            }
            if (data.ContainsKey("GeniusData"))
            {
                GeniusList.Clear();
                foreach (GeniusSaveData save in JsonHelper.JsonToClasses<GeniusSaveData>(data["GeniusData"].ToString()))
                {
                    // The level is set on the object GetCopy returns, not on the manager's own
                    // entry.
                    GeniusInfo genius = Singleton<GeniusManager>.Instance.GetGeniusInfoById(save.Id).GetCopy();
                    genius.CurLevel = save.CurLevel;
                    GeniusList.Add(genius);
                }
                GeniusSlotInfo.Clear();
                foreach (GeniusSlotSaveData save in JsonHelper.JsonToClasses<GeniusSlotSaveData>(data["GeniusSlotData"].ToString()))
                {
                    // Every slotted GeniusId must be among the GeniusData entries; otherwise
                    // slotted is null and the next line throws.
                    GeniusInfo slotted = GeniusList.Find(t => t.Id == save.GeniusId);
                    slotted.IsEquiped = true;
                    GeniusSlotInfo.Add(save.SlotId, slotted);
                }
            }
        }

        private static float ReadFloat(JsonData data, string key)
        {
            return float.Parse(data[key].ToString(), CultureInfo.InvariantCulture);
        }
    }
}
