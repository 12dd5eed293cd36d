using System;
using System.Collections.Generic;
using FensaVel.UI;
using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// The guild battle: the guild main window asks it for the battle's basic data, whose reply
    /// opens the battle's window; the battle's cheers (HP and attack, paid in diamonds, priced and
    /// rated by the GuildBattleEncourageData rows in order) and the hero's soul coins.
    /// </summary>
    public class GuildBattleManager : Singleton<GuildBattleManager>
    {
        /// <summary>
        /// The hero's soul coins, the guild battle store's money.
        /// </summary>
        public int MySoulCoinNumber;

        public int CurrentHPEncourageCount;

        public int CurrentDMGEncourageCount;

        public List<EncourageLog> EncourageLogList = new List<EncourageLog>();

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
                    Singleton<MMUIManager>.Instance.CloseWindow("GuildMainWindow");
                    Singleton<MMUIManager>.Instance.OpenWindow("GuildBattleWindow");
                }
                else
                {
                    MessageHelper.ShowShortMessage(data["error"].ToString());
                }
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
