/*
 * On each open the grid is rebuilt from the heroItem template, one clone for each hero in
 * User.Me.HeroBaseList. Each clone's name holds its list index, and the tap handler reads that
 * index back from the name to find the hero.
 */
using System.Collections;
using FensaVel.UI;
using IxdeZo.Data;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// Lists the account's heroes (User.Me.HeroBaseList) with their class, name and level: a tap on
    /// one enters the game with it; the create button opens hero creation.
    /// </summary>
    public class SelectHeroWindowUI : MMUIBaseWindow
    {
        private GameObject heroGrid;

        private GameObject heroItem;

        private GameObject btn_createHero;

        public override void LoadContent()
        {
            heroGrid = MMUIHelper.FindDeepChild(gameObject, "heroGrid").gameObject;
            heroItem = MMUIHelper.FindDeepChild(gameObject, "heroItem").gameObject;
            btn_createHero = MMUIHelper.FindDeepChild(gameObject, "btn_createHero").gameObject;
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(btn_createHero).onClick = CreateHero;
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // The clones from the last open are removed first so a reopen does not double the
            // list. Unity destroys them only at the end of the frame.
            foreach (Transform child in heroGrid.transform)
            {
                Destroy(child.gameObject);
            }
            for (int i = 0; i < User.Me.HeroBaseList.Count; i++)
            {
                HeroInfo hero = User.Me.HeroBaseList[i];
                GameObject item = (GameObject)Instantiate(heroItem, heroGrid.transform);
                // The index in the name, such as "hero_2" for the third hero, is how SelectHero
                // finds the hero. HeroBaseList must keep its order between this open and the tap.
                item.name = "hero_" + i;
                MMUIHelper.FindDeepChild<UILabel>(item, "label_heroType").text = HeroUIUtil.GetHeroTypeDes(hero.HeroType, 0);
                MMUIHelper.FindDeepChild<UILabel>(item, "label_name").text = hero.UserHeroName;
                MMUIHelper.FindDeepChild<UILabel>(item, "label_level").text = hero.CurLevel.ToString();
                // The clone is shown explicitly because it copies the template's active state.
                item.SetActive(true);
                UIEventListener.Get(item).onClick = SelectHero;
            }
        }

        private void SelectHero(GameObject item)
        {
            // For "hero_2", Substring(5) gives "2", so index is 2.
            int index = int.Parse(item.name.Substring("hero_".Length));
            Singleton<AccountManager>.Instance.SelectHero(User.Me.HeroBaseList[index].HeroUUID);
        }

        private void CreateHero(GameObject btn)
        {
            // The create window opens on top, and this list stays open under it.
            MMUIManager.Instance.OpenWindow("CreateHeroWindow");
        }
    }
}
