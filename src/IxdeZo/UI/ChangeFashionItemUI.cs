/*
 * Shows one fashion candidate in the change-fashion list with its icon, text, bonus lines and new
 * mark, and wears or takes it off from its button. SetFashionToChange stores the fashion and
 * compares it with the hero's worn fashion at the same position to choose the button label and
 * handler. It then calls RefreshUI, which rebuilds the bonus labels through SetBonusLabel.
 */
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
    public class ChangeFashionItemUI : MonoBehaviour
    {
        GameObject btn_loadOrUnload;
        UILabel label_fTitle;
        UILabel label_des;
        UILabel label_pos;
        UILabel label_matchType;
        UILabel label_bonus;
        UISprite fIcon;
        Transform bonusList;
        GameObject isNew;

        [SerializeField]
        UILabel bonusLabelPrefab = null;

        /// <summary>
        /// Position of the first bonus label; each following label moves down by _deltaY.
        /// </summary>
        private readonly Vector3 _startPos = new Vector3(-150.5f, -168f, 0);
        private readonly float _deltaY = -25f;
        FashionInfo thisFashionInfo;

        private void Awake()
        {
            this.LoadContent();
        }


        private void LoadContent()
        {
            btn_loadOrUnload = MMUIHelper.FindDeepChild(this.gameObject, "btn_loadOrUnload").gameObject;
            label_fTitle = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_fTitle");
            label_des = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_des");
            label_pos = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_pos");
            label_matchType = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_matchType");
            label_bonus = MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_bonus");
            fIcon = MMUIHelper.FindDeepChild<UISprite>(this.gameObject, "fIcon");
            isNew = MMUIHelper.FindDeepChild(this.gameObject, "isNew").gameObject;
            bonusList = MMUIHelper.FindDeepChild(this.gameObject, "bonusList");
        }

        public void SetFashionToChange(FashionInfo fashion)
        {
            thisFashionInfo = fashion;
            // Reference comparison with the fashion worn in this position. If it is this one, the
            // button takes it off; otherwise the button wears this one instead.
            if (User.Me.CurHero.BodyFashionList[thisFashionInfo.FaPosition] == thisFashionInfo)
            {
                btn_loadOrUnload.transform.FindChild("label").GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_36");
                UIEventListener.Get(btn_loadOrUnload).onClick = UnloadThisFashion;
            }
            else
            {
                btn_loadOrUnload.transform.FindChild("label").GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_37");
                UIEventListener.Get(btn_loadOrUnload).onClick = ChangeThisFashion;
            }
            RefreshUI();
        }

        private void RefreshUI()
        {
            fIcon.spriteName = EquipUIUtil.GetFashionSpriteName(thisFashionInfo);
            label_fTitle.text = thisFashionInfo.LocalName;
            label_des.text = thisFashionInfo.LocalDes;
            label_pos.text = EquipUIUtil.GetFashionPosString(thisFashionInfo);
            label_matchType.text = HeroUIUtil.GetMatchTypeDes(thisFashionInfo.MatchedType);

            this.SetBonusLabel();

            if (thisFashionInfo.IsNew && !thisFashionInfo.IsEquiped)
            {
                isNew.SetActive(true);
            }
            else
            {
                isNew.SetActive(false);
            }
        }

        private void SetBonusLabel()
        {
            // Labels from a previous fashion are destroyed first, so the count restarts at zero
            // for this one.
            MMUIHelper.DestroyAllChildren(bonusList);
            int count = 0;

            // One label is made per bonus entry, with no upper limit. Labels stack down from
            // _startPos, so the third sits at y -168 + 2 × -25 = -218.
            foreach (var pair in thisFashionInfo.BonusDic)
            {
                UILabel newBonusLabel = (UILabel)GameObject.Instantiate(bonusLabelPrefab);
                // Only scale and position are reset after SetParent, which keeps the world
                // transform by default.
                newBonusLabel.transform.SetParent(bonusList);
                newBonusLabel.transform.localScale = Vector3.one;
                newBonusLabel.transform.localPosition = _startPos + new Vector3(0, count * _deltaY, 0);
                // The {0:0%} format multiplies the value by 100 and rounds to a whole percent, so
                // 0.15 shows as the attribute text followed by "+15%".
                newBonusLabel.text = MMUIHelper.BuildString(AttributeUIUtil.GetSLAttriString(pair.Key), "+", string.Format("{0:0%}", pair.Value));

                count += 1;
            }
        }


        /// <summary>
        /// Wearing closes the change and detail popups and then shows a short localized message;
        /// taking off does neither.
        /// </summary>
        private void ChangeThisFashion(GameObject button)
        {
            User.Me.CurHero.WearFashion(thisFashionInfo);
            Singleton<MMUIManager>.Instance.CloseWindow("ChangeFashionPopup");
            Singleton<MMUIManager>.Instance.CloseWindow("FashionDetailPopup");
            MessageHelper.ShowShortMessage(new string[]
            {
                LocalizationHelper.FormatString("LOCAL_TEXT_CS_497")
            });
        }

        private void UnloadThisFashion(GameObject button)
        {
            User.Me.CurHero.GetOffFashion(thisFashionInfo.FaPosition);
        }


        /// <summary>
        /// List data that wraps one FashionInfo for a loop list cell.
        /// </summary>
        public class ChangeFashionItemData : LoopItemData
        {
            public FashionInfo FashionData;

            public ChangeFashionItemData(FashionInfo fashionData)
            {
                this.FashionData = fashionData;
            }
        }

    }
}
