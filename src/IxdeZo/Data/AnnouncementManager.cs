using LitJson;

namespace IxdeZo.Data
{
    /// <summary>
    /// The server's announcement: its title and text come with the hero's data
    /// ("announcementTitle", "announcementContent"), each keeping its value when absent.
    /// </summary>
    public class AnnouncementManager : Singleton<AnnouncementManager>
    {
        public string AnnouncementTitle = string.Empty;
        public string AnnouncementContent = string.Empty;

        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            AccountManager.Instance.ServerDataEvent += HandleServerData;
        }

        private void HandleServerData(JsonData data)
        {
            if (data.ContainsKey("announcementTitle"))
            {
                AnnouncementTitle = data["announcementTitle"].ToString();
            }
            if (data.ContainsKey("announcementContent"))
            {
                AnnouncementContent = data["announcementContent"].ToString();
            }
        }
    }
}
