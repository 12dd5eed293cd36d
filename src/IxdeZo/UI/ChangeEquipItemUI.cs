/*
 * Shows one equipment candidate in the change-equipment list and wears or takes off that equipment
 * from its button. SetEquipToChange stores the equipment and compares it with what the current
 * hero has equipped at the same position; that choice sets the button's label and click handler,
 * and then RefreshUI runs. RefreshUI fills the icon, frame, title, scores, new mark and jewel
 * panel from the stored equipment and from the hero's refine data for that position. CreateAttriUI
 * then rebuilds the attribute rows from the two prefabs. LoadContent runs in Awake, so the child
 * lookups exist before any call.
 */
using UnityEngine;
using System.Collections.Generic;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class ChangeEquipItemUI : MonoBehaviour
    {
        GameObject btn_loadOrUnload;
        UILabel label_eTitle;
        UILabel label_ePoint;
        UILabel label_rPoint;
        UISprite eIcon;
        UISprite eFrame;
        GameObject isNew;
        Transform baseAttriParent;
        Transform colorAttriParent;
        JewelPanelHelper jewelPanel;

        [SerializeField]
        GameObject baseAttriPrefab = null;
        [SerializeField]
        GameObject colorAttriPrefab = null;

        EquipInfo thisEquipInfo;

        /// <summary>
        /// Local positions for base attribute rows in two columns, filled left, then right, then
        /// the next row. Only three slots exist, so CreateAttriUI needs three or fewer non-empty
        /// base attributes.
        /// </summary>
        private Vector3[] baseAttriPos = new Vector3[]
        {
            new Vector3(-150f, -90f, 0f),
            new Vector3(8f, -90f, 0f),
            new Vector3(-150f, -120f, 0f),
        };
        /// <summary>
        /// Local positions for color attribute rows in a two-by-two grid. CreateAttriUI uses
        /// indexes 0 to 3, so at most four color attributes fit.
        /// </summary>
        private Vector3[] colorAttriPos = new Vector3[]
        {
            new Vector3(-150f, -188f, 0f),
            new Vector3(8f, -188f, 0f),
            new Vector3(-150f, -215f, 0f),
            new Vector3(8f, -215f, 0f)
        };

        /// <summary>
        /// List data that wraps one EquipInfo for a loop list cell.
        /// </summary>
        public class ChangeEquipItemData : FensaVel.UI.LoopItemData
        {
            public EquipInfo EquipData;

            public ChangeEquipItemData(EquipInfo equipData)
            {
                this.EquipData = equipData;
            }
        }

        private void Awake()
        {
            this.LoadContent();
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        private void LoadContent()
        {
            btn_loadOrUnload = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "btn_loadOrUnload").gameObject;
            label_eTitle = FensaVel.UI.MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_eTitle");
            label_ePoint = FensaVel.UI.MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_ePoint");
            label_rPoint = FensaVel.UI.MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_rPoint");
            eIcon = FensaVel.UI.MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "eIcon");
            eFrame = FensaVel.UI.MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "frame");
            isNew = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "isNew").gameObject;
            baseAttriParent = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "baseAttri");
            colorAttriParent = FensaVel.UI.MMUIHelper.FindDeepChild(this.gameObject, "colorAttri");
            jewelPanel = FensaVel.UI.MMUIHelper.FindDeepChild<JewelPanelHelper>(this.gameObject, "jewelPanel");
        }

        public void SetEquipToChange(EquipInfo equip)
        {
            thisEquipInfo = equip;
            // Reference comparison with the piece in this slot. If the shown equipment is the one
            // worn, the button takes it off; otherwise the button puts this one on in its place.
            if (User.Me.CurHero.EquipedList[thisEquipInfo.EquipPosition] == thisEquipInfo)
            {
                btn_loadOrUnload.transform.FindChild("label").GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_36");
                UIEventListener.Get(btn_loadOrUnload).onClick = UnloadThisEquip;
            }
            else
            {
                btn_loadOrUnload.transform.FindChild("label").GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_37");
                UIEventListener.Get(btn_loadOrUnload).onClick = ChangeThisEquip;
            }
            RefreshUI();
        }

        private void RefreshUI()
        {
            this.eIcon.spriteName = EquipUIUtil.GetEquipSpriteName(this.thisEquipInfo);
            this.eFrame.spriteName = EquipUIUtil.GetEquipFrameSpriteName(this.thisEquipInfo);

            // Refine data is looked up by the equipment's position, so the refine level and refine
            // score belong to the slot rather than to this piece.
            RefineInfo rData = User.Me.CurHero.PosRefineData[this.thisEquipInfo.EquipPosition];

            // 设置名称
            string title = FensaVel.UI.MMUIHelper.BuildString("+", rData.CurLevel, " ", this.thisEquipInfo.LocalName);
            // Only the "+level name" part is colored; the level suffix is appended afterwards,
            // outside the color. For example, refine level 3 and display level 20 give a colored
            // "+3 name" followed by " Lv20".
            title = EquipUIUtil.GetColoredString(EquipUIUtil.GetColorValue(this.thisEquipInfo.EquipColor), title);
            this.label_eTitle.text = FensaVel.UI.MMUIHelper.BuildString(title, " Lv", this.thisEquipInfo.DisplayLevel);
            // 设置评分
            this.label_ePoint.text = this.thisEquipInfo.Point.ToString();
            this.label_rPoint.text = Singleton<EquipManager>.Instance.GetPoint(rData).ToString();

            // 设置是否是新物品
            if (this.thisEquipInfo.IsNew && !this.thisEquipInfo.IsEquiped)
            {
                this.isNew.SetActive(true);
            }
            else
            {
                this.isNew.SetActive(false);
            }

            // 设置宝石
            this.jewelPanel.SetJewels(this.thisEquipInfo.JewelNum);
            // 设置属性
            this.CreateAttriUI();
        }

        private void CreateAttriUI()
        {
            Dictionary<SLAttri, float> baseAttrList = thisEquipInfo.BaseAttribute.GetNonEmptyAttriList();
            int attriCount = 0;
            // Rows from an earlier equipment are destroyed before new ones are made, so reusing
            // the cell does not stack rows.
            FensaVel.UI.MMUIHelper.DestroyAllChildren(this.baseAttriParent);
            FensaVel.UI.MMUIHelper.DestroyAllChildren(this.colorAttriParent);

            // 创建基础属性UI
            foreach (var pair in baseAttrList)
            {
                var type = pair.Key;
                var value = pair.Value;

                GameObject go = (GameObject)GameObject.Instantiate(baseAttriPrefab);
                // SetParent keeps the world transform by default, so scale and rotation are reset
                // and the position is then set in local space.
                go.transform.SetParent(baseAttriParent);
                go.transform.localScale = Vector3.one;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localPosition = baseAttriPos[attriCount];
                go.GetComponent<BaseAttriUI>().SetAttri(type, value);
                go.GetComponent<BaseAttriUI>().SetDepth(25);
                attriCount += 1;
            }

            // 创建强化属性UI
            Dictionary<FLAttri, float> colorAttrList = thisEquipInfo.ColorAttribute.GetNonEmptyAttriList();
            // The counter restarts because color rows index their own position table.
            attriCount = 0;
            foreach (var pair in colorAttrList)
            {
                var type = pair.Key;
                var value = pair.Value;

                GameObject go = (GameObject)GameObject.Instantiate(colorAttriPrefab);
                go.transform.SetParent(colorAttriParent);
                go.transform.localScale = Vector3.one;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localPosition = colorAttriPos[attriCount];
                go.GetComponent<ColorAttriUI>().SetAttri(type, value);
                go.GetComponent<ColorAttriUI>().SetDepth(25);
                attriCount += 1;
            }

        }

        private void ChangeThisEquip(GameObject button)
        {
            // After wearing, both the change popup and the detail popup are closed; taking off in
            // UnloadThisEquip leaves them open.
            User.Me.CurHero.WearEquip(thisEquipInfo);
            Singleton<FensaVel.UI.MMUIManager>.Instance.CloseWindow("ChangeEquipPopup");
            Singleton<FensaVel.UI.MMUIManager>.Instance.CloseWindow("EquipDetailPopup");
        }

        private void UnloadThisEquip(GameObject button)
        {
            User.Me.CurHero.GetOffEquip(thisEquipInfo.EquipPosition);
        }
    }
}
