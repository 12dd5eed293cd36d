using System.Collections.Generic;
using IxdeZo.Data;
using LitJson;

namespace IxdeZo
{
    /// <summary>
    /// The signed-in account: its heroes and the hero being played. The heroes come with the
    /// server's account replies (AccountManager.ServerDataEvent).
    /// </summary>
    public class User : Singleton<User>
    {
        public List<HeroInfo> HeroBaseList = new List<HeroInfo>();
        public HeroInfo CurHero;

        public static User Me
        {
            get { return Instance; }
        }

        [SingletonData("InitEventListener")]
        public override void InitEventListener()
        {
            AccountManager.Instance.ServerDataEvent += OnServerData;
        }

        /// <summary>
        /// A reply with "heroList" (the account's heroes) replaces HeroBaseList; one with
        /// "heroData" (the hero chosen or created) becomes CurHero.
        /// </summary>
        private void OnServerData(JsonData data)
        {
            if (data.ContainsKey("heroList"))
            {
                HeroBaseList.Clear();
                JsonData heroList = data["heroList"];
                for (int i = 0; i < heroList.Count; i++)
                {
                    HeroBaseList.Add(new HeroInfo(heroList[i]));
                }
            }
            if (data.ContainsKey("heroData"))
            {
                CurHero = new HeroInfo(data["heroData"]);
            }
        }

        /// <summary>
        /// Reads back what the current hero saved locally, once the item, equipment, genius and
        /// fashion tables are built.
        /// </summary>
        [SingletonData("LoadData")]
        public void LoadCurHero()
        {
            CurHero.Load();
        }
    }
}
