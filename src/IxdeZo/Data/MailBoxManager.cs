using System.Collections.Generic;
using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// The hero's mailbox. Receiving a mail asks the server to hand it over; on the server's yes
    /// the mail's rewards go to the hero and the mail counts as received.
    /// </summary>
    public class MailBoxManager : Singleton<MailBoxManager>
    {
        public List<MailData> CurrentMailDataList = new List<MailData>();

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
