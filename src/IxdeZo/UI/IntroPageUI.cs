/*
 * Fills an intro panel about the current hero's upgrade: its nickname and reward text, a heading
 * for an upgrade or another target, a list of reward lines, and an optional reward skill. Awake
 * looks up the four child widgets by name, so RefreshUI, the only public entry, must run after
 * Awake. RefreshUI reads UpgradeManager.Instance and User.Me on every call instead of caching
 * them. It runs RefreshSkill first so the labels are placed before their texts are written.
 */
using UnityEngine;
using IxdeZo.Data;
using FensaVel.UI;

namespace IxdeZo.UI
{
    public class IntroPageUI : MonoBehaviour
    {
        #region UI层级
        UILabel         Label1;
        UILabel         Label2;
        UILabel         label_detail;   //描述
        GameObject      rewardSkill;    //可选技能
        #endregion

        #region 数据


        #endregion

        // Use this for initialization
        void Awake()
        {
            LoadContent();
        }

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        private void LoadContent()
        {
            Label1                  = MMUIHelper.FindDeepChild<UILabel>(gameObject, "Label1");
            Label2                  = MMUIHelper.FindDeepChild<UILabel>(gameObject, "Label2");
            label_detail            = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_detail");
            rewardSkill             = MMUIHelper.FindDeepChild(gameObject, "rewardSkill").gameObject;
        }


        /// <summary>
        /// 添加刷新后，再显示新技能
        /// </summary>
        public void RefreshUI()
        {
            RefreshSkill();
            RefreshLabel1();   
            RefreshUpgradeLabel();
            RefreshRewardLabel();
        }

        /// <summary>
        /// 刷新可选技能
        /// </summary>
        private void RefreshSkill()
        {
            // A missing skill, or one whose Id is zero or below, counts as no skill. Both branches
            // keep Label2 33 units above label_detail (36 over 3, or -111 over -144). When there
            // is a skill, both labels drop by 147 to make room for the skill widget.
            if (UpgradeManager.Instance.CurrentRewardSkill == null ||
                UpgradeManager.Instance.CurrentRewardSkill.Id <= 0)
            {
                label_detail.transform.localPosition = new Vector3(0, 3f, 0);
                Label2.transform.localPosition = new Vector3(0, 36f, 0);

                rewardSkill.SetActive(false);
            }
            else
            {
                label_detail.transform.localPosition = new Vector3(0, -144f, 0);
                Label2.transform.localPosition = new Vector3(0, -111f, 0);

                rewardSkill.SetActive(true);
                rewardSkill.GetComponent<UpgradeRewardSkillReward>().SetSkillInfo(UpgradeManager.Instance.CurrentRewardSkill);
            }
        }

        private void RefreshLabel1()
        {
            string strLabel1 = string.Empty;
            string strTemp = string.Empty;

            switch(User.Me.CurHero.HeroType)
            {
                case HeroType.Knight:
                    strTemp = "KnightDes";
                    break;
                case HeroType.Warrior:
                    strTemp = "WarriorDes";
                    break;
                case HeroType.Archer:
                    strTemp = "ArcherDes";
                    break;
                case HeroType.Mage:
                    strTemp = "MageDes";
                    break;
            }

            // The nickname and the reward text go on two lines, joined by CRLF.
            strLabel1 = UpgradeManager.Instance.CurrentHeroNickName;
            strLabel1 += "\r\n";
            strLabel1 += UpgradeManager.Instance.CurrentHeroRewardLabel;

            Label1.text = strLabel1;
        }

        private void RefreshRewardLabel()
        {
            string strLabel = string.Empty;
            // Each entry is followed by CRLF, so the text ends with a line break. An empty list
            // leaves the label blank.
            foreach (string rewardLabel in UpgradeManager.Instance.RewardLabelList)
            {
                strLabel += rewardLabel;
                strLabel += "\r\n";
            }
            label_detail.text = strLabel;
        }

        private void RefreshUpgradeLabel()
        {
            // Only UpgradeType.Upgrade gets the first heading; every other target type gets the
            // second.
            if (UpgradeManager.Instance.TargetType == UpgradeType.Upgrade)
            {
                Label2.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_87");
            }
            else
            {
                Label2.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_OLD_88");
            }
        }

    }
}
