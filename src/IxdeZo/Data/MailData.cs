using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// A mail of the hero's mailbox: its server ID, the rewards it carries, what kind of mail it is
    /// and whether they have been received.
    /// </summary>
    public class MailData
    {
        public string MailID;
        public List<CommonRewardData> RewardInMailList = new List<CommonRewardData>();
        public MailTag mailTag;
        public bool IsReceived;
        public string MailTitle;
        public string MailText;
        public string SendTime;
        public string SenderName;
    }
}
