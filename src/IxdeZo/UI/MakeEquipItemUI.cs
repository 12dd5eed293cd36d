/*
 * Shows one forge offer on the blacksmith's make page: its icon, level, point, melt-point cost,
 * attribute rows, jewel count and a discount badge, and lets the player spend melt points to forge
 * it. A parent passes in the offer and its slot through SetEquipToMake. If no offer is stored,
 * that method fills in a fresh one for the slot, then redraws. After a successful forge the item
 * goes to the hero's bag and a new offer is made for the same slot. The item then redraws itself
 * and casts a data event telling listeners a piece was built.
 */
using UnityEngine;
using System.Collections.Generic;
using IxdeZo.Data;
using FensaVel.UI;

namespace IxdeZo.UI
{
    public class MakeEquipItemUI : MonoBehaviour
    {
        private UISprite eIcon;
        private UISprite eFrame;
        private UILabel eName;
        private UILabel eLevel;
        private UILabel ePoint;
        private UILabel meltCostValue;
        private GameObject btn_startMake;
        private GameObject isNew;
        private Transform baseAttriParent;
        private Transform colorAttriParent;
        private GameObject discount_spr;
        private JewelPanelHelper jewelPanel;

        [SerializeField]
        private GameObject baseAttriPrefab;
        [SerializeField]
        private GameObject colorAttriPrefab;

        /// <summary>
        /// Local positions for the base attribute rows, 31 units apart starting from the top; the
        /// n-th attribute in the list uses entry n.
        /// </summary>
        private Vector3[] baseAttriPos = new Vector3[3]
        {
            new Vector3(-69, 69, 0),
            new Vector3(-69, 38, 0),
            new Vector3(-69, 7, 0)
        };

        /// <summary>
        /// Positions for the colour attribute rows, placed below the base rows and 32 units apart.
        /// </summary>
        private Vector3[] colorAttriPos = new Vector3[4]
        {
            new Vector3(-69, -31, 0),
            new Vector3(-69, -63, 0),
            new Vector3(-69, -95, 0),
            new Vector3(-69, -127, 0)
        };

        /// <summary>
        /// The offer on display, including its melt-point cost; it is replaced whenever
        /// SetEquipToMake runs or a forge succeeds.
        /// </summary>
        private MakeEquipInfo ThisEquipToMakeInfo;
        private EquipInfo ThisEquipToMake;
        /// <summary>
        /// Slot number given by the parent. It is passed back to CreateEquipToMake so that a new
        /// offer replaces this same slot.
        /// </summary>
        private int posId;

        void Awake()
        {
            // Must run before the listener below, because this call is what finds eIcon.
            LoadContent();

            // The lambda reads ThisEquipToMake at click time, so the detail popup shows the offer
            // currently displayed, even after rerolls or forges.
            UIEventListener.Get(eIcon.gameObject).onClick = (go) =>
            {
                Singleton<MMUIManager>.Instance.OpenWindow("EquipDetailPopup", MMUIHelper.Hash("FromWindow", "Store", "EquipInfo", ThisEquipToMake));
            };
        }

        void Start()
        {

        }

        void Update()
        {

        }

        public void SetEquipToMake(MakeEquipInfo equipToMake, int id)
        {
            ThisEquipToMakeInfo = equipToMake;

            posId = id;

            // A stored slot with no equipment gets a new offer, and that offer's own cost replaces
            // the one passed in.
            if (ThisEquipToMakeInfo.EquipToMake == null)
            {
                ThisEquipToMakeInfo = Singleton<EquipManager>.Instance.CreateEquipToMake(posId);
            }

            ThisEquipToMake = ThisEquipToMakeInfo.EquipToMake;

            // Assigning onClick instead of adding to it keeps a single handler, even though this
            // runs on every refresh.
            UIEventListener.Get(btn_startMake).onClick = MakeThisEquip;

            RefreshUI();
        }

        private void RefreshUI()
        {
            eIcon.spriteName = EquipUIUtil.GetEquipSpriteName(ThisEquipToMake);
            // The button's normal sprite is set as well, so NGUI's hover and press states do not
            // switch the icon back to an older sprite.
            eIcon.GetComponent<UIButton>().normalSprite = EquipUIUtil.GetEquipSpriteName(ThisEquipToMake);
            eFrame.spriteName = EquipUIUtil.GetEquipFrameSpriteName(ThisEquipToMake);
            eName.text = ThisEquipToMake.LocalName;
            eLevel.text = "Lv" + ThisEquipToMake.DisplayLevel.ToString();
            // Format "0" rounds the point to a whole number, e.g. 123.6 is shown as 124.
            ePoint.text = ThisEquipToMake.Point.ToString("0");
            meltCostValue.text = ThisEquipToMakeInfo.MeltValueCost.ToString();

            CreateAttriUI();

            if (ThisEquipToMake.IsNew)
            {
                isNew.SetActive(true);
            }
            else
            {
                isNew.SetActive(false);
            }

            // The badge shows only while the ActivityModel.铁匠铺打折 activity is on. Its label gets
            // one minus the activity's Para1, so a Para1 of 0.8 passes 0.2 to the format string.
            discount_spr.SetActive(Singleton<EDActivityManager>.Instance.CheckActivityModel(ActivityModel.铁匠铺打折));
            if (Singleton<EDActivityManager>.Instance.CheckActivityModel(ActivityModel.铁匠铺打折))
            {
                discount_spr.FindDeepChild<UILabel>("Label").text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_76", (1 - Singleton<EDActivityManager>.Instance.GetActivity(ActivityModel.铁匠铺打折).Para1.ToFloat()));
            }

            jewelPanel.SetJewels(ThisEquipToMake.JewelNum);
        }

        private void LoadContent()
        {
            eIcon = gameObject.FindDeepChild<UISprite>("eIcon");
            eFrame = eIcon.gameObject.FindDeepChild<UISprite>("frame");
            eName = gameObject.FindDeepChild<UILabel>("eName");
            eLevel = gameObject.FindDeepChild<UILabel>("eLevel");
            ePoint = gameObject.FindDeepChild<UILabel>("label_ePoint");
            meltCostValue = gameObject.FindDeepChild<UILabel>("label_meltValue");
            btn_startMake = gameObject.FindDeepChild("btn_startMake").gameObject;
            isNew = gameObject.FindDeepChild<Transform>("isNew").gameObject;
            baseAttriParent = gameObject.FindDeepChild("baseAttri");
            colorAttriParent = gameObject.FindDeepChild("colorAttri");
            discount_spr = gameObject.FindDeepChild("discount_spr").gameObject;
            jewelPanel = gameObject.FindDeepChild<JewelPanelHelper>("jewelPanel");
        }

        private void CreateAttriUI()
        {
            Dictionary<SLAttri, float> nonEmptyAttriList = ThisEquipToMake.BaseAttribute.GetNonEmptyAttriList();

            int index = 0;

            // Old rows are destroyed first so that redraws after a forge or reroll do not stack
            // new rows on top of them.
            MMUIHelper.DestroyAllChildren(baseAttriParent);
            MMUIHelper.DestroyAllChildren(colorAttriParent);

            foreach (KeyValuePair<SLAttri, float> element in nonEmptyAttriList)
            {
                SLAttri slAttriType = element.Key;
                float slAttriValue = element.Value;

                GameObject go = Instantiate(baseAttriPrefab) as GameObject;

                go.transform.SetParent(baseAttriParent);
                go.transform.localScale = Vector3.one;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localPosition = baseAttriPos[index];
                go.GetComponent<BaseAttriUI>().SetAttri(slAttriType, slAttriValue);
                go.GetComponent<BaseAttriUI>().SetDepth(25);

                index++;
            }

            Dictionary<FLAttri, float> nonEmptyFLAttriList = ThisEquipToMake.ColorAttribute.GetNonEmptyAttriList();
            // The slot index restarts here so the first colour attribute takes the top colour
            // position.
            index = 0;

            foreach (KeyValuePair<FLAttri, float> element in nonEmptyFLAttriList)
            {
                FLAttri flAttriType = element.Key;
                float flAttriValue = element.Value;

                GameObject go = Instantiate(colorAttriPrefab) as GameObject;

                go.transform.SetParent(colorAttriParent);
                go.transform.localScale = Vector3.one;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localPosition = colorAttriPos[index];
                go.GetComponent<ColorAttriUI>().SetAttri(flAttriType, flAttriValue);
                go.GetComponent<ColorAttriUI>().SetDepth(25);
                index++;
            }
        }

        private void MakeThisEquip(GameObject button)
        {
            // Forging needs at least the full cost, e.g. 500 points for a 500-point offer. With
            // less, nothing is spent and only a message is shown.
            if (User.Me.CurHero.MeltValue >= ThisEquipToMakeInfo.MeltValueCost)
            {
                // Spending before logging lets the log record the balance left, e.g. 1200 minus
                // 500 logs 700.
                User.Me.CurHero.MeltValue -= ThisEquipToMakeInfo.MeltValueCost;
                IxviVexDataLog.LogConsumeMoney(IxviVexDataLog.MoneyType.Melten, ThisEquipToMakeInfo.MeltValueCost, User.Me.CurHero.MeltValue, IxviVexDataLog.ConsumeChangeType.MakeEquip, "0");
                User.Me.CurHero.ForceAddEquipToBag(ThisEquipToMake, RewardSourceType.Make, true);
                MessageHelper.ShowShortMessage(new string[1] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_499") });
                // The forged offer is used up, so the slot gets a new one and SetEquipToMake
                // redraws it.
                MakeEquipInfo thisInfo = Singleton<EquipManager>.Instance.CreateEquipToMake(posId);
                SetEquipToMake(thisInfo, posId);
                Singleton<MessageManager>.Instance.CastEvent("Data", "BuildAEquip");
            }
            else
            {
                MessageHelper.ShowShortMessage(new string[1] { LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_42") });
            }
        }
    }
}
