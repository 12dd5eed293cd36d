/*
 * One tier row in the dungeon detail list: stars, drop items, a background texture, and a
 * challenge button whose text and action depend on the hero's progress. SetDungeonInfo builds the
 * stars and drops and sets the lock and rush state. SetDetailState expands or collapses the row
 * and is driven by the DungeonDetailWindowUI.CurLevelId setter. Clicking the row changes that
 * static value rather than expanding the row directly, so the window keeps one row open at a time.
 * Challenge either rushes an already cleared tier or starts a boss fight.
 */
using FensaVel.UI;
using UnityEngine;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class DungeonLevelItemUI : MonoBehaviour
    {
        public DungeonInfo thisDungeonInfo { get; private set; }

        UITexture dlbg;
        GameObject detail;

        GameObject btn_select;

        GameObject btn_challenge;
        UILabel label_go;
        GameObject lockInfo;

        Transform rewardList;

        Transform starList;

        [SerializeField]
        Transform starPrefab;

        [SerializeField]
        Transform dropItemPrefab;

        [SerializeField]
        Texture[] dungeonBgArray;

        /// <summary>
        /// Stars sit at x = −280 + 34 × i, and drop icons at x = −160 + 120 × their index.
        /// </summary>
        Vector3 starInitPos = new Vector3(-280, -29, 0);
        float starXSpace = 34;
        Vector3 dropInitPos = new Vector3(-160, -151, 0);
        float dropXSpace = 120;

        /// <summary>
        /// isRush and isLocked are set by RefreshUI, and isShowDetail by SetDetailState; the click
        /// handlers read them.
        /// </summary>
        bool isRush = false;
        bool isShowDetail = false;
        bool isLocked = false;


        void Awake()
        {
            LoadContent();
            UIEventListener.Get(btn_select).onClick = ShowOrHide;
            UIEventListener.Get(btn_challenge).onClick = Challenge;
            UIEventListener.Get(dlbg.gameObject).onClick = ShowOrHide;
        }

        void LoadContent()
        {
            detail = MMUIHelper.FindDeepChild(gameObject, "detail").gameObject;
            btn_select = MMUIHelper.FindDeepChild(gameObject, "btn_select").gameObject;
            btn_challenge = MMUIHelper.FindDeepChild(detail, "btn_challenge").gameObject;
            lockInfo = MMUIHelper.FindDeepChild(gameObject, "lockInfo").gameObject;

            rewardList = MMUIHelper.FindDeepChild(detail, "rewardInfo");
            starList = MMUIHelper.FindDeepChild(gameObject, "starList");

            label_go = MMUIHelper.FindDeepChild<UILabel>(btn_challenge, "label");
            dlbg = MMUIHelper.FindDeepChild<UITexture>(gameObject, "dlBg");
        }

        /// <summary>
        /// The star and drop builders add new children on every call; the window calls this once on
        /// each freshly instantiated row.
        /// </summary>
        public void SetDungeonInfo(DungeonInfo dgInfo)
        {
            thisDungeonInfo = dgInfo;
            isShowDetail = false;

            CreateStars();
            CreateDropInfo();

            RefreshUI();
        }


        void RefreshUI()
        {
            // The background index is LevelId − 1, so tier 1 uses the first texture and the array
            // needs at least as many textures as the dungeon has tiers.
            dlbg.mainTexture = dungeonBgArray[thisDungeonInfo.LevelId - 1];
            int finishForId = User.Me.CurHero.DungeonPassList[thisDungeonInfo.DungeonId];
            lockInfo.SetActive(false);
            isLocked = false;
            isRush = false;
            // Compares the hero's pass value with this tier. Greater means cleared and rushable,
            // equal means currently playable, and less means locked. For example, with a value of
            // 3, tiers 1 and 2 rush, tier 3 challenges, and tiers 4 and 5 are locked.
            if (finishForId > thisDungeonInfo.LevelId)
            {
                label_go.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_70");
                isRush = true;
            }
            else if (finishForId == thisDungeonInfo.LevelId)
            {
                label_go.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_69");
            }
            else
            {
                label_go.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_69");
                lockInfo.SetActive(true);
                isLocked = true;
            }
        }

        private void CreateStars()
        {
            // The star count equals LevelId, so tier 3 shows three stars.
            for (int i = 0; i < thisDungeonInfo.LevelId; ++i)
            {
                Transform star = GameObject.Instantiate(starPrefab);
                star.SetParent(starList);
                star.localPosition = starInitPos + new Vector3(starXSpace * i, 0, 0);
                star.localRotation = Quaternion.identity;
                star.localScale = Vector3.one;
            }
        }

        void CreateDropInfo()
        {
            int count = 0;
            // Shows one icon per key of ItemDropChanceDic, in the dictionary's enumeration order;
            // the chance values are not displayed.
            foreach (ItemInfo item in thisDungeonInfo.ItemDropChanceDic.Keys)
            {
                Transform dropItem = GameObject.Instantiate(dropItemPrefab);
                dropItem.SetParent(rewardList);
                dropItem.localPosition = dropInitPos + new Vector3(dropXSpace * count, 0, 0);
                dropItem.localRotation = Quaternion.identity;
                dropItem.localScale = Vector3.one;
                dropItem.GetComponent<UISprite>().spriteName = ItemUIUtil.GetItemSpriteName(item);
                dropItem.FindChild("frame").GetComponent<UISprite>().spriteName = ItemUIUtil.GetItemFrameSpriteName(item);
                dropItem.FindChild("name").GetComponent<UILabel>().text = item.LocalName;
                ++count;
            }
        }

        /// <summary>
        /// Switches the row's sprite height between 224 and 118, which the fixed offsets in
        /// DungeonDetailWindowUI are spaced to fit.
        /// </summary>
        public void SetDetailState(bool isShow)
        {
            if (isShow)
            {
                this.GetComponent<UISprite>().height = 224;
                detail.SetActive(true);
                isShowDetail = true;
                btn_select.transform.FindChild("label").GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_72");
            }
            else
            {
                this.GetComponent<UISprite>().height = 118;
                detail.SetActive(false);
                isShowDetail = false;
                btn_select.transform.FindChild("label").GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_71");
            }
        }

        /// <summary>
        /// A locked row only shows a message. An open row closes every row by setting int.MaxValue,
        /// and a closed row becomes the only open one.
        /// </summary>
        void ShowOrHide(GameObject button)
        {
            if (isLocked)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_74"));
                return;
            }


            if (isShowDetail)
            {
                DungeonDetailWindowUI.CurLevelId = int.MaxValue;
            }
            else
            {
                DungeonDetailWindowUI.CurLevelId = thisDungeonInfo.LevelId;
            }
        }

        /// <summary>
        /// A rush needs a remaining daily attempt; otherwise it starts a purchase instead. Any
        /// other tier records CurSelect, opens FightWindow and starts the boss fight.
        /// </summary>
        void Challenge(GameObject button)
        {
            if (isRush)
            {
                if (DailyDataManager.Instance.LeftDungeonStageRushTime > 0)
                {
                    DungeonManager.Instance.CurSelect = thisDungeonInfo;
                    DungeonManager.Instance.OnDungeonRush();
                }
                else
                {
                    DailyDataManager.Instance.PurchaseTimes(PurchaseTimesType.Dungeon);
                }
            }
            else
            {
                DungeonManager.Instance.CurSelect = thisDungeonInfo;
                MMUIManager.Instance.OpenWindow("FightWindow");
                IxdeZo.Utils.Singleton<IxdeZo.Stage.StageShell>.Instance.StartDungeonBossFight();
            }
        }
    }
}
