/*
 * Keeps the client's copy of the player's guild state and exchanges it with the game server as
 * JSON. Public Ask/Get/Init/action methods each build a JsonData payload carrying the hero UUID
 * and send it through ServerManager. Replies come back through OnServerMessage, which the
 * InitEventListener hookup subscribes, and are routed by event name to the Deal* parsers. Those
 * parsers rebuild parts of MyCurrentGuildStatus and then cast "Data" events so open windows
 * redraw. Guild gold and guild boss reward flags are also saved per hero, both locally and through
 * ServerDataManager, and can be reloaded from either source.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using IxdeZo.Data;
using IxdeZo.Stage;
using IxdeZo.Utils;
using LitJson;
using FensaVel.UI;
using XLua;

namespace IxdeZo.Data
{
    [Hotfix(HotfixFlag.Stateless)]
    [LuaCallCSharp(GenFlag.No)]
    public class GuildDataManager : Singleton<GuildDataManager>
    {
        /// <summary>
        /// Backing store for the MyGuildGoldNumber property. Writes made through the property cast
        /// a "GuildGold" event and save the value; writing this field directly does neither.
        /// </summary>
        private int myGuildGoldNumber;
        /// <summary>
        /// Current guild snapshot. ResetModule and DealGuildMainData replace the whole object, so
        /// other code should not keep a reference to an old instance.
        /// </summary>
        public GuildStatusInfo MyCurrentGuildStatus;
        /// <summary>
        /// Guild list shown on the search page. DealSearchGuildResult refills it for both search
        /// results and recommended lists, and the "searchGuild" handler empties it when errorCode
        /// is "1".
        /// </summary>
        public List<GuildShowData> CurShowDataList;
        /// <summary>
        /// Donation tier being requested. Callers must set it before GuildDonate, because the
        /// "guildDonate" reply reads its cost and reward. It is cleared after success or errorCode
        /// "1", but stays set after any other error.
        /// </summary>
        public GuildCommonSettingObscured donatingInfo;
        public int SendingGeniusFragID;
        /// <summary>
        /// Tech item being learned. Callers must set it before LearnNewGuildTech, because the
        /// "learnGuildTech" reply reads its level, bonus type and gold cost from here.
        /// </summary>
        public GuildTechItemData LearningTech;
        public bool IsGuildBossRankPrizeReceived;
        /// <summary>
        /// Local boss table wrapped as GuildBossInfo objects, filled by PrepareLocalData.
        /// </summary>
        public List<GuildBossInfo> AllGuildBossInfoList;
        /// <summary>
        /// One claimed flag per total-damage reward row, matched to the rows by position.
        /// RefreshGuildBossReward and ResetGuildBossReward size it to
        /// GuildBossTotalDamageRewardDataList.
        /// </summary>
        public List<bool> BossTotalDamagePrizeRecordList;
        /// <summary>
        /// One claimed flag per guild boss, matched by position and sized to GuildBossDataList when
        /// refreshed or reset.
        /// </summary>
        public List<bool> BossKillPrizeRecordList;
        /// <summary>
        /// Damage dealt in the current guild boss fight. EndGuildBossFight uploads it, uses it for
        /// the attendance reward, and then sets it back to zero.
        /// </summary>
        public ObscuredInt FightDamageCount;

        /// <summary>
        /// Creates empty containers so handlers can Clear and Add without null checks before any
        /// server data arrives.
        /// </summary>
        public GuildDataManager()
        {
            this.MyCurrentGuildStatus = new GuildStatusInfo();
            this.CurShowDataList = new List<GuildShowData>();
            this.AllGuildBossInfoList = new List<GuildBossInfo>();
            this.BossTotalDamagePrizeRecordList = new List<bool>();
            this.BossKillPrizeRecordList = new List<bool>();
        }

        /// <summary>
        /// The reply is handled under "getGuildBossRankData", which fills GuildRankDataList and
        /// opens the damage ranking popup.
        /// </summary>
        public void AskForGuildBossRankData()
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("getGuildBossRankData", data, "getGuildBossRankData");
        }

        /// <summary>
        /// Numbers and the entry mode enum are sent as strings. For example, needpower 5000 becomes
        /// "5000", and the entry mode is sent as its enum name. The Diamond cost is deducted only
        /// when the "createAGuild" reply succeeds.
        /// </summary>
        public void AskToCreateGuild(string name, int badgeID, TermsOfEntry entry, int needpower, string des)
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            data["guildName"] = name;
            data["badgeID"] = badgeID.ToString();
            data["entryMode"] = entry.ToString();
            data["needPower"] = needpower.ToString();
            data["guildDes"] = des;
            MonoSingleton<ServerManager>.Instance.Send("createAGuild", data, "createAGuild");
        }

        /// <summary>
        /// On success the "joinAGuild" handler resets the module, applies the tech levels the
        /// server returns, and opens the guild main window.
        /// </summary>
        public void AskToJoinGuild(int GuildID)
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            data["targetGuildID"] = GuildID.ToString();
            MonoSingleton<ServerManager>.Instance.Send("joinAGuild", data, "joinAGuild");
        }

        /// <summary>
        /// Closes every guild sub-window and the guild main and hall windows, then opens
        /// CastleWindow. Used after leaving, dissolving or being kicked from a guild.
        /// </summary>
        private void BackToSearchPage()
        {
            Singleton<MMUIManager>.Instance.CloseWindow("GuildGiftWindow");
            Singleton<MMUIManager>.Instance.CloseWindow("GuildBossWindow");
            Singleton<MMUIManager>.Instance.CloseWindow("GuildTechWindow");
            Singleton<MMUIManager>.Instance.CloseWindow("GuildTaskWindow");
            Singleton<MMUIManager>.Instance.CloseWindow("GuildDonateWindow");
            Singleton<MMUIManager>.Instance.CloseWindow("GuildMainWindow");
            Singleton<MMUIManager>.Instance.CloseWindow("GuildHallWindow");
            Singleton<MMUIManager>.Instance.OpenWindow("CastleWindow");
        }

        /// <summary>
        /// Same fields as AskToCreateGuild without the name. No reply key is passed here; the
        /// handler for "changeGuildSetting" re-parses the main data when a reply arrives under that
        /// name.
        /// </summary>
        public void ChangeGuildSetting(int badgeID, TermsOfEntry entry, int needpower, string des)
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            data["badgeID"] = badgeID.ToString();
            data["entryMode"] = entry.ToString();
            data["needPower"] = needpower.ToString();
            data["guildDes"] = des;
            MonoSingleton<ServerManager>.Instance.Send("changeGuildSetting", data);
        }

        public void ChangeLeader(string UUID)
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            data["memberUUID"] = UUID;
            MonoSingleton<ServerManager>.Instance.Send("changeGuildLeader", data, "changeGuildLeader");
        }

        /// <summary>
        /// Parses the full "getMyGuildData" payload. ResetModule runs first so nothing from a
        /// previous guild remains. DealGuildMainData must come before the other parsers because it
        /// replaces MyCurrentGuildStatus. It carries over only the donate counters, boss info and
        /// tech info, so the donate log or gift list parsed before it would be lost.
        /// </summary>
        private void DealAllGuildData(JsonData data)
        {
            this.ResetModule();
            this.DealGuildMainData(data);
            this.DealGuildDonateData(data);
            this.DealGuildTaskData(data);
            this.DealGuildBossData(data);
            this.DealGuildGiftData(data);
        }

        /// <summary>
        /// Reads the "guildBossData" section, storing damage totals, remaining challenges,
        /// encourage count and whether fighting is allowed into BossInfo. It then rebuilds
        /// GuildBossDataList in server order. Each field is parsed from its string form, so a
        /// missing key or non-numeric text throws.
        /// </summary>
        private void DealGuildBossData(JsonData data)
        {
            JsonData data2 = data["guildBossData"];
            this.MyCurrentGuildStatus.BossInfo.MyGuildTotalDamage = (ObscuredDouble) double.Parse(data2["myGuildTotalDMG"].ToString());
            this.MyCurrentGuildStatus.BossInfo.ChallengeChanceRemain = (ObscuredInt) int.Parse(data2["chanceRemain"].ToString());
            this.MyCurrentGuildStatus.BossInfo.TotalDamage = (ObscuredDouble) double.Parse(data2["myTotalDMG"].ToString());
            this.MyCurrentGuildStatus.BossInfo.EncourageCount = (ObscuredInt) int.Parse(data2["encourageCount"].ToString());
            this.MyCurrentGuildStatus.BossInfo.IsGuildBossFightAvailable = bool.Parse(data2["fightAvailable"].ToString());
            JsonData data3 = data2["guildBossSimpleDataList"];
            // Cleared before the loop so a refresh replaces the list instead of appending
            // duplicates.
            this.MyCurrentGuildStatus.BossInfo.GuildBossDataList.Clear();
            for (int i = 0; i < data3.Count; i++)
            {
                JsonData data4 = data3[i];
                GuildBossSimpleData item = new GuildBossSimpleData {
                    BossID = int.Parse(data4["bossID"].ToString()),
                    HPRemain = (ObscuredFloat) float.Parse(data4["hpRemain"].ToString()),
                    IsDefeated = bool.Parse(data4["isDefeated"].ToString()),
                    totalHP = (ObscuredFloat) float.Parse(data4["totalHP"].ToString())
                };
                this.MyCurrentGuildStatus.BossInfo.GuildBossDataList.Add(item);
            }
            // Tells listeners the boss data has been rebuilt.
            Singleton<MessageManager>.Instance.CastEvent("Data", "RefreshGuildBossData");
        }

        /// <summary>
        /// Rebuilds the guild ranking list in the order the server sent it. The rank shown comes
        /// from each entry's "rank" field, not from its position in the list.
        /// </summary>
        private void DealGuildBossRankData(JsonData rankList)
        {
            this.MyCurrentGuildStatus.BossInfo.GuildRankDataList.Clear();
            for (int i = 0; i < rankList.Count; i++)
            {
                JsonData data = rankList[i];
                GuildBossGuildRankShowData item = new GuildBossGuildRankShowData {
                    GuildIconID = int.Parse(data["iconID"].ToString()),
                    GuildRank = int.Parse(data["rank"].ToString()),
                    GuildName = data["name"].ToString(),
                    GuildLevel = int.Parse(data["level"].ToString()),
                    TotalPower = int.Parse(data["totalPower"].ToString()),
                    TotalDMG = double.Parse(data["totalDamage"].ToString())
                };
                this.MyCurrentGuildStatus.BossInfo.GuildRankDataList.Add(item);
            }
        }

        /// <summary>
        /// Both counters are parsed before the log loop but assigned only after it. The log list is
        /// rebuilt in server order, and each entry holds a member name and a donate level.
        /// </summary>
        private void DealGuildDonateData(JsonData data)
        {
            this.MyCurrentGuildStatus.DonateInfo.DonateLogDataList.Clear();
            int remainChance = int.Parse(data["remainDonateChance"].ToString());
            int myDonateLevelToday = int.Parse(data["myDonateLevelToday"].ToString());
            JsonData data2 = data["guildDonateLogList"];
            for (int i = 0; i < data2.Count; i++)
            {
                JsonData data3 = data2[i];
                GuildDonateLogData item = new GuildDonateLogData {
                    Name = data3["name"].ToString(),
                    DonateLevel = int.Parse(data3["level"].ToString())
                };
                this.MyCurrentGuildStatus.DonateInfo.DonateLogDataList.Add(item);
            }
            this.MyCurrentGuildStatus.DonateInfo.MyDonateLevelToday = myDonateLevelToday;
            this.MyCurrentGuildStatus.DonateInfo.RemainChance = remainChance;
            Singleton<MessageManager>.Instance.CastEvent("Data", "RefreshGuildDonateData");
        }

        /// <summary>
        /// Expects the object that contains "guildGiftData". OnServerMessage passes the whole reply
        /// for gift events, while DealAllGuildData passes its "guildData" section.
        /// </summary>
        private void DealGuildGiftData(JsonData data)
        {
            this.MyCurrentGuildStatus.GiftInfo.RequestList.Clear();
            JsonData guildGiftData = data["guildGiftData"];
            this.MyCurrentGuildStatus.GiftInfo.RequestChanceRemain = int.Parse(guildGiftData["chanceRemain"].ToString());
            JsonData requestList = guildGiftData["guildRequestList"];
            for (int i = 0; i < requestList.Count; i++)
            {
                JsonData request = requestList[i];
                GeniusGiftRequestData item = new GeniusGiftRequestData {
                    RequestID = int.Parse(request["requestID"].ToString()),
                    GeniusID = int.Parse(request["geniusID"].ToString()),
                    CurNumber = int.Parse(request["curNumber"].ToString()),
                    TotalNeedNumber = int.Parse(request["totalNumber"].ToString()),
                    MemberName = request["memberName"].ToString(),
                    MemberUUID = request["memberUUID"].ToString()
                };
                // mySendCount is how many fragments this player has already sent to the request.
                int mySendCount = int.Parse(request["mySendCount"].ToString());
                // Remaining sends are the genius's GiftNum minus the count already sent, with a
                // floor of zero. For example, GiftNum 3 and mySendCount 5 gives -2, which is
                // clamped to 0.
                item.MyGiftTimeRemain = Singleton<GeniusManager>.Instance.GetGeniusInfoById(item.GeniusID).GiftNum - mySendCount;
                if (item.MyGiftTimeRemain < 0)
                {
                    item.MyGiftTimeRemain = 0;
                }
                this.MyCurrentGuildStatus.GiftInfo.RequestList.Add(item);
            }
            Singleton<MessageManager>.Instance.CastEvent("Data", "RefreshGuildGiftData");
        }

        /// <summary>
        /// Parses the main guild data and rebuilds MyCurrentGuildStatus around a new GuildShowData.
        /// The member list and guild log are then refilled, and the HP and damage tech lists are
        /// rebuilt from the local tech table. It finishes by sending the tech bonuses to the server
        /// and casting "RefreshGuildData".
        /// </summary>
        private void DealGuildMainData(JsonData data)
        {
            bool isInGuild = bool.Parse(data["isInGuild"].ToString());
            int curExp = int.Parse(data["curExp"].ToString());
            int needExp = int.Parse(data["needExp"].ToString());
            string leaderName = data["leaderName"].ToString();
            string guildDes = data["guildDes"].ToString();
            // Guild authority and entry terms arrive as enum names. Enum.Parse throws if the text
            // matches no member.
            GuildAuthor author = (GuildAuthor) Enum.Parse(typeof(GuildAuthor), data["guildAuthor"].ToString());
            JsonData guildShowData = data["guildShowData"];
            string guildName = guildShowData["guildName"].ToString();
            int guildIconID = int.Parse(guildShowData["guildIconID"].ToString());
            int guildLevel = int.Parse(guildShowData["guildLevel"].ToString());
            int guildRank = int.Parse(guildShowData["guildRank"].ToString());
            int guildTotalPower = int.Parse(guildShowData["guildTotalPower"].ToString());
            int entryPower = int.Parse(guildShowData["entryPower"].ToString());
            int curMember = int.Parse(guildShowData["curMember"].ToString());
            TermsOfEntry entryTerm = (TermsOfEntry) Enum.Parse(typeof(TermsOfEntry), guildShowData["entryTerm"].ToString());
            int curMaxMember = int.Parse(guildShowData["curMaxMember"].ToString());
            int guildID = int.Parse(guildShowData["guildID"].ToString());
            GuildShowData showData = new GuildShowData(guildName, guildIconID, guildLevel, guildRank, guildTotalPower, entryPower, curMember, curMaxMember, entryTerm, guildID);
            // The next four reads capture values from the old status object before it is replaced,
            // so tech, donate and boss state are not lost.
            GuildTechInfo techInfo = this.MyCurrentGuildStatus.TechInfo;
            int myDonateLevelToday = this.MyCurrentGuildStatus.DonateInfo.MyDonateLevelToday;
            int remainChance = this.MyCurrentGuildStatus.DonateInfo.RemainChance;
            GuildBossModuleInfo bossInfo = this.MyCurrentGuildStatus.BossInfo;
            // Replaces the status object. Only the values captured above are copied back onto it.
            this.MyCurrentGuildStatus = new GuildStatusInfo(showData, curExp, needExp, leaderName, author, guildDes, techInfo);
            this.MyCurrentGuildStatus.DonateInfo.MyDonateLevelToday = myDonateLevelToday;
            this.MyCurrentGuildStatus.DonateInfo.RemainChance = remainChance;
            this.MyCurrentGuildStatus.BossInfo = bossInfo;
            this.MyCurrentGuildStatus.GuildMemberList.Clear();
            this.MyCurrentGuildStatus.GuildLogList.Clear();
            JsonData guildLogList = data["guildLogList"];
            for (int i = 0; i < guildLogList.Count; i++)
            {
                JsonData log = guildLogList[i];
                GuildCommonLogData item = new GuildCommonLogData {
                    Name = log["name"].ToString(),
                    Action = (GuildCommonAction) Enum.Parse(typeof(GuildCommonAction), log["action"].ToString())
                };
                this.MyCurrentGuildStatus.GuildLogList.Add(item);
            }
            // The personal tech levels come from the tech info that was carried over, so they are
            // set by DealInitGuildData or the "joinAGuild" handler before this runs.
            int myHPTechLevel = this.MyCurrentGuildStatus.TechInfo.myHPTechLevel;
            int myDMGTechLevel = this.MyCurrentGuildStatus.TechInfo.myDMGTechLevel;
            this.MyCurrentGuildStatus.TechInfo.HPTechDataList.Clear();
            this.MyCurrentGuildStatus.TechInfo.DMGTechDataList.Clear();
            // Builds one HP item and one damage item per local tech row. A row counts as purchased
            // only when its index is below both the personal tech level and the guild level. For
            // example, HP level 3 with guild level 2 marks rows 0 and 1 as purchased but not row
            // 2.
            for (int j = 0; j < MonoSingleton<LocalData>.Instance.GuildTechSettingList.Count; j++)
            {
                GuildTechItemData hpTech = new GuildTechItemData(MonoSingleton<LocalData>.Instance.GuildTechSettingList[j], (j < myHPTechLevel) && (j < this.MyCurrentGuildStatus.BasicGuildData.GuildLevel), GuildTechBonusType.HP);
                GuildTechItemData dmgTech = new GuildTechItemData(MonoSingleton<LocalData>.Instance.GuildTechSettingList[j], (j < myDMGTechLevel) && (j < this.MyCurrentGuildStatus.BasicGuildData.GuildLevel), GuildTechBonusType.Damage);
                this.MyCurrentGuildStatus.TechInfo.HPTechDataList.Add(hpTech);
                this.MyCurrentGuildStatus.TechInfo.DMGTechDataList.Add(dmgTech);
            }
            // Sends the bonus totals now held by TechInfo, so the server sees bonuses capped by
            // the new guild level.
            this.SaveMyTechBonus();
            Singleton<MessageManager>.Instance.CastEvent("Data", "RefreshGuildData");
        }

        /// <summary>
        /// Rebuilds the member list from the server array, with each GuildMemberInfo reading its
        /// own JSON entry.
        /// </summary>
        private void DealGuildMemberListData(JsonData memberdata)
        {
            this.MyCurrentGuildStatus.GuildMemberList.Clear();
            for (int i = 0; i < memberdata.Count; i++)
            {
                JsonData data = memberdata[i];
                GuildMemberInfo item = new GuildMemberInfo(data);
                this.MyCurrentGuildStatus.GuildMemberList.Add(item);
            }
            // Sorts by fight power from highest to lowest. For example, members with 500 and 800
            // end up ordered 800 then 500, because the comparer returns the second minus the
            // first.
            this.MyCurrentGuildStatus.GuildMemberList.Sort((info1, info2) => info2.FightPower - info1.FightPower);
            Singleton<MessageManager>.Instance.CastEvent("Data", "refreshGuildBossRankPopup");
            Singleton<MessageManager>.Instance.CastEvent("Data", "RefreshGuildMemberData");
        }

        /// <summary>
        /// The task payload is not parsed here; listeners only receive "RefreshGuildTaskData".
        /// </summary>
        private void DealGuildTaskData(JsonData data)
        {
            Singleton<MessageManager>.Instance.CastEvent("Data", "RefreshGuildTaskData");
        }

        /// <summary>
        /// Handler for AccountManager's ServerDataEvent. It reads the compact "guildSimpleData"
        /// section into the status object, resets boss reward flags if the server asks, and builds
        /// the tech lists if they are empty. It then sends the tech bonus and prepares the boss
        /// table.
        /// </summary>
        private void DealInitGuildData(JsonData data)
        {
            JsonData guildSimpleData = data["guildSimpleData"];
            bool isInGuild = bool.Parse(guildSimpleData["isInGuild"].ToString());
            int iconID = int.Parse(guildSimpleData["iconID"].ToString());
            string guildName = guildSimpleData["guildName"].ToString();
            int hPLevel = int.Parse(guildSimpleData["HPLevel"].ToString());
            int dMGLevel = int.Parse(guildSimpleData["DMGLevel"].ToString());
            int guildLevel = int.Parse(guildSimpleData["GuildLevel"].ToString());
            int remainChance = int.Parse(guildSimpleData["remainDonateChance"].ToString());
            int myDonateLevelToday = int.Parse(guildSimpleData["myDonateLevelToday"].ToString());
            // When the server sets this flag, all boss reward claims are reset to unclaimed and
            // saved, before any other field is applied.
            if (bool.Parse(data["needRefreshGuildBossReward"].ToString()))
            {
                this.RefreshGuildBossReward();
            }
            this.MyCurrentGuildStatus.TechInfo.myHPTechLevel = hPLevel;
            this.MyCurrentGuildStatus.TechInfo.myDMGTechLevel = dMGLevel;
            this.MyCurrentGuildStatus.IsInGuild = isInGuild;
            this.MyCurrentGuildStatus.BasicGuildData.GuildIconID = iconID;
            this.MyCurrentGuildStatus.BasicGuildData.GuildName = guildName;
            this.MyCurrentGuildStatus.BasicGuildData.GuildLevel = guildLevel;
            this.MyCurrentGuildStatus.DonateInfo.RemainChance = remainChance;
            this.MyCurrentGuildStatus.DonateInfo.MyDonateLevelToday = myDonateLevelToday;
            // The tech lists are built only when either one is empty. Once both exist, later init
            // data does not rebuild them here; DealGuildMainData rebuilds them instead.
            if ((this.MyCurrentGuildStatus.TechInfo.HPTechDataList.Count == 0) || (this.MyCurrentGuildStatus.TechInfo.DMGTechDataList.Count == 0))
            {
                this.MyCurrentGuildStatus.TechInfo.HPTechDataList.Clear();
                this.MyCurrentGuildStatus.TechInfo.DMGTechDataList.Clear();
                for (int i = 0; i < MonoSingleton<LocalData>.Instance.GuildTechSettingList.Count; i++)
                {
                    // Same purchased rule as in DealGuildMainData. Row i is purchased only if i is
                    // below both the personal tech level and the guild level just read.
                    GuildTechItemData data3 = new GuildTechItemData(MonoSingleton<LocalData>.Instance.GuildTechSettingList[i], (i < hPLevel) && (i < this.MyCurrentGuildStatus.BasicGuildData.GuildLevel), GuildTechBonusType.HP);
                    GuildTechItemData data4 = new GuildTechItemData(MonoSingleton<LocalData>.Instance.GuildTechSettingList[i], (i < dMGLevel) && (i < this.MyCurrentGuildStatus.BasicGuildData.GuildLevel), GuildTechBonusType.Damage);
                    this.MyCurrentGuildStatus.TechInfo.HPTechDataList.Add(data3);
                    this.MyCurrentGuildStatus.TechInfo.DMGTechDataList.Add(data4);
                }
            }
            this.SaveMyTechBonus();
            this.PrepareLocalData();
        }

        /// <summary>
        /// Turns each entry of "guildDataList" into a GuildShowData, in server order. Shared by the
        /// "searchGuild" and "getRecomGuildList" replies.
        /// </summary>
        private void DealSearchGuildResult(JsonData datal)
        {
            JsonData data = datal["guildDataList"];
            // Cleared first so an empty array leaves an empty list on screen.
            this.CurShowDataList.Clear();
            for (int i = 0; i < data.Count; i++)
            {
                JsonData data2 = data[i];
                string guildName = data2["guildName"].ToString();
                int guildIconID = int.Parse(data2["guildIconID"].ToString());
                int guildLevel = int.Parse(data2["guildLevel"].ToString());
                int guildRank = int.Parse(data2["guildRank"].ToString());
                int guildTotalPower = int.Parse(data2["guildTotalPower"].ToString());
                int entryPower = int.Parse(data2["entryPower"].ToString());
                int curMember = int.Parse(data2["curMember"].ToString());
                TermsOfEntry entryTerm = (TermsOfEntry) Enum.Parse(typeof(TermsOfEntry), data2["entryTerm"].ToString());
                int curMaxMember = int.Parse(data2["curMaxMember"].ToString());
                int guildID = int.Parse(data2["guildID"].ToString());
                GuildShowData item = new GuildShowData(guildName, guildIconID, guildLevel, guildRank, guildTotalPower, entryPower, curMember, curMaxMember, entryTerm, guildID);
                this.CurShowDataList.Add(item);
            }
            Singleton<MessageManager>.Instance.CastEvent("Data", "RefreshGuildList");
        }

        public void DemoteMember(string UUID)
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            data["memberUUID"] = UUID;
            MonoSingleton<ServerManager>.Instance.Send("authorDemote", data, "authorDemote");
        }

        public void DissolveGuild()
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            // Sends the ID of the current guild, so MyCurrentGuildStatus must already hold a guild
            // parsed by DealGuildMainData.
            data["guildID"] = Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.BasicGuildData.GuildID.ToString();
            MonoSingleton<ServerManager>.Instance.Send("dissolveGuild", data, "dissolveGuild");
        }

        /// <summary>
        /// The Diamond cost and the encourage count increase are applied only in the successful
        /// "encourageGuildBossFight" reply.
        /// </summary>
        public void EncourageGuildBossFight()
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("encourageGuildBossFight", data, "encourageGuildBossFight");
        }

        /// <summary>
        /// Ends a guild boss fight. The damage is uploaded and rewards are granted before
        /// FightDamageCount is reset, because GetAttendReward reads the count. CurSelectGuildBoss
        /// must be set, since its LevelID is sent with the damage.
        /// </summary>
        public void EndGuildBossFight()
        {
            this.UploadGuildBossFightDamage(this.FightDamageCount, this.CurSelectGuildBoss.LevelID);
            this.GetAttendReward();
            this.FightDamageCount = 0;
            Singleton<MessageManager>.Instance.CastEvent("Stage", "GuildBossClear");
        }

        public void ExitGuild()
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("exitGuild", data, "exitGuild");
        }

        /// <summary>
        /// Grants the attendance reward for this fight's damage. Every reward row whose NeedValue
        /// is at or below the damage matches, and the last match in list order is used. Up to three
        /// prize slots are granted at once through RewardHelper, skipping any slot whose value is
        /// 0. A popup then shows the rewards and the boss HP bar movement.
        /// </summary>
        public void GetAttendReward()
        {
            GuildBossAttendRewardDataObscured rewardData = null;
            foreach (GuildBossAttendRewardData data in MonoSingleton<LocalData>.Instance.GuildBossAttendRewardDataList)
            {
                if (this.FightDamageCount >= data.NeedValue)
                {
                    rewardData = new GuildBossAttendRewardDataObscured(data);
                }
            }
            List<CommonRewardData> list = new List<CommonRewardData>();
            if (rewardData != null)
            {
                CommonRewardData reward1;
                CommonRewardData reward2;
                CommonRewardData reward3;
                if (rewardData.PrizeValue1 != 0)
                {
                    // The prize type is stored as text and parsed into a CommonRewardType by name.
                    reward1 = new CommonRewardData((CommonRewardType) Enum.Parse(typeof(CommonRewardType), rewardData.PrizeType1), rewardData.PrizeID1, rewardData.PrizeValue1);
                    list.Add(reward1);
                    RewardHelper.GetReward(reward1, RewardSourceType.Guild);
                }
                if (rewardData.PrizeValue2 != 0)
                {
                    reward2 = new CommonRewardData((CommonRewardType) Enum.Parse(typeof(CommonRewardType), rewardData.PrizeType2), rewardData.PrizeID2, rewardData.PrizeValue2);
                    list.Add(reward2);
                    RewardHelper.GetReward(reward2, RewardSourceType.Guild);
                }
                if (rewardData.PrizeValue3 != 0)
                {
                    reward3 = new CommonRewardData((CommonRewardType) Enum.Parse(typeof(CommonRewardType), rewardData.PrizeType3), rewardData.PrizeID3, rewardData.PrizeValue3);
                    list.Add(reward3);
                    RewardHelper.GetReward(reward3, RewardSourceType.Guild);
                }
                // The popup opens only when at least one prize slot had a nonzero value.
                if (list.Count > 0)
                {
                    // LevelID is used as a 1-based index into GuildBossDataList, so LevelID 3
                    // reads entry 2.
                    int levelID = this.CurSelectGuildBoss.LevelID;
                    // curProgress is this fight's damage as a fraction of the boss's total HP.
                    // progress is the remaining HP fraction minus that amount, floored at 0. For
                    // example, with damage 2000, totalHP 10000 and HPRemain 5000, curProgress is
                    // 0.2 and progress is 0.5 minus 0.2, which is 0.3.
                    float curProgress = this.FightDamageCount / ((float) this.MyCurrentGuildStatus.BossInfo.GuildBossDataList[levelID - 1].totalHP);
                    float progress = (this.MyCurrentGuildStatus.BossInfo.GuildBossDataList[levelID - 1].HPRemain / ((float) this.MyCurrentGuildStatus.BossInfo.GuildBossDataList[levelID - 1].totalHP)) - curProgress;
                    if (progress < 0f)
                    {
                        progress = 0f;
                    }
                    Singleton<MMUIManager>.Instance.OpenWindow("GuildBossAttendRewardPopup", MMUIHelper.Hash(new object[] { 
                        "RewardList", list, "progress", progress, "curProgress", curProgress, "totalDamage", this.FightDamageCount
                     }));
                }
            }
        }

        /// <summary>
        /// Refreshes boss data without changing windows. The "initGuildBossData" variant also opens
        /// the boss window.
        /// </summary>
        public void GetGuildBossData()
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("getGuildBossData", data, "getGuildBossData");
        }

        public void GetGuildDonateData()
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("getGuildDonateData", data, "getGuildDonateData");
        }

        public void GetGuildGiftData()
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("getGuildGiftData", data, "getGuildGiftData");
        }

        /// <summary>
        /// The request name differs from the reply key. The reply is handled as "getGuildMainData",
        /// which also casts a TotalPower refresh.
        /// </summary>
        public void GetGuildMainData()
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("getGuildMainDataWithoutMemberList", data, "getGuildMainData");
        }

        public void GetGuildMemberList()
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("getGuildMemberList", data, "getGuildMemberList");
        }

        public void GetGuildTaskData()
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("getGuildTaskData", data, "getGuildTaskData");
        }

        public void GetGuildTechData()
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("getGuildTechData", data, "getGuildTechData");
        }

        public void GetMyGuildData()
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("getMyGuildData", data, "getMyGuildData");
        }

        /// <summary>
        /// The server receives the level and the gold and exp amounts, while the local Gold or
        /// Diamond cost is taken from donatingInfo when the reply arrives.
        /// </summary>
        public void GuildDonate(int lvl, int goldBonus, int expBonus)
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            data["donateLvl"] = lvl.ToString();
            data["getGold"] = goldBonus.ToString();
            data["getExp"] = expBonus.ToString();
            MonoSingleton<ServerManager>.Instance.Send("guildDonate", data, "guildDonate");
        }

        public void ImproveMember(string UUID)
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            data["memberUUID"] = UUID;
            MonoSingleton<ServerManager>.Instance.Send("authorImprove", data, "authorImprove");
        }

        /// <summary>
        /// Subscribes to server replies and to account load data. Without this call, none of the
        /// Deal* parsers run.
        /// </summary>
        [SingletonData("InitEventListener", new string[0])]
        public override void InitEventListener()
        {
            MonoSingleton<ServerManager>.Instance.OnServerMessageEvent += new ServerManager.OnServerMessageDelegate(this.OnServerMessage);
            Singleton<AccountManager>.Instance.ServerDataEvent += new AccountManager.ServerDataEventHandler(this.DealInitGuildData);
        }

        /// <summary>
        /// Each Init* request differs from its Get* twin only in the reply handling. The init reply
        /// also swaps the main window for the matching sub-window.
        /// </summary>
        public void InitGuildBossData()
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("initGuildBossData", data, "initGuildBossData");
        }

        public void InitGuildDonateData()
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("initGuildDonateData", data, "initGuildDonateData");
        }

        public void InitGuildGiftData()
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("initGuildGiftData", data, "initGuildGiftData");
        }

        /// <summary>
        /// Gives a new hero unclaimed boss rewards sized to the local tables and saves the current
        /// guild gold. The boss flags are not saved here.
        /// </summary>
        [SingletonData("NewHeroData", new string[0])]
        public void InitNewHeroData()
        {
            this.ResetGuildBossReward();
            this.SaveGuildCommonData();
        }

        public void InitGuildMainData()
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("initGuildMainDataWithoutMemberList", data, "initGuildMainData");
        }

        public void InitGuildTaskData()
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("initGuildTaskData", data, "initGuildTaskData");
        }

        public void InitGuildTechData()
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("initGuildTechData", data, "initGuildTechData");
        }

        /// <summary>
        /// On success the handler re-parses the main data and requests the member list again.
        /// </summary>
        public void KickMember(string UUID)
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            data["memberUUID"] = UUID;
            MonoSingleton<ServerManager>.Instance.Send("kickGuildMember", data, "kickGuildMember");
        }

        /// <summary>
        /// type is sent as given. Set LearningTech before calling, since the reply relies on it.
        /// </summary>
        public void LearnNewGuildTech(int techLevel, string type)
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            data["level"] = techLevel.ToString();
            data["type"] = type;
            MonoSingleton<ServerManager>.Instance.Send("learnGuildTech", data, "learnGuildTech");
        }

        /// <summary>
        /// Loads the hero's locally saved boss reward flags. When no save exists, the in-memory
        /// flags stay as they were. Each saved record contributes only its IsGet value, in saved
        /// order.
        /// </summary>
        [SingletonData("LoadData", new string[0])]
        public void LoadGuildBossRewardData()
        {
            GuildBossRewardSaveData data = LocalSaveDataManager.Instance.LoadHeroData<GuildBossRewardSaveData>("_GuildBossRewardSaveData");
            if (data != null)
            {
                this.IsGuildBossRankPrizeReceived = data.GuildRankPrizeRecord;
                this.BossKillPrizeRecordList.Clear();
                foreach (RewardSaveData data2 in data.BossKillPrizeRecordList)
                {
                    this.BossKillPrizeRecordList.Add(data2.IsGet);
                }
                this.BossTotalDamagePrizeRecordList.Clear();
                foreach (RewardSaveData data3 in data.BossTotalDamagePrizeRecordList)
                {
                    this.BossTotalDamagePrizeRecordList.Add(data3.IsGet);
                }
            }
        }

        /// <summary>
        /// Same as the local load, but reads the flags from the server's "guildBossSaveData"
        /// section. The two record lists arrive as JSON text, are parsed into RewardSaveData lists,
        /// and their IsGet values are kept in order.
        /// </summary>
        public void LoadGuildBossRewardDataFromServer(JsonData data)
        {
            JsonData guildBossSaveData = data["guildBossSaveData"];
            this.IsGuildBossRankPrizeReceived = bool.Parse(guildBossSaveData["guildRankRewardRecord"].ToString());
            List<RewardSaveData> damageRecords = JsonHelper.JsonToClasses<RewardSaveData>(guildBossSaveData["totalDamageRewardRecord"].ToString());
            this.BossTotalDamagePrizeRecordList.Clear();
            foreach (RewardSaveData record in damageRecords)
            {
                this.BossTotalDamagePrizeRecordList.Add(record.IsGet);
            }
            List<RewardSaveData> killRecords = JsonHelper.JsonToClasses<RewardSaveData>(guildBossSaveData["killRewardRecord"].ToString());
            this.BossKillPrizeRecordList.Clear();
            foreach (RewardSaveData record in killRecords)
            {
                this.BossKillPrizeRecordList.Add(record.IsGet);
            }
        }

        /// <summary>
        /// Goes through the MyGuildGoldNumber setter, so loading also casts "GuildGold" and saves
        /// the value back.
        /// </summary>
        [SingletonData("LoadData", new string[0])]
        public void LoadGuildCommonData()
        {
            GuildCommonSaveData data = LocalSaveDataManager.Instance.LoadHeroData<GuildCommonSaveData>("_GuildSaveData");
            this.MyGuildGoldNumber = data.MyGuildGold;
        }

        /// <summary>
        /// Also assigns through the property, which casts the gold event and saves the value
        /// locally and to the server.
        /// </summary>
        public void LoadGuildCommonDataFromServer(JsonData data)
        {
            JsonData data2 = data["guildSaveData"];
            this.MyGuildGoldNumber = int.Parse(data2["guildGold"].ToString());
        }

        /// <summary>
        /// Central dispatcher for server replies, chained as independent ifs on the event name.
        /// Most branches check isSuccess, parse the payload through a Deal* method, and then open,
        /// close or refresh windows. On failure most of them show the server's "error" text. A few
        /// names are handled without any isSuccess check.
        /// </summary>
        private void OnServerMessage(string eventName, JsonData data)
        {
            if (eventName == "needRefreshGuildBossReward")
            {
                this.RefreshGuildBossReward();
            }
            if (eventName == "getMyGuildData")
            {
                // isSuccess is read as a JSON boolean by an explicit cast, unlike the other
                // fields, which are parsed from strings.
                if ((bool) data["isSuccess"])
                {
                    this.DealAllGuildData(data["guildData"]);
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                }
            }
            if (eventName == "getGuildMainData")
            {
                if ((bool) data["isSuccess"])
                {
                    this.DealGuildMainData(data["guildData"]);
                    Singleton<MessageManager>.Instance.CastEvent("TotalPower", "Attri");
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                }
            }
            if (eventName == "getGuildMemberList")
            {
                if ((bool) data["isSuccess"])
                {
                    this.DealGuildMemberListData(data["guildMemberList"]);
                    Singleton<MessageManager>.Instance.CastEvent("GuildWarUI", "GetMemberList");
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                }
            }
            if (eventName == "initGuildMainData")
            {
                if ((bool) data["isSuccess"])
                {
                    this.DealGuildMainData(data["guildData"]);
                    Singleton<MMUIManager>.Instance.OpenWindow("GuildMainWindow");
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                }
            }
            if (eventName == "getGuildDonateData")
            {
                if ((bool) data["isSuccess"])
                {
                    this.DealGuildDonateData(data["guildData"]);
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                }
            }
            if (eventName == "initGuildDonateData")
            {
                if ((bool) data["isSuccess"])
                {
                    this.DealGuildDonateData(data["guildData"]);
                    Singleton<MMUIManager>.Instance.CloseWindow("GuildMainWindow");
                    Singleton<MMUIManager>.Instance.OpenWindow("GuildDonateWindow");
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                }
            }
            if (eventName == "getGuildTaskData")
            {
                if ((bool) data["isSuccess"])
                {
                    this.DealGuildTaskData(data["guildData"]);
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                }
            }
            if (eventName == "initGuildTaskData")
            {
                if ((bool) data["isSuccess"])
                {
                    this.DealGuildTaskData(data["guildData"]);
                    Singleton<MMUIManager>.Instance.CloseWindow("GuildMainWindow");
                    Singleton<MMUIManager>.Instance.OpenWindow("GuildTaskWindow");
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                }
            }
            if (eventName == "getGuildGiftData")
            {
                if ((bool) data["isSuccess"])
                {
                    this.DealGuildGiftData(data);
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                }
            }
            if (eventName == "initGuildGiftData")
            {
                if ((bool) data["isSuccess"])
                {
                    this.DealGuildGiftData(data);
                    Singleton<MMUIManager>.Instance.CloseWindow("GuildMainWindow");
                    Singleton<MMUIManager>.Instance.OpenWindow("GuildGiftWindow");
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                }
            }
            if (eventName == "getGuildBossData")
            {
                if ((bool) data["isSuccess"])
                {
                    this.DealGuildBossData(data["guildData"]);
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                }
            }
            if (eventName == "initGuildBossData")
            {
                if ((bool) data["isSuccess"])
                {
                    this.DealGuildBossData(data["guildData"]);
                    Singleton<MMUIManager>.Instance.CloseWindow("GuildMainWindow");
                    Singleton<MMUIManager>.Instance.OpenWindow("GuildBossWindow");
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                }
            }
            if (eventName == "searchGuild")
            {
                if ((bool) data["isSuccess"])
                {
                    this.DealSearchGuildResult(data);
                }
                else if (data["errorCode"].ToString() == "1")
                {
                    this.CurShowDataList.Clear();
                    Singleton<MessageManager>.Instance.CastEvent("Data", "RefreshGuildList");
                }
                else if (data["errorCode"].ToString() == "0")
                {
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_276", new object[0]) });
                }
            }
            if (eventName == "joinAGuild")
            {
                if ((bool) data["isSuccess"])
                {
                    // Reset before applying the tech levels, because ResetModule keeps TechInfo,
                    // and DealGuildMainData then builds the tech lists from these levels.
                    this.ResetModule();
                    int myDMGTechLevel = int.Parse(data["DmgLvl"].ToString());
                    int myHPTechLevel = int.Parse(data["HPLvl"].ToString());
                    this.MyCurrentGuildStatus.TechInfo.myDMGTechLevel = myDMGTechLevel;
                    this.MyCurrentGuildStatus.TechInfo.myHPTechLevel = myHPTechLevel;
                    this.DealGuildMainData(data["guildData"]);
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_277", new object[0]) });
                    Singleton<MMUIManager>.Instance.OpenWindow("GuildMainWindow");
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                }
            }
            if (eventName == "getRecomGuildList")
            {
                if ((bool) data["isSuccess"])
                {
                    this.DealSearchGuildResult(data);
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                }
            }
            if (eventName == "createAGuild")
            {
                if ((bool) data["isSuccess"])
                {
                    // The creation cost defaults to 1000 when no setting is named
                    // "CreateGuildCost". If several match, the last one wins. The cost is deducted
                    // from Diamond locally, only after the server confirms.
                    float createCost = 1000f;
                    foreach (GuildCommonSetting setting in MonoSingleton<LocalData>.Instance.GuildCommonSettingList)
                    {
                        if (setting.ValueDescribe == "CreateGuildCost")
                        {
                            GuildCommonSettingObscured costSetting = new GuildCommonSettingObscured(setting);
                            createCost = costSetting.CostValue;
                        }
                    }
                    User.Me.CurHero.Diamond -= (int) createCost;
                    this.ResetModule();
                    this.DealGuildMainData(data["guildData"]);
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_278", new object[0]) });
                    Singleton<MMUIManager>.Instance.OpenWindow("GuildMainWindow");
                }
                else if (data["errorCode"].ToString() == "1")
                {
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_279", new object[0]) });
                }
                else if (data["errorCode"].ToString() == "0")
                {
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_276", new object[0]) });
                }
                else if (data["errorCode"].ToString() == "2")
                {
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_280", new object[0]) });
                }
            }
            if (eventName == "exitGuild")
            {
                if ((bool) data["isSuccess"])
                {
                    // Clears the guild state and marks the player as guildless, then redraws
                    // before returning to the castle page.
                    this.ResetModule();
                    this.MyCurrentGuildStatus.IsInGuild = false;
                    Singleton<MessageManager>.Instance.CastEvent("Data", "RefreshGuildData");
                    this.BackToSearchPage();
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                }
            }
            if (eventName == "changeGuildSetting")
            {
                if ((bool) data["isSuccess"])
                {
                    this.DealGuildMainData(data["guildData"]);
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                }
            }
            if (eventName == "dissolveGuild")
            {
                if ((bool) data["isSuccess"])
                {
                    this.ResetModule();
                    this.MyCurrentGuildStatus.IsInGuild = false;
                    this.BackToSearchPage();
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_281", new object[0]) });
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                }
            }
            if (eventName == "changeGuildLeader")
            {
                if ((bool) data["isSuccess"])
                {
                    this.DealGuildMainData(data["guildData"]);
                    // Every member-changing reply re-parses the main data and then asks for a
                    // fresh member list, since member lists come from a separate request.
                    this.GetGuildMemberList();
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_282", new object[0]) });
                    Singleton<MMUIManager>.Instance.CloseWindow("GuildMemberInfoPopup");
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                }
            }
            // A leadership change is applied without an isSuccess check.
            if (eventName == "becomeGuildLeader")
            {
                this.DealGuildMainData(data["guildData"]);
                this.GetGuildMemberList();
                MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_283", new object[0]) });
            }
            if (eventName == "kickGuildMember")
            {
                if ((bool) data["isSuccess"])
                {
                    this.DealGuildMainData(data["guildData"]);
                    this.GetGuildMemberList();
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_284", new object[0]) });
                    Singleton<MMUIManager>.Instance.CloseWindow("GuildMemberInfoPopup");
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                }
            }
            // Handled without an isSuccess check. It clears the local guild state the same way a
            // dissolve does.
            if (eventName == "kickedFromGuild")
            {
                this.ResetModule();
                this.MyCurrentGuildStatus.IsInGuild = false;
                this.BackToSearchPage();
                MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_285", new object[0]) });
            }
            if (eventName == "authorImprove")
            {
                if ((bool) data["isSuccess"])
                {
                    this.DealGuildMainData(data["guildData"]);
                    this.GetGuildMemberList();
                    Singleton<MMUIManager>.Instance.CloseWindow("GuildMemberInfoPopup");
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_286", new object[0]) });
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                }
            }
            if (eventName == "authorImproved")
            {
                this.DealGuildMainData(data["guildData"]);
                this.GetGuildMemberList();
                Singleton<MMUIManager>.Instance.CloseWindow("GuildMemberInfoPopup");
                MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_287", new object[0]) });
            }
            if (eventName == "authorDemote")
            {
                if ((bool) data["isSuccess"])
                {
                    this.DealGuildMainData(data["guildData"]);
                    this.GetGuildMemberList();
                    Singleton<MMUIManager>.Instance.CloseWindow("GuildMemberInfoPopup");
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_286", new object[0]) });
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                }
            }
            if (eventName == "authorDemoted")
            {
                this.DealGuildMainData(data["guildData"]);
                this.GetGuildMemberList();
                Singleton<MMUIManager>.Instance.CloseWindow("GuildMemberInfoPopup");
                MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_288", new object[0]) });
            }
            if (eventName == "guildDonate")
            {
                if ((bool) data["isSuccess"])
                {
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_289", new object[0]) });
                    this.GetGuildMainData();
                    this.GetGuildDonateData();
                    // A "Donate1" tier costs Gold, and every other tier costs Diamond.
                    if (this.donatingInfo.ValueDescribe == "Donate1")
                    {
                        User.Me.CurHero.Gold -= (int) this.donatingInfo.CostValue;
                    }
                    else
                    {
                        User.Me.CurHero.Diamond -= (int) this.donatingInfo.CostValue;
                    }
                    // Each += goes through the gold setter and saves. At MaxLevel the player gets
                    // an extra half, using integer division. For example, GetValue1 101 adds 101
                    // and then 50, for 151 in total.
                    this.MyGuildGoldNumber += (int) this.donatingInfo.GetValue1;
                    if (this.MyCurrentGuildStatus.BasicGuildData.GuildLevel == GuildStatusInfo.MaxLevel)
                    {
                        this.MyGuildGoldNumber += ((int) this.donatingInfo.GetValue1) / 2;
                    }
                    Singleton<MessageManager>.Instance.CastEvent("Data", "successfulDonate", MMUIHelper.Hash(new object[] { "oldValue", 1, "newValue", this.donatingInfo.ValueDescribe }));
                    this.donatingInfo = null;
                }
                else if (data["errorCode"].ToString() == "1")
                {
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_290", new object[0]) });
                    this.donatingInfo = null;
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                }
            }
            if (eventName == "sendAGeniusFrag")
            {
                if ((bool) data["isSuccess"])
                {
                    // Spends one fragment of the sent genius and adds that genius's GuildGoldGet
                    // to guild gold. Gift data is refreshed on both success and failure, so the
                    // request list matches the server.
                    int geniusID = int.Parse(data["sendGeniusID"].ToString());
                    User.Me.CurHero.ExpendGeniusFrag(geniusID, 1, IxviVexDataLog.ItemConsumeType.GuildSend);
                    int guildGold = (int) Singleton<GeniusManager>.Instance.GetGeniusInfoById(geniusID).GuildGoldGet;
                    this.MyGuildGoldNumber += guildGold;
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_291", new object[] { guildGold.ToString() }) });
                    this.GetGuildGiftData();
                    Singleton<MessageManager>.Instance.CastEvent("Data", "successfulGuildGift", MMUIHelper.Hash(new object[] { "oldValue", 1, "newValue", geniusID }));
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                    this.GetGuildGiftData();
                }
            }
            if (eventName == "sendGeniusRequest")
            {
                if ((bool) data["isSuccess"])
                {
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_292", new object[0]) });
                    this.GetGuildGiftData();
                    Singleton<MMUIManager>.Instance.CloseWindow("GuildGeniusRequestPopup");
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                }
            }
            if (eventName == "learnGuildTech")
            {
                if ((bool) data["isSuccess"])
                {
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_293", new object[0]) });
                    // Marks every item of the learned type whose techLevel matches as purchased.
                    // It then takes the gold cost and resends the tech bonus, so total power can
                    // be recalculated.
                    int techLevel = this.LearningTech.techLevel;
                    GuildTechBonusType bonusType = this.LearningTech.bonusType;
                    if (bonusType == GuildTechBonusType.HP)
                    {
                        foreach (GuildTechItemData data3 in this.MyCurrentGuildStatus.TechInfo.HPTechDataList)
                        {
                            if (data3.techLevel == techLevel)
                            {
                                data3.isPurchased = true;
                            }
                        }
                    }
                    else
                    {
                        foreach (GuildTechItemData data4 in this.MyCurrentGuildStatus.TechInfo.DMGTechDataList)
                        {
                            if (data4.techLevel == techLevel)
                            {
                                data4.isPurchased = true;
                            }
                        }
                    }
                    this.MyGuildGoldNumber -= this.LearningTech.costGold;
                    Singleton<MessageManager>.Instance.CastEvent("Data", "learnNewGuildTech");
                    this.SaveMyTechBonus();
                    Singleton<MessageManager>.Instance.CastEvent("TotalPower", "Attri");
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                }
            }
            if (eventName == "getGuildBossRankData")
            {
                if ((bool) data["isSuccess"])
                {
                    this.DealGuildBossRankData(data["guildBossRankList"]);
                    Singleton<MMUIManager>.Instance.OpenWindow("GuildBossDamagePopup");
                }
            }
            if (eventName == "encourageGuildBossFight")
            {
                if ((bool) data["isSuccess"])
                {
                    // The cost is read at the current EncourageCount before that count is raised.
                    // For example, count 0 reads cost entry 0 and then becomes 1. An
                    // EncourageCount past the end of the cost list would throw here.
                    EncourageCostDataObscured encourageCost = new EncourageCostDataObscured(MonoSingleton<LocalData>.Instance.GuildBossEncourageCostDataList[(int) this.MyCurrentGuildStatus.BossInfo.EncourageCount]);
                    User.Me.CurHero.Diamond -= (int) encourageCost.CurCost;
                    GuildBossModuleInfo bossInfo = this.MyCurrentGuildStatus.BossInfo;
                    bossInfo.EncourageCount += 1;
                    Singleton<MessageManager>.Instance.CastEvent("Data", "RefreshGuildBossData");
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                }
            }
            // On success the stage starts the fight before the boss window is swapped for
            // FightWindow.
            if (eventName == "guildBossFightStart")
            {
                if ((bool) data["isSuccess"])
                {
                    IxdeZo.Utils.Singleton<StageShell>.Instance.StartGuildBossFight();
                    Singleton<MMUIManager>.Instance.CloseWindow("GuildBossWindow");
                    Singleton<MMUIManager>.Instance.OpenWindow("FightWindow");
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                }
            }
            if (eventName == "getGuildBossRankReward")
            {
                if ((bool) data["isSuccess"])
                {
                    MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_294", new object[0]) });
                }
                else
                {
                    MessageHelper.ShowShortMessage(new string[] { data["error"].ToString() });
                }
            }
        }

        /// <summary>
        /// Builds AllGuildBossInfoList from the local boss table only when it holds at most one
        /// entry, so repeated calls do not duplicate the list.
        /// </summary>
        public void PrepareLocalData()
        {
            if (this.AllGuildBossInfoList.Count <= 1)
            {
                this.AllGuildBossInfoList.Clear();
                for (int i = 0; i < MonoSingleton<LocalData>.Instance.GuildBossDataList.Count; i++)
                {
                    GuildBossInfo item = new GuildBossInfo(MonoSingleton<LocalData>.Instance.GuildBossDataList[i]);
                    this.AllGuildBossInfoList.Add(item);
                }
            }
        }

        /// <summary>
        /// Marks every rank, damage and kill reward as unclaimed, sizes the lists to the local
        /// tables, and saves them. ResetGuildBossReward does the same work without saving.
        /// </summary>
        public void RefreshGuildBossReward()
        {
            this.IsGuildBossRankPrizeReceived = false;
            this.BossTotalDamagePrizeRecordList.Clear();
            for (int i = 0; i < MonoSingleton<LocalData>.Instance.GuildBossTotalDamageRewardDataList.Count; i++)
            {
                this.BossTotalDamagePrizeRecordList.Add(false);
            }
            this.BossKillPrizeRecordList.Clear();
            for (int j = 0; j < MonoSingleton<LocalData>.Instance.GuildBossDataList.Count; j++)
            {
                this.BossKillPrizeRecordList.Add(false);
            }
            this.SaveGuildBossRewardData();
        }

        public void RefreshJoinGuildList()
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("getRecomGuildList", data, "getRecomGuildList");
        }

        public void ResetGuildBossReward()
        {
            this.IsGuildBossRankPrizeReceived = false;
            this.BossTotalDamagePrizeRecordList.Clear();
            for (int i = 0; i < MonoSingleton<LocalData>.Instance.GuildBossTotalDamageRewardDataList.Count; i++)
            {
                this.BossTotalDamagePrizeRecordList.Add(false);
            }
            this.BossKillPrizeRecordList.Clear();
            for (int j = 0; j < MonoSingleton<LocalData>.Instance.GuildBossDataList.Count; j++)
            {
                this.BossKillPrizeRecordList.Add(false);
            }
        }

        /// <summary>
        /// Replaces the status with an empty, guildless one but keeps TechInfo, so personal tech
        /// levels survive leaving or switching guilds.
        /// </summary>
        public void ResetModule()
        {
            GuildTechInfo techInfo = this.MyCurrentGuildStatus.TechInfo;
            this.MyCurrentGuildStatus = new GuildStatusInfo {
                TechInfo = techInfo,
                IsInGuild = false
            };
        }

        /// <summary>
        /// Saves the boss reward flags with 1-based prize IDs, so position 0 is saved as PriceId 1.
        /// The local save always happens. The server copy is sent only when both flag lists are
        /// non-empty.
        /// </summary>
        public void SaveGuildBossRewardData()
        {
            GuildBossRewardSaveData data = new GuildBossRewardSaveData();
            data.GuildRankPrizeRecord = this.IsGuildBossRankPrizeReceived;
            data.BossKillPrizeRecordList.Clear();
            for (int i = 0; i < this.BossKillPrizeRecordList.Count; i++)
            {
                RewardSaveData item = new RewardSaveData {
                    IsGet = this.BossKillPrizeRecordList[i],
                    PriceId = i + 1
                };
                data.BossKillPrizeRecordList.Add(item);
            }
            data.BossTotalDamagePrizeRecordList.Clear();
            for (int j = 0; j < this.BossTotalDamagePrizeRecordList.Count; j++)
            {
                RewardSaveData data3 = new RewardSaveData {
                    IsGet = this.BossTotalDamagePrizeRecordList[j],
                    PriceId = j + 1
                };
                data.BossTotalDamagePrizeRecordList.Add(data3);
            }
            LocalSaveDataManager.Instance.SaveHeroData("_GuildBossRewardSaveData", data);
            if ((this.BossKillPrizeRecordList.Count != 0) && (this.BossTotalDamagePrizeRecordList.Count != 0))
            {
                Singleton<ServerDataManager>.Instance.SaveGuildBossRewardData(data);
            }
        }

        /// <summary>
        /// Saves guild gold both locally and to the server. The gold setter calls this on every
        /// assignment.
        /// </summary>
        public void SaveGuildCommonData()
        {
            GuildCommonSaveData guildInfo = new GuildCommonSaveData();
            guildInfo.MyGuildGold = this.MyGuildGoldNumber;
            LocalSaveDataManager.Instance.SaveHeroData("_GuildSaveData", guildInfo);
            Singleton<ServerDataManager>.Instance.SaveGuildData(guildInfo);
        }

        /// <summary>
        /// Sends the current HP and damage bonus totals as strings. No reply key is given, and no
        /// handler for a reply is shown.
        /// </summary>
        public void SaveMyTechBonus()
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            data["HPBonus"] = this.MyCurrentGuildStatus.TechInfo.HPbonusValue.ToString();
            data["DMGBonus"] = this.MyCurrentGuildStatus.TechInfo.DMGbonusValue.ToString();
            MonoSingleton<ServerManager>.Instance.Send("saveTechBonus", data);
        }

        public void SearchGuild(string name)
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            data["searchString"] = name;
            MonoSingleton<ServerManager>.Instance.Send("searchGuild", data, "searchGuild");
        }

        public void SendGeniusRequest(int geniusID, int totalNeed)
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            data["geniusID"] = geniusID.ToString();
            data["totalNeed"] = totalNeed.ToString();
            MonoSingleton<ServerManager>.Instance.Send("sendGeniusRequest", data, "sendGeniusRequest");
        }

        public void StartGuildBossFight(int ID)
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            data["bossID"] = ID.ToString();
            MonoSingleton<ServerManager>.Instance.Send("guildBossFightStart", data, "guildBossFightStart");
        }

        /// <summary>
        /// upperLimitTime is passed as "upperLimit". The server's "sendAGeniusFrag" reply spends
        /// the fragment locally and adds guild gold.
        /// </summary>
        public void TrySendAGeniusFrag(int requestID, int geniusID, string memberUUID, int upperLimitTime)
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            data["requestID"] = requestID.ToString();
            data["geniusID"] = geniusID.ToString();
            data["memberUUID"] = memberUUID;
            data["upperLimit"] = upperLimitTime.ToString();
            MonoSingleton<ServerManager>.Instance.Send("sendAGeniusFrag", data, "sendAGeniusFrag");
        }

        /// <summary>
        /// Sent without a reply key. EndGuildBossFight calls it with the fight's total damage and
        /// the selected boss's LevelID.
        /// </summary>
        public void UploadGuildBossFightDamage(int damage, int ID)
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            data["damage"] = damage.ToString();
            data["bossID"] = ID.ToString();
            MonoSingleton<ServerManager>.Instance.Send("guildBossFightDamageData", data);
        }

        public void TryGetGuildBossRankReward()
        {
            JsonData data = new JsonData();
            data["myUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("getGuildBossRankReward", data, "getGuildBossRankReward");
        }

        /// <summary>
        /// Boss the player picked for the fight. EndGuildBossFight and GetAttendReward read its
        /// LevelID, so it must be set before the fight ends.
        /// </summary>
        public GuildBossInfo CurSelectGuildBoss { get; set; }

        /// <summary>
        /// Every assignment, including +=, casts "GuildGold" with the old and new values and then
        /// saves locally and to the server. Two writes in a row therefore produce two events and
        /// two saves.
        /// </summary>
        public ObscuredInt MyGuildGoldNumber
        {
            get
            {
                return this.myGuildGoldNumber;
            }
            set
            {
                int oldValue = this.myGuildGoldNumber;
                this.myGuildGoldNumber = (int) value;
                Singleton<MessageManager>.Instance.CastEvent("Data", "GuildGold", MMUIHelper.Hash(new object[] { "oldValue", oldValue, "newValue", value }));
                this.SaveGuildCommonData();
            }
        }
    }
}
