/*
 * The hero's detail (HeroDetailWindow, opened by MeltWindow and StrengthenPopup): its name,
 * level, power and honour, its three skill slots (SelectedSkillUI), its totems (TotemItemUI, a
 * tap opens TotemPopup) and its fashions (ChangeFashionItemUI; a tap on the icon shows it in
 * FashionShowPopup), with the buttons to its artifacts (ArtifactWindow, at the last one), the
 * name change, the upgrade (UpgradeManager.GoUpgrade) and the honour tips. It redraws on the
 * "Data" keys that change what it shows.
 */
using System.Collections;
using System.Collections.Generic;
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
    public class HeroDetailWindowUI : MMUIBaseWindow
    {
        /// <summary>
        /// Only these keys cause a redraw. Any other key, whether on the Data channel or from
        /// NewLogicManager, is ignored.
        /// </summary>
        private static readonly List<string> RefreshKeys = new List<string> { "EquipSkill", "ChangeName", "ChangeFashion", "ItemChange", "Upgrade_hero", "NewSkillLogicDataChange" };

        /// <summary>
        /// The totem and fashion prefabs are assigned in the inspector and cloned once per entry on
        /// every redraw.
        /// </summary>
        [SerializeField]
        private GameObject TotemItemPrefab;
        [SerializeField]
        private GameObject FashionItemPrefab;
        private Transform totemList;
        private Transform fashionList;

        public override void LoadContent()
        {
            base.LoadContent();
            totemList = MMUIHelper.FindDeepChild(gameObject, "totemList");
            fashionList = MMUIHelper.FindDeepChild(gameObject, "fashionList");
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            Bind("btn_close", delegate { MMUIManager.Instance.OpenWindow("CastleWindow"); });
            Bind("btn_artifact", delegate
            {
                // The last artifact in the hero's list is passed, so the list must hold at least
                // one entry when this is clicked.
                List<ArtifactInfo> artifacts = User.Me.CurHero.ArtifactList;
                MMUIManager.Instance.OpenWindow("ArtifactWindow", MMUIHelper.Hash("ArtifactInfo", artifacts[artifacts.Count - 1]));
            });
            Bind("btn_changeName", delegate { MMUIManager.Instance.OpenWindow("ChangeNamePopup"); });
            Bind("btn_upgrade", delegate { UpgradeManager.Instance.GoUpgrade(); });
            Bind("btn_honourTips", delegate { MMUIManager.Instance.OpenWindow("HonourTipsPopup"); });
            Singleton<MessageManager>.Instance.AddListener(EventHandler, "Data");
            // A skill's level-up spends honour.
            Singleton<NewLogicManager>.Instance.NewLogicEvent += EventHandler;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Unsubscribes from NewLogicManager so the singleton stops calling this window once it
            // is destroyed.
            Singleton<NewLogicManager>.Instance.NewLogicEvent -= EventHandler;
        }

        /// <summary>
        /// Adapts NewLogicEvent's single-key callback to the shared handler, passing no hash.
        /// </summary>
        private void EventHandler(string key)
        {
            EventHandler(key, null);
        }

        private void Bind(string name, UIEventListener.VoidDelegate onClick)
        {
            UIEventListener.Get(MMUIHelper.FindDeepChild(gameObject, name).gameObject).onClick = onClick;
        }

        public void EventHandler(string key, Hashtable hash)
        {
            // Redraws are skipped while the window is hidden; OnWindowOpen redraws in full on the
            // next open.
            if (RefreshKeys.Contains(key) && gameObject.activeSelf)
            {
                RefreshUI();
            }
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // Everything is drawn at each open, since a hidden window skips key-driven redraws.
            RefreshUI();
        }

        private void RefreshUI()
        {
            // Everything shown is read from User.Me.CurHero at draw time, except the totems, which
            // come from TotemManager.
            HeroInfo hero = User.Me.CurHero;
            MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_name").text = hero.UserHeroName;
            MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_level").text = MMUIHelper.BuildString("Lv", hero.CurLevel);
            // The int cast drops any fraction before display, e.g. 1234.9 shows as "1234".
            MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_power").text = ((int)hero.TotalPower).ToString();
            MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_honour").text = hero.CurrentHonour.ToString();
            // Slots 1 to 3 map to the children skill1 to skill3. A slot with no entry in
            // SkillSlotInfo leaves skill null, and that null is passed on as is.
            for (int slotId = 1; slotId <= 3; slotId++)
            {
                SkillInfo skill;
                hero.SkillSlotInfo.TryGetValue(slotId, out skill);
                MMUIHelper.FindDeepChild<SelectedSkillUI>(gameObject, "skill" + slotId).SetSkillInfo(skill);
            }
            // Each redraw clears the list's existing children, then adds one item per totem, named
            // by its grid type, e.g. "totem_2".
            MMUIHelper.DestroyAllChildren(totemList);
            foreach (TotemInfo totem in TotemManager.Instance.TotemList)
            {
                GameObject item = AddItem(TotemItemPrefab, totemList, "totem_" + (int)totem.GridType);
                item.GetComponent<TotemItemUI>().SetTotemInfo(totem);
                // Copying to a local gives each click delegate its own totem to open, rather than
                // a shared loop variable.
                TotemInfo shown = totem;
                UIEventListener.Get(item).onClick = delegate { MMUIManager.Instance.OpenWindow("TotemPopup", MMUIHelper.Hash("TotemInfo", shown)); };
            }
            MMUIHelper.DestroyAllChildren(fashionList);
            foreach (FashionInfo fashion in hero.BagFashionList)
            {
                GameObject item = AddItem(FashionItemPrefab, fashionList, "fashion_" + fashion.FasionId);
                item.GetComponent<ChangeFashionItemUI>().SetFashionToChange(fashion);
                FashionInfo shown = fashion;
                // The click is bound on the item's fIcon child rather than on the item itself,
                // with the same per-item local copy.
                UIEventListener.Get(MMUIHelper.FindDeepChild(item, "fIcon").gameObject).onClick = delegate { MMUIManager.Instance.OpenWindow("FashionShowPopup", MMUIHelper.Hash("FashionInfo", shown)); };
            }
        }

        /// <summary>
        /// Clones the prefab, names it and parents it under the list; the caller fills in its
        /// content.
        /// </summary>
        private static GameObject AddItem(GameObject prefab, Transform parent, string name)
        {
            GameObject item = (GameObject)Instantiate(prefab);
            item.name = name;
            item.transform.SetParent(parent);
            return item;
        }
    }
}
