using System.Collections.Generic;
using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// The rankings of the rank window and of the power ranking activity: each is asked of the
    /// server, and its reply fills the list and is cast on "Data" under the request's name. The
    /// rewards of the power ranking's places come with the activities' data.
    /// </summary>
    public class EDTotalRankManager : Singleton<EDTotalRankManager>
    {
        public List<PvpSimpleInfo> PowerRank = new List<PvpSimpleInfo>();
        public List<PvpSimpleInfo> BonusRank = new List<PvpSimpleInfo>();
        public List<PvpSimpleInfo> StageRank = new List<PvpSimpleInfo>();
        public List<ActivityPowerInfo> ActivityPowerRank = new List<ActivityPowerInfo>();
        public List<RankRewardInfo> PowerRankRewardInfo = new List<RankRewardInfo>();
        public List<GuildBattleRankInfo> GuildBattleRank = new List<GuildBattleRankInfo>();
        /// <summary>The hero's guild's place in the guild battle ranking; null when it has none.</summary>
        public GuildBattleRankInfo MyGuildBattleInfo;
        public List<PvpDamageAccountInfo> PvpDamageRank = new List<PvpDamageAccountInfo>();
        public List<RankRewardInfo> PvpDamageRewardInfo = new List<RankRewardInfo>();
        public List<GuildTotalPowerInfo> GuildTotalPowerRank = new List<GuildTotalPowerInfo>();
        /// <summary>
        /// The hero's own guild in the guild power ranking; its GuildId is 0 when the hero has none.
        /// </summary>
        public GuildTotalPowerInfo MyGuild;

        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            MonoSingleton<ServerManager>.Instance.OnServerMessageEvent += OnServerMessage;
        }

        /// <summary>
        /// The rewards of the power and PvP damage rankings' places, from the activities' data.
        /// </summary>
        public void HandleServerActivityData(JsonData data)
        {
            PowerRankRewardInfo.Clear();
            JsonHelper.JsonToClasses<RankRewardData>(data["rankRewards"]["power"].ToJson()).ForEach(t => PowerRankRewardInfo.Add(new RankRewardInfo(t)));
            PvpDamageRewardInfo.Clear();
            JsonHelper.JsonToClasses<RankRewardData>(data["rankRewards"]["pvpDamage"].ToJson()).ForEach(t => PvpDamageRewardInfo.Add(new RankRewardInfo(t)));
        }

        public void GetPowerRank()
        {
            Ask("getPowerRank");
        }

        public void GetBonusRank()
        {
            Ask("getBonusRank");
        }

        public void GetStageRank()
        {
            Ask("getStageRank");
        }

        public void GetGuildPowerRank()
        {
            Ask("getGuildTotalPowerRank");
        }

        public void GetGuildBattleRank()
        {
            Ask("getGuildBattleRank");
        }

        public void GetActivityPowerRank()
        {
            Ask("getActivityPowerRank");
        }

        public void GetPvpDamageRank()
        {
            Ask("getPvpDamageRank");
        }

        private static void Ask(string eventName)
        {
            JsonData jsonData = new JsonData();
            jsonData["HeroUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send(eventName, jsonData, eventName);
        }

        /// <summary>
        /// The power, bonus and stage replies carry "rankList" (heroes as PvpSimpleInfo reads them, with
        /// their "Rank") and "myRank"; the power ranking activity's carries "rankList" of Rank and
        /// Name; the PvP damage ranking's "rankList" of Rank, Name and PvpDamageAccount, and
        /// "myRank"; the guild power ranking's "rankList" and "myGuild", guilds as
        /// GuildTotalPowerInfo reads them; the guild battle's "rankList" of guilds and "myGuild" (null
        /// without a place).
        /// </summary>
        private void OnServerMessage(string eventName, JsonData data)
        {
            if (eventName == "getPowerRank")
            {
                User.Me.CurHero.PowerRank = (int)data["myRank"];
                ReadRank(data["rankList"], PowerRank, (info, rank) => info.PowerRank = rank);
            }
            else if (eventName == "getBonusRank")
            {
                User.Me.CurHero.BonusRank = (int)data["myRank"];
                ReadRank(data["rankList"], BonusRank, (info, rank) => info.BonusRank = rank);
            }
            else if (eventName == "getStageRank")
            {
                User.Me.CurHero.StageRank = (int)data["myRank"];
                ReadRank(data["rankList"], StageRank, (info, rank) => info.StageRank = rank);
            }
            else if (eventName == "getActivityPowerRank")
            {
                ActivityPowerRank.Clear();
                foreach (JsonData item in data["rankList"])
                {
                    ActivityPowerRank.Add(new ActivityPowerInfo { Rank = (int)item["Rank"], Name = item["Name"].ToString() });
                }
            }
            else if (eventName == "getGuildBattleRank")
            {
                GuildBattleRank.Clear();
                foreach (JsonData item in data["rankList"])
                {
                    GuildBattleRank.Add(new GuildBattleRankInfo(item));
                }
                MyGuildBattleInfo = data["myGuild"] == null ? null : new GuildBattleRankInfo(data["myGuild"]);
            }
            else if (eventName == "getPvpDamageRank")
            {
                User.Me.CurHero.PvpDamageRank = (int)data["myRank"];
                PvpDamageRank.Clear();
                foreach (JsonData item in data["rankList"])
                {
                    PvpDamageRank.Add(new PvpDamageAccountInfo { Rank = (int)item["Rank"], Name = item["Name"].ToString(), PvpDamageAccount = float.Parse(item["PvpDamageAccount"].ToString()) });
                }
            }
            else if (eventName == "getGuildTotalPowerRank")
            {
                MyGuild = new GuildTotalPowerInfo(data["myGuild"]);
                GuildTotalPowerRank.Clear();
                foreach (JsonData item in data["rankList"])
                {
                    GuildTotalPowerRank.Add(new GuildTotalPowerInfo(item));
                }
            }
            else
            {
                return;
            }
            Singleton<MessageManager>.Instance.CastEvent("Data", eventName);
        }

        private static void ReadRank(JsonData list, List<PvpSimpleInfo> rank, System.Action<PvpSimpleInfo, int> setRank)
        {
            rank.Clear();
            foreach (JsonData item in list)
            {
                PvpSimpleInfo info = new PvpSimpleInfo(item);
                setRank(info, (int)item["Rank"]);
                rank.Add(info);
            }
        }
    }
}
