/*
 * Shows one guild boss in the boss list: its portrait, name and remaining HP, whether it is
 * defeated or masked while the previous boss still has HP, and a button to challenge it. InitBar
 * stores the boss's data in thisBossData and matches it to a GuildBossInfo by LevelID == BossID.
 * OnChallengeBtnClick uses the same match to set GuildDataManager's selected boss, then asks for
 * confirmation before the fight starts. InitBar must have run before the challenge button is
 * pressed.
 */
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;
using IxdeZo.Stage;
using IxdeZo.Utils;
using CodeStage.AntiCheat.ObscuredTypes;

namespace IxdeZo.UI
{
    public class GuildBossBarUI : MonoBehaviour
    {	

	    // Use this for initialization
	    void Awake () {
		    LoadContent();
            UIEventListener.Get(challengeBtn).onClick = OnChallengeBtnClick;
	    }

	    private GameObject mask;

        private UISprite icon;

        private GameObject redCross;

        private GameObject challengeBtn;

        private GameObject defeatedFlag;

        private UISprite HPbar;

        private UILabel nameLabel;

        private UILabel HPLabel;

	    void LoadContent()
	    {
		    mask = MMUIHelper.FindDeepChild(gameObject, "mask").gameObject;
            icon = MMUIHelper.FindDeepChild(gameObject, "icon").gameObject.GetComponent<UISprite>();
            redCross = MMUIHelper.FindDeepChild(gameObject, "redCross").gameObject;

            challengeBtn = MMUIHelper.FindDeepChild(gameObject, "btn_challenge").gameObject;
            defeatedFlag = MMUIHelper.FindDeepChild(gameObject, "defeatedFlag").gameObject;
            HPbar = MMUIHelper.FindDeepChild(gameObject, "fillbar").gameObject.GetComponent<UISprite>();
            nameLabel = MMUIHelper.FindDeepChild(gameObject, "name").gameObject.GetComponent<UILabel>();
            HPLabel = MMUIHelper.FindDeepChild(gameObject, "hplabel").gameObject.GetComponent<UILabel>();
	    }        

        void OnChallengeBtnClick(GameObject btn)
        {
            // Checks run in order: no challenges left shows a message, a false
            // GetChallengeAvailable returns without a message here, and after GetGuildBossData an
            // unavailable boss fight shows another message.
            if (Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.BossInfo.ChallengeChanceRemain == 0)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_583"));
                return;
            }

            if (!IxdeZo.Utils.Singleton<StageShell>.Instance.GetChallengeAvailable()) return;

            Singleton<GuildDataManager>.Instance.GetGuildBossData();
            if (Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.BossInfo.IsGuildBossFightAvailable == false)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_584"));
                return;
            }
            // The last entry whose LevelID matches BossID becomes the selected boss; with no match
            // the earlier selection stays.
            foreach (var item in Singleton<GuildDataManager>.Instance.AllGuildBossInfoList)
            {
                if (item.LevelID == thisBossData.BossID)
                {
                    Singleton<GuildDataManager>.Instance.CurSelectGuildBoss = item;
                }
            }
            // The fight starts only if the player confirms in NormalMessagePopup, and it reads
            // CurSelectGuildBoss at that moment, not at click time.
            System.Action action_yes = () =>
            {
                Singleton<GuildDataManager>.Instance.StartGuildBossFight(Singleton<GuildDataManager>.Instance.CurSelectGuildBoss.LevelID);
            };
                string content = LocalizationHelper.FormatString("LOCAL_TEXT_CS_585");
                Singleton<MMUIManager>.Instance.OpenWindow("NormalMessagePopup", MMUIHelper.Hash(new object[] { "content", content, "action_yes", action_yes }));
            
            
        }

        public void InitBar(GuildBossSimpleData bossd)
        {
            thisBossData = bossd;

            // Local boss info is prepared only while the list is still empty, before it is
            // searched.
            if (Singleton<GuildDataManager>.Instance.AllGuildBossInfoList.Count == 0)
            {
                Singleton<GuildDataManager>.Instance.PrepareLocalData();
            }

            GuildBossInfo bossinfo = null;
            foreach (var item in Singleton<GuildDataManager>.Instance.AllGuildBossInfoList)
            {
                if (item.LevelID == thisBossData.BossID)
                {
                    bossinfo = item;
                }
            }

            // The mask is hidden first; if no boss info matches, the method stops here and leaves
            // the other widgets as they were.
            mask.SetActive(false);
            if (bossinfo == null)
            {
                return;
            }
            // The first boss is never masked; boss n is masked while the entry at index n - 2 of
            // GuildBossDataList still has HP, e.g. boss 3 checks index 1.
            if (bossd.BossID>1)
            {
                if ((float)Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.BossInfo.GuildBossDataList[bossd.BossID - 2].HPRemain != 0)
                {
                    mask.SetActive(true);
                }
            }      

            // Button, flag and cross are reset first so a reused bar shows the right state; a boss
            // at zero HP gets the flag and cross instead of the button.
            challengeBtn.SetActive(true);
            defeatedFlag.SetActive(false);
            redCross.SetActive(false);
            if ((float)bossd.HPRemain == 0)
            {
                challengeBtn.SetActive(false);
                defeatedFlag.SetActive(true);
                redCross.SetActive(true);
            }

            // IDs outside 1 to 12 leave the icon sprite unchanged.
            switch (bossd.BossID)
            {
                case 1:
                    icon.spriteName = "BOSSH_1_1";
                    break;
                case 2:
                    icon.spriteName = "BOSSH_1_2";
                    break;
                case 3:
                    icon.spriteName = "BOSSH_1_3";
                    break;
                case 4:
                    icon.spriteName = "BOSSH_3_1";
                    break;
                case 5:
                    icon.spriteName = "BOSSH_3_2";
                    break;
                case 6:
                    icon.spriteName = "BOSSH_3_3";
                    break;
                case 7:
                    icon.spriteName = "BOSSH_4_1";
                    break;
                case 8:
                    icon.spriteName = "BOSSH_4_2";
                    break;
                case 9:
                    icon.spriteName = "BOSSH_4_3";
                    break;
                case 10:
                    icon.spriteName = "BOSSH_2_1";
                    break;
                case 11:
                    icon.spriteName = "BOSSH_2_2";
                    break;
                case 12:
                    icon.spriteName = "BOSSH_2_3";
                    break;
                default:
                    break;
            }

            // The name comes from the MonsterInfo whose ID equals the boss info's BOSSID.
            MonsterInfo monsterinfo = Singleton<MonsterManager>.Instance.MonsterList.Find(m => m.ID == bossinfo.BOSSID).GetCopy();
            nameLabel.text = monsterinfo.Name;
            // Remaining HP is scaled to hundredths of a percent and truncated, then divided by
            // 100: 3456 of 10000 HP gives 3456 and is shown as 34.56.
            int percent = (int)((float)bossd.HPRemain / (float)bossd.totalHP * 10000);
            HPLabel.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_138", (percent / 100f).ToString());

            // The bar takes the untruncated ratio of remaining to total HP.
            HPbar.fillAmount = (float)bossd.HPRemain / (float)bossd.totalHP;
        }

        public GuildBossSimpleData thisBossData;
    }
}
