/*
 * A popup for one equipment position that shows the equipment's icon and "+refine name" title, the
 * jewels socketed there, the summed attribute lines and any super-jewel description. OnWindowOpen
 * reads EquipPos, takes that position's jewel dictionary from JewelManager.EquipJewelDic, and
 * picks a short or tall layout from the jewel count. It then calls RefreshEquip and RefreshJewel.
 * The popup listens on the "Data" channel and reruns RefreshJewel on five jewel equip and unload
 * messages. One button unloads this position's jewels. The other unloads all jewels after a
 * confirmation dialog.
 */
namespace IxdeZo.UI
{
    using CodeStage.AntiCheat.ObscuredTypes;
    using Data;
    using FensaVel.UI;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class JewelEquipDetailPopup : MMUIBaseWindow
    {
        private GameObject btn_close;
        private GameObject btn_oneKey;
        private GameObject btn_all;
        private UILabel label_super;
        private UISprite bg;
        /// <summary>
        /// Assigned in the inspector. Each instance must carry a ColorAttriUI component.
        /// </summary>
        public GameObject colorAttriPrefab;
        [SerializeField]
        private JewelItemHelper[] jewels;
        private GameObject jewelIcon;
        private Dictionary<ObscuredInt, JewelBaseInfo> jewelDic;
        private Transform jewelDes;
        private GameObject jewelBg;
        private UILabel equipName;
        private EquipPos thisPos;
        private Transform panel;
        /// <summary>
        /// Local positions for attribute lines, indexed by line order.
        /// </summary>
        private Vector3[] jeweliPos;

        public JewelEquipDetailPopup()
        {
            // jewelDic starts empty so that the count check in OnWindowOpen works even if no
            // EquipPos is ever passed.
            this.jeweliPos = new Vector3[] { new Vector3(63f, 0f, 0f), new Vector3(186f, 0f, 0f), new Vector3(-315f, 0f, 0f), new Vector3(63f, -30f, 0f) };
            this.jewelDic = new Dictionary<ObscuredInt, JewelBaseInfo>();
        }

        public void ClosePage(GameObject btn)
        {
            Singleton<MMUIManager>.Instance.CloseWindow("JewelEquipDetailPopup");
        }

        public void EventHandler(string key, Hashtable hash)
        {
            if (base.gameObject.activeSelf && ((key == "EquipJewel") || (key == "UnEquipJewel") || (key == "UnloadAllJewel") || (key == "UnloadOneEquipJewel") || (key == "UnloadOneKindJewel")))
            {
                this.RefreshJewel();
            }
        }

        private void GenerateDes()
        {
            // Lines from the previous refresh are destroyed before new ones are created.
            MMUIHelper.DestroyAllChildren(this.jewelDes);
            Dictionary<FLAttri, float> nonEmptyAttriList = Singleton<JewelManager>.Instance.GetJewelPosAttribute(this.thisPos).GetNonEmptyAttriList();
            // Ceiling of count / 3, the number of three-wide rows. For example, 4 attributes give
            // (4+2)/3 = 2, 3 give 1, and 0 give 0.
            int rowCount = (nonEmptyAttriList.Count + 2) / 3;
            int lineIndex = 0;
            foreach (KeyValuePair<FLAttri, float> pair in nonEmptyAttriList)
            {
                FLAttri key = pair.Key;
                float attriValue = pair.Value;
                GameObject attriLine = UnityEngine.Object.Instantiate<GameObject>(this.colorAttriPrefab);
                attriLine.transform.SetParent(this.jewelDes);
                attriLine.transform.localScale = Vector3.one;
                attriLine.transform.localRotation = Quaternion.identity;
                attriLine.transform.localPosition = this.jeweliPos[lineIndex];
                attriLine.GetComponent<ColorAttriUI>().SetAttri(key, attriValue);
                // Depth 15 is set on every line.
                attriLine.GetComponent<ColorAttriUI>().SetDepth(0xf);
                lineIndex++;
            }
            SuperJewelInfo superJewelPos = Singleton<JewelManager>.Instance.GetSuperJewelPos(this.thisPos);
            if (superJewelPos != null)
            {
                this.label_super.gameObject.SetActive(true);
                // The super label drops 30 units per attribute row. With rowCount 2 it lands at
                // (-84, -168).
                this.label_super.transform.localPosition = new Vector3(-84f, -108f, 0f) + new Vector3(0f, -30f * rowCount, 0f);
                this.label_super.text = superJewelPos.LocalDes;
            }
            else
            {
                this.label_super.gameObject.SetActive(false);
            }
        }

        public override void LoadContent()
        {
            this.btn_close = MMUIHelper.FindDeepChild(base.gameObject, "btn_close").gameObject;
            this.jewelIcon = MMUIHelper.FindDeepChild(base.gameObject, "jewelIcon").gameObject;
            this.jewelBg = MMUIHelper.FindDeepChild(base.gameObject, "jewelBg").gameObject;
            this.panel = MMUIHelper.FindDeepChild(base.gameObject, "panel");
            this.bg = MMUIHelper.FindDeepChild<UISprite>(base.gameObject, "bg");
            this.equipName = MMUIHelper.FindDeepChild<UILabel>(base.gameObject, "equipName");
            this.jewelDes = MMUIHelper.FindDeepChild(base.gameObject, "jewelDes");
            this.btn_all = MMUIHelper.FindDeepChild(base.gameObject, "btn_all").gameObject;
            this.btn_oneKey = MMUIHelper.FindDeepChild(base.gameObject, "btn_oneKey").gameObject;
            this.label_super = MMUIHelper.FindDeepChild<UILabel>(base.gameObject, "label_super");
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(this.btn_close).onClick = new UIEventListener.VoidDelegate(this.ClosePage);
            UIEventListener.Get(this.btn_oneKey).onClick = delegate (GameObject go) {
                Singleton<JewelManager>.Instance.UnloadOneEquipJewel(this.thisPos);
            };
            UIEventListener.Get(this.btn_all).onClick = new UIEventListener.VoidDelegate(this.UnLoadAll);
            this.Register("Data");
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // Hides every slot before RefreshJewel shows one per socketed jewel.
            foreach (JewelItemHelper helper in this.jewels)
            {
                helper.gameObject.SetActive(false);
            }
            if (hash.Contains("EquipPos"))
            {
                this.thisPos = (EquipPos) hash["EquipPos"];
                this.jewelDic = Singleton<JewelManager>.Instance.EquipJewelDic[this.thisPos];
            }
            // More than four jewels switch to the taller layout: panel y -152, buttons y -558,
            // jewelBg height 333 and bg height 600. Otherwise the short layout is used: panel y
            // -88, buttons y -413, jewelBg height 190 and bg height 466.
            if (this.jewelDic.Count > 4)
            {
                this.panel.localPosition = new Vector3(0f, -152f, 0f);
                this.btn_all.transform.localPosition = new Vector3(-100f, -558f, 0f);
                this.btn_oneKey.transform.localPosition = new Vector3(100f, -558f, 0f);
                this.jewelBg.GetComponent<UIWidget>().height = 0x14d;
                this.bg.GetComponent<UIWidget>().height = 600;
            }
            else
            {
                this.panel.localPosition = new Vector3(0f, -88f, 0f);
                this.btn_all.transform.localPosition = new Vector3(-100f, -413f, 0f);
                this.btn_oneKey.transform.localPosition = new Vector3(100f, -413f, 0f);
                this.jewelBg.GetComponent<UIWidget>().height = 190;
                this.bg.GetComponent<UIWidget>().height = 0x1d2;
            }
            this.RefreshEquip();
            this.RefreshJewel();
        }

        public void Obsolete()
        {
        }

        private void RefreshEquip()
        {
            EquipInfo info = User.Me.CurHero.EquipedList[this.thisPos];
            this.jewelIcon.GetComponent<UISprite>().spriteName = EquipUIUtil.GetEquipSpriteName(info);
            MMUIHelper.FindDeepChild<UISprite>(this.jewelIcon, "frame").spriteName = EquipUIUtil.GetEquipFrameSpriteName(info);
            // The title joins the refine level and the equipment name, so level 5 gives "+5 "
            // followed by the name.
            this.equipName.text = "+" + User.Me.CurHero.PosRefineData[this.thisPos].CurLevel.ToString() + " " + info.LocalName;
        }

        private void RefreshJewel()
        {
            int jewelIndex = 0;
            foreach (KeyValuePair<ObscuredInt, JewelBaseInfo> pair in this.jewelDic)
            {
                // Slots fill in the dictionary's enumeration order. The slot number passed on is
                // 1-based.
                this.jewels[jewelIndex].gameObject.SetActive(true);
                this.jewels[jewelIndex].SetThisJewel(pair.Value, this.thisPos, jewelIndex + 1);
                jewelIndex++;
            }
            // The UIGrid is enabled after the slots are toggled, so it works with the current set
            // of active slots.
            this.panel.GetComponent<UIGrid>().enabled = true;
            this.GenerateDes();
        }

        public void Register(string type)
        {
            Singleton<MessageManager>.Instance.AddListener(new MessageDelegate(this.EventHandler), type);
        }

        private void ShowWashMessage()
        {
            // The unload runs only if the player accepts the NormalMessagePopup, which receives it
            // as "action_yes".
            Action action = delegate {
                Singleton<JewelManager>.Instance.UnloadAllJewel();
            };
            string content = LocalizationHelper.FormatString("LOCAL_TEXT_CS_636");
            Singleton<MMUIManager>.Instance.OpenWindow("NormalMessagePopup", MMUIHelper.Hash(new object[] { "content", content, "action_yes", action }));
        }

        private void UnLoadAll(GameObject btn)
        {
            // With no equipped jewels recorded, a short message is shown and no dialog opens.
            if (Singleton<JewelManager>.Instance.EquipedJewelRecords.Count == 0)
            {
                MessageHelper.ShowShortMessage(new string[] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_635") });
            }
            else
            {
                // Both equipment detail windows close before the confirmation dialog opens.
                if (Singleton<MMUIManager>.Instance.IsWindowOpen("EquipDetailPopup"))
                {
                    Singleton<MMUIManager>.Instance.CloseWindow("EquipDetailPopup");
                }
                if (Singleton<MMUIManager>.Instance.IsWindowOpen("JewelEquipDetailPopup"))
                {
                    Singleton<MMUIManager>.Instance.CloseWindow("JewelEquipDetailPopup");
                }
                this.ShowWashMessage();
            }
        }
    }
}
