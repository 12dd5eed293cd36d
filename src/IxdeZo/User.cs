using System.Collections.Generic;
using IxdeZo.Data;

namespace IxdeZo
{
    /// <summary>
    /// The signed-in account: its heroes and the hero being played. AccountManager fills them from
    /// the server's login reply and from the reply that enters a hero into the game.
    /// </summary>
    public class User : Singleton<User>
    {
        public List<HeroInfo> HeroBaseList = new List<HeroInfo>();
        public HeroInfo CurHero;

        public static User Me
        {
            get { return Instance; }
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
