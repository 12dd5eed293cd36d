using System;
using System.Collections.Generic;
using FensaVel.UI;
using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// The guild battle: the guild main window asks it for the battle's basic data, whose reply
    /// opens the battle's window; the battle's cheers (HP and attack, paid in diamonds, priced and
    /// rated by the GuildBattleEncourageData rows in order) and the hero's soul coins. The basic data
    /// also carries the battle's state, the enlisted heroes and the map's buildings (our five, IDs 1
    /// to 5, and the enemy's, 6 to 10, each with its guards): the guild enlists up to 15 heroes
    /// while Enlisting, puts them as guards in its buildings while Preparing, and attacks the
    /// enemy's standing buildings while Fighting.
    /// </summary>
    public class GuildBattleManager : Singleton<GuildBattleManager>
    {
        private int mySoulCoinNumber;

        /// <summary>
        /// The hero's soul coins, the guild battle store's money; a change casts "Data" SoulCoin.
        /// </summary>
        public int MySoulCoinNumber
        {
            get { return mySoulCoinNumber; }
            set
            {
                int oldValue = mySoulCoinNumber;
                mySoulCoinNumber = value;
                Singleton<MessageManager>.Instance.CastEvent("Data", "SoulCoin", MMUIHelper.Hash("oldValue", oldValue, "newValue", value));
            }
        }

        public int CurrentHPEncourageCount;

        public int CurrentDMGEncourageCount;

        public List<EncourageLog> EncourageLogList = new List<EncourageLog>();

        public BattleStateEnum CurrentBattleState;

        /// <summary>The current hero is one of the battle's enlisted heroes.</summary>
        public bool IsEnlisted;

        public List<string> AllAttenderUUIDList = new List<string>();

        /// <summary>The heroes chosen in the enlist list, sent by Enlist.</summary>
        public List<string> EnlistChosenList = new List<string>();

        public List<BuildingDetailInfo> AllBuildsInfo = new List<BuildingDetailInfo>();

        /// <summary>The battle setup of the hero whose defense detail is asked for.</summary>
        public PvpHeroInfo TempPlayerBattleInfo;

        public bool CanBeAttack(BuildingDetailInfo info)
        {
            return info.BuildingID > 5 && !info.IsBuildDestroyed;
        }

        public void Enlist()
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            data["heroList"] = JsonHelper.Serialize(EnlistChosenList);
            MonoSingleton<ServerManager>.Instance.Send("guildBattleEnlist", data, "guildBattleEnlist");
        }

        public void AddGuardToBuild(int buildingID, string heroUUID)
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            data["buildingID"] = buildingID.ToString();
            data["heroUUID"] = heroUUID;
            MonoSingleton<ServerManager>.Instance.Send("guildBattleAddGuard", data, "guildBattleAddGuard");
        }

        /// <summary>Asks for a guard's battle setup; the reply opens its defense detail.</summary>
        public void GetPlayerBattleInfo(string heroUUID)
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            data["heroUUID"] = heroUUID;
            MonoSingleton<ServerManager>.Instance.Send("getGuildBattlePlayerInfo", data, "getGuildBattlePlayerInfo");
        }

        /// <summary>Sends the current hero's skills and geniuses as its battle setup.</summary>
        public void UploadMyCurrentInfo()
        {
            HeroInfo hero = User.Me.CurHero;
            List<SkillSaveData> skills;
            List<SkillSlotSaveData> slots;
            hero.SaveSkillData(out skills, out slots);
            List<GeniusSaveData> geniuses = new List<GeniusSaveData>();
            hero.GeniusList.ForEach(t => geniuses.Add(t.GetSaveData()));
            List<GeniusSlotSaveData> geniusSlots = new List<GeniusSlotSaveData>();
            foreach (var slot in hero.GeniusSlotInfo)
            {
                if (slot.Value != null)
                {
                    geniusSlots.Add(new GeniusSlotSaveData(slot.Key, slot.Value.Id));
                }
            }
            JsonData data = new JsonData();
            data["myUUID"] = hero.HeroUUID;
            data["Power"] = (int)hero.TotalPower;
            data["SkillData"] = JsonHelper.Serialize(skills);
            data["SkillSlotData"] = JsonHelper.Serialize(slots);
            data["GeniusData"] = JsonHelper.Serialize(geniuses);
            data["GeniusSlotData"] = JsonHelper.Serialize(geniusSlots);
            MonoSingleton<ServerManager>.Instance.Send("uploadGuildBattleInfo", data, "uploadGuildBattleInfo");
        }

        /// <summary>
        /// The map's buildings: each with "BuildingID", "BuildingType" (a BuildingTypeEnum name or
        /// number) and "GuardList" (the guards as GuardPlayerInfo reads them).
        /// </summary>
        private void ReadBuildings(JsonData buildings)
        {
            AllBuildsInfo.Clear();
            foreach (JsonData build in buildings)
            {
                List<GuardPlayerInfo> guards = new List<GuardPlayerInfo>();
                foreach (JsonData guard in build["GuardList"])
                {
                    guards.Add(new GuardPlayerInfo(guard));
                }
                BuildingTypeEnum type = (BuildingTypeEnum)Enum.Parse(typeof(BuildingTypeEnum), build["BuildingType"].ToString());
                AllBuildsInfo.Add(new BuildingDetailInfo(type, int.Parse(build["BuildingID"].ToString()), guards));
            }
        }

        public void GetGuildBattleBasicData()
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("getGuildBattleBasicData", data, "getGuildBattleBasicData");
        }

        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            MonoSingleton<ServerManager>.Instance.OnServerMessageEvent += HandleOnServerMessageEvent;
        }

        public int GetCurrentHPEncourageCost()
        {
            return EncourageRow(CurrentHPEncourageCount).CurCost;
        }

        public int GetCurrentAtkEncourageCost()
        {
            return EncourageRow(CurrentDMGEncourageCount).CurCost;
        }

        /// <summary>
        /// The bonus of the cheers bought: the BonusValue of the last one's row, none before the first.
        /// </summary>
        public float GetCurrentHPBonus()
        {
            return CurrentHPEncourageCount == 0 ? 0f : EncourageRow(CurrentHPEncourageCount - 1).BonusValue;
        }

        public float GetCurrentAtkBonus()
        {
            return CurrentDMGEncourageCount == 0 ? 0f : EncourageRow(CurrentDMGEncourageCount - 1).BonusValue;
        }

        /// <summary>
        /// The row of the cheer after <paramref name="count"/> bought; the last row prices every later one.
        /// </summary>
        private GuildBattleEncourageData EncourageRow(int count)
        {
            List<GuildBattleEncourageData> rows = MonoSingleton<LocalData>.Instance.GuildBattleEncourageDataList;
            return rows[Math.Min(count, rows.Count - 1)];
        }

        public void DoHPEncourage()
        {
            SendEncourage(true, GetCurrentHPEncourageCost());
        }

        public void DoAtkEncourage()
        {
            SendEncourage(false, GetCurrentAtkEncourageCost());
        }

        private void SendEncourage(bool isHP, int cost)
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            data["isHP"] = isHP.ToString();
            data["cost"] = cost.ToString();
            MonoSingleton<ServerManager>.Instance.Send("guildBattleEncourage", data, "guildBattleEncourage");
        }

        private void HandleOnServerMessageEvent(string eventName, JsonData data)
        {
            if (eventName == "getGuildBattleBasicData")
            {
                if ((bool)data["isSuccess"])
                {
                    MySoulCoinNumber = int.Parse(data["soulCoin"].ToString());
                    CurrentHPEncourageCount = int.Parse(data["hpEncourageCount"].ToString());
                    CurrentDMGEncourageCount = int.Parse(data["dmgEncourageCount"].ToString());
                    CurrentBattleState = (BattleStateEnum)Enum.Parse(typeof(BattleStateEnum), data["battleState"].ToString());
                    IsEnlisted = (bool)data["isEnlisted"];
                    AllAttenderUUIDList = JsonHelper.JsonToClasses<string>(data["attenders"].ToJson());
                    ReadBuildings(data["buildings"]);
                    Singleton<MMUIManager>.Instance.CloseWindow("GuildMainWindow");
                    Singleton<MMUIManager>.Instance.OpenWindow("GuildBattleWindow");
                }
                else
                {
                    MessageHelper.ShowShortMessage(data["error"].ToString());
                }
            }
            if (eventName == "guildBattleEnlist" || eventName == "guildBattleAddGuard" || eventName == "uploadGuildBattleInfo")
            {
                if (!(bool)data["isSuccess"])
                {
                    MessageHelper.ShowShortMessage(data["error"].ToString());
                }
                else if (eventName == "guildBattleEnlist")
                {
                    AllAttenderUUIDList = new List<string>(EnlistChosenList);
                    IsEnlisted = AllAttenderUUIDList.Contains(User.Me.CurHero.HeroUUID);
                    Singleton<MessageManager>.Instance.CastEvent("Data", "RefreshEnlistIns");
                }
                else if (eventName == "guildBattleAddGuard")
                {
                    ReadBuildings(data["buildings"]);
                    Singleton<MessageManager>.Instance.CastEvent("GuildWarUI", "BuildInfoRefresh");
                }
            }
            if (eventName == "getGuildBattlePlayerInfo")
            {
                JsonData player = data["playerInfo"];
                HeroType type = (HeroType)Enum.Parse(typeof(HeroType), player["HeroType"].ToString());
                TempPlayerBattleInfo = new PvpHeroInfo(Singleton<HeroManager>.Instance.HeroTypeDic[type].GetCopy());
                TempPlayerBattleInfo.RefreshPVPData(player);
                Singleton<MMUIManager>.Instance.OpenWindow("GuildBattleDefenseDetailPopup");
            }
            if (eventName == "guildBattleEncourage")
            {
                if ((bool)data["isSuccess"])
                {
                    bool isHP = bool.Parse(data["isHP"].ToString());
                    int cost = isHP ? GetCurrentHPEncourageCost() : GetCurrentAtkEncourageCost();
                    User.Me.CurHero.Diamond -= cost;
                    User.Me.CurHero.SaveCommonData();
                    if (isHP)
                    {
                        CurrentHPEncourageCount++;
                    }
                    else
                    {
                        CurrentDMGEncourageCount++;
                    }
                    EncourageLogList.Add(new EncourageLog { PlayerName = User.Me.CurHero.UserHeroName, DiamondCost = cost, IsHPEncourage = isHP });
                    Singleton<MessageManager>.Instance.CastEvent("Data", "EncouragePageRefresh");
                }
                else
                {
                    MessageHelper.ShowShortMessage(data["error"].ToString());
                }
            }
        }
    }
}
