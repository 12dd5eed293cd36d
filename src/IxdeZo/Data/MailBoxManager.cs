using System;
using System.Collections.Generic;
using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// The hero's mailbox. The mails come from the server when the mailbox asks for them.
    /// Receiving a mail asks the server to hand it over; on the server's yes the mail's rewards go
    /// to the hero and the mail counts as received.
    /// </summary>
    public class MailBoxManager : Singleton<MailBoxManager>
    {
        public List<MailData> CurrentMailDataList = new List<MailData>();

        /// <summary>
        /// The mail that the mail popup shows.
        /// </summary>
        public MailData BeingReadingMail;

        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            MonoSingleton<ServerManager>.Instance.OnServerMessageEvent += OnServerMessage;
        }

        [SingletonData("NewHeroData")]
        public override void InitNewHeroData()
        {
            CurrentMailDataList.Clear();
        }

        /// <summary>
        /// Sends "getMailList"; the reply's "MailList" replaces the mails.
        /// </summary>
        public void AskForServerData()
        {
            JsonData jd = new JsonData();
            jd["HeroUUID"] = User.Me.CurHero.HeroUUID;
            MonoSingleton<ServerManager>.Instance.Send("getMailList", jd, "getMailList");
        }

        /// <summary>
        /// Asks for every mail not received yet.
        /// </summary>
        public void TryReceiveAllMails()
        {
            foreach (MailData mail in CurrentMailDataList.FindAll(t => !t.IsReceived))
            {
                TryReceiveAMail(mail);
            }
        }

        /// <summary>
        /// Sends "receiveMail" with the mail's ID; a mail not in the mailbox yet joins it first.
        /// </summary>
        public void TryReceiveAMail(MailData mail)
        {
            if (!CurrentMailDataList.Contains(mail))
            {
                CurrentMailDataList.Add(mail);
            }
            JsonData jd = new JsonData();
            jd["HeroUUID"] = User.Me.CurHero.HeroUUID;
            jd["MailID"] = mail.MailID;
            MonoSingleton<ServerManager>.Instance.Send("receiveMail", jd, "receiveMail");
        }

        private void OnServerMessage(string key, JsonData data)
        {
            if (key == "receiveMail")
            {
                HandleReceiveMail(data);
            }
            else if (key == "getMailList")
            {
                HandleMailList(data);
            }
        }

        /// <summary>
        /// Each mail of "MailList" carries "MailID", "MailTitle", "MailText", "SendTime",
        /// "SenderName", its "mailTag" name, "IsReceived" and its "Rewards" (RewardType, RewardId,
        /// Value). Casts "ZeroMail" on "Data" for an empty mailbox, else "RecieveAMail"; purchase
        /// mails left from an unfinished purchase are then received.
        /// </summary>
        private void HandleMailList(JsonData data)
        {
            CurrentMailDataList.Clear();
            JsonData list = data["MailList"];
            for (int i = 0; i < list.Count; i++)
            {
                JsonData one = list[i];
                MailData mail = new MailData();
                mail.MailID = one["MailID"].ToString();
                mail.MailTitle = one["MailTitle"].ToString();
                mail.MailText = one["MailText"].ToString();
                mail.SendTime = one["SendTime"].ToString();
                mail.SenderName = one["SenderName"].ToString();
                mail.mailTag = (MailTag)Enum.Parse(typeof(MailTag), one["mailTag"].ToString());
                mail.IsReceived = bool.Parse(one["IsReceived"].ToString());
                mail.RewardInMailList = JsonHelper.JsonToClasses<CommonRewardSaveData>(one["Rewards"].ToJson()).ConvertAll(t => new CommonRewardData(t));
                CurrentMailDataList.Add(mail);
            }
            Singleton<MessageManager>.Instance.CastEvent("Data", CurrentMailDataList.Count == 0 ? "ZeroMail" : "RecieveAMail");
            Singleton<SDKPayMentManager>.Instance.HandleMailDealMails();
        }

        /// <summary>
        /// The reply carries "isSuccess", and then "MailID" and the mail's "MailTitle", or else
        /// "error". A purchase or compensation mail also casts "ReceivePurchaseMail" or
        /// "ReceiveCompensateMail" on "Data" with the title as the new value; every received mail
        /// casts "RecieveAMail".
        /// </summary>
        private void HandleReceiveMail(JsonData data)
        {
            if (!bool.Parse(data["isSuccess"].ToString()))
            {
                MessageHelper.ShowShortMessage(data["error"].ToString());
                return;
            }
            string mailId = data["MailID"].ToString();
            string mailTitle = data["MailTitle"].ToString();
            MailData mail = CurrentMailDataList.Find(t => t.MailID == mailId);
            RewardHelper.GetReward(mail.RewardInMailList, RewardSourceType.Mail);
            mail.IsReceived = true;
            if (mail.mailTag == MailTag.Purchase)
            {
                Singleton<MessageManager>.Instance.CastEvent("Data", null, mailTitle, "ReceivePurchaseMail");
            }
            else if (mail.mailTag == MailTag.Compensate)
            {
                Singleton<MessageManager>.Instance.CastEvent("Data", null, mailTitle, "ReceiveCompensateMail");
            }
            Singleton<MessageManager>.Instance.CastEvent("Data", "RecieveAMail");
        }
    }
}
