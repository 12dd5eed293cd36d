/*
 * Shows the player's guild progress and offers three donation tiers. OnInitialize wires the
 * buttons, subscribes to "Data" messages and wraps the settings named "Donate1" to "Donate3" in
 * GuildCommonSettingObscured objects, which both the click handlers and RefreshDonateUI read. Each
 * donate handler checks the player's currency, records the chosen tier in
 * GuildDataManager.donatingInfo and calls GuildDonate with the tier number and its gold and
 * experience rewards; the display is redrawn when "RefreshGuildDonateData" or "RefreshGuildData"
 * arrives. RefreshDonateUI fills in level, experience bar, costs, rewards, guild gold and
 * remaining chances, and rebuilds the donation log.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FensaVel.UI;
using UnityEngine;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class GuildDonateWindowUI : MMUIBaseWindow
    {
        /// <summary>
        /// Log row prefab cloned once per log entry; each clone needs a child named "Label" for the
        /// text.
        /// </summary>
        public GameObject DonateLogItem;
        /// <summary>
        /// Holds the clones made by RefreshDonateScoll; it is cleared at the same time as all
        /// children of itemParent are destroyed.
        /// </summary>
        private List<GameObject> DonateLogList = new List<GameObject>();

        //UI对象定义
        private UISprite guildIcon;
        private UISprite expLine;
        private UILabel guildLevel;
        private UILabel exp;
        private UILabel chanceLabel;
        private GameObject btn_help;
        private GameObject info1;
        private GameObject info2;
        private GameObject info3;
        private GameObject btn_donate1;
        private GameObject btn_donate2;
        private GameObject btn_donate3;
        private GameObject btn_back;
        private UILabel curGold;

        /// <summary>
        /// Filled in OnInitialize from the settings list; a tier whose setting is absent keeps
        /// null.
        /// </summary>
        private GuildCommonSettingObscured donate1Info;
        private GuildCommonSettingObscured donate2Info;
        private GuildCommonSettingObscured donate3Info;

        private GameObject itemParent;

        public override void OnInitialize()
        {
            base.OnInitialize();

            // 事件监听器添加
            Register("Data");
            UIEventListener.Get(this.btn_help).onClick = this.OnHelpButtonClick;
            UIEventListener.Get(this.btn_back).onClick = this.OnBackButtonClick;
            UIEventListener.Get(this.btn_donate1).onClick = this.OnDonate1Click;
            UIEventListener.Get(this.btn_donate2).onClick = this.OnDonate2Click;
            UIEventListener.Get(this.btn_donate3).onClick = this.OnDonate3Click;

            // If several settings share one of these names, the last one in the list is kept.
            foreach (GuildCommonSetting temp in MonoSingleton<LocalData>.Instance.GuildCommonSettingList)
            {                
                if (temp.ValueDescribe == "Donate1")
                {
                    donate1Info = new GuildCommonSettingObscured(temp);
                }
                else if (temp.ValueDescribe == "Donate2")
                {
                    donate2Info = new GuildCommonSettingObscured(temp);
                }
                else if (temp.ValueDescribe == "Donate3")
                {
                    donate3Info = new GuildCommonSettingObscured(temp);
                }
            }
        }

        /// <summary>
        /// 窗口打开事件绑定
        /// </summary>
        /// <param name="hash"> UI参数</param>
        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            RefreshDonateUI();
        }


        /// <summary>
        /// 获取组件
        /// </summary>
        public override void LoadContent()
        {
            guildIcon =
                MMUIHelper.FindDeepChild(this.gameObject, "guildIcon").gameObject.GetComponent<UISprite>();
            expLine = MMUIHelper.FindDeepChild(this.gameObject, "fillbar").gameObject.GetComponent<UISprite>();
            guildLevel =
                MMUIHelper.FindDeepChild(this.gameObject, "guildLevel").gameObject.GetComponent<UILabel>();
            exp = MMUIHelper.FindDeepChild(this.gameObject, "explabel").gameObject.GetComponent<UILabel>();
            chanceLabel =
                MMUIHelper.FindDeepChild(this.gameObject, "chanceLabel").gameObject.GetComponent<UILabel>();

            btn_help = MMUIHelper.FindDeepChild(this.gameObject, "btn_help").gameObject;
            info1 = MMUIHelper.FindDeepChild(this.gameObject, "info1").gameObject;
            info2 = MMUIHelper.FindDeepChild(this.gameObject, "info2").gameObject;
            info3 = MMUIHelper.FindDeepChild(this.gameObject, "info3").gameObject;
            btn_donate1 = MMUIHelper.FindDeepChild(this.gameObject, "btn_donate1").gameObject;
            btn_donate2 = MMUIHelper.FindDeepChild(this.gameObject, "btn_donate2").gameObject;
            btn_donate3 = MMUIHelper.FindDeepChild(this.gameObject, "btn_donate3").gameObject;

            itemParent = MMUIHelper.FindDeepChild(this.gameObject, "itemParent").gameObject;

            btn_back = MMUIHelper.FindDeepChild(this.gameObject, "btn_back").gameObject;
            curGold = MMUIHelper.FindDeepChild(this.gameObject, "btn_curGuildGold").FindChild("goldLabel").gameObject.GetComponent<UILabel>();
        }

        /// <summary>
        /// 事件注册
        /// </summary>
        /// <param name="type">类型</param>
        public void Register(string type)
        {
            Singleton<MessageManager>.Instance.AddListener(EventHandler, type);
        }

        public void Obsolete()
        {
        }

        /// <summary>
        /// 事件派发
        /// </summary>
        /// <param name="key"></param>
        /// <param name="hash"></param>
        public void EventHandler(string key, Hashtable hash)
        {
            if (this.gameObject.activeSelf)
            {
                // Both refresh keys lead to a full redraw, while "GuildGold" only replaces the
                // gold label with the message's "newValue"; none of them is handled while the
                // window is inactive.
                if (key == "RefreshGuildDonateData")
                {
                    RefreshDonateUI();
                }
                else if (key == "RefreshGuildData")
                {
                    RefreshDonateUI();
                }
                if (key == "GuildGold")
                {
                    curGold.text = hash["newValue"].ToString();
                }
            }
        }

        private void OnHelpButtonClick(GameObject button)
        {
            MessageHelper.ShowNormalText(LocalizationHelper.FormatString("LOCAL_TEXT_CS_597"),
                LocalizationHelper.FormatString("LOCAL_TEXT_CS_598"));
        }

        /// <summary>
        /// Tier 1 is paid in gold and compared as a float, whereas tiers 2 and 3 are paid in
        /// diamonds; the reward values are truncated to int before they are passed to GuildDonate.
        /// </summary>
        private void OnDonate1Click(GameObject button)
        {
            float needGold = (float)donate1Info.CostValue;
            float addGoldHad = (float)donate1Info.GetValue1;
            float addExpGot = (float)donate1Info.GetValue2;

            if ((float)User.Me.CurHero.Gold < needGold)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_599"));
                return;
            }
            // The tier being donated is stored on the manager before GuildDonate is called.
            Singleton<GuildDataManager>.Instance.donatingInfo = donate1Info;
            Singleton<GuildDataManager>.Instance.GuildDonate(1, (int)addGoldHad, (int)addExpGot);
        }


        private void OnDonate2Click(GameObject button)
        {
            float needDiamond = (float)donate2Info.CostValue;
            float addGoldHad = (float)donate2Info.GetValue1;
            float addExpGot = (float)donate2Info.GetValue2;

            // Diamonds are truncated to int and compared with the float cost; with a cost of 50,
            // 49 diamonds are refused and nothing is sent.
            if ((int)User.Me.CurHero.Diamond < needDiamond)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_600"));
                return;
            }
            Singleton<GuildDataManager>.Instance.donatingInfo = donate2Info;
            Singleton<GuildDataManager>.Instance.GuildDonate(2, (int)addGoldHad, (int)addExpGot);
        }


        private void OnDonate3Click(GameObject button)
        {
            float needDiamond = (float)donate3Info.CostValue;
            float addGoldHad = (float)donate3Info.GetValue1;
            float addExpGot = (float)donate3Info.GetValue2;

            if ((int)User.Me.CurHero.Diamond < needDiamond)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_600"));
                return;
            }
            Singleton<GuildDataManager>.Instance.donatingInfo = donate3Info;
            Singleton<GuildDataManager>.Instance.GuildDonate(3, (int)addGoldHad, (int)addExpGot);
        }


        void OnBackButtonClick(GameObject button)
        {
            Singleton<MMUIManager>.Instance.CloseWindow("GuildDonateWindow");
            Singleton<MMUIManager>.Instance.OpenWindow("GuildMainWindow");
        }

        /// <summary>
        /// Does nothing when the player is not in a guild, so the labels keep whatever they showed
        /// before.
        /// </summary>
        public void RefreshDonateUI()
        {
            if (!Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.IsInGuild)
            {
                return;
            }

            GuildStatusInfo myCurrentGuildInfo = Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus;

            // The icon sprite is built from the badge number; for example id 4 gives "5.8_tb_4",
            // the same names the create window maps back to badge numbers.
            guildIcon.spriteName = "5.8_tb_" + myCurrentGuildInfo.BasicGuildData.GuildIconID.ToString();
            guildLevel.text = "Lv" + myCurrentGuildInfo.BasicGuildData.GuildLevel.ToString();
            exp.text = myCurrentGuildInfo.CurrentGuildEXP.ToString() + "/" + myCurrentGuildInfo.EXPNeeded.ToString();
            // The fill is the ratio of current to needed experience; for example 300 of 1200 gives
            // 0.25.
            expLine.fillAmount = (float)(myCurrentGuildInfo.CurrentGuildEXP) / (float)(myCurrentGuildInfo.EXPNeeded);
            //添加对捐献相关数值的动态读取
            #region 动态读取donate窗口的label值

            btn_donate1.transform.FindChild("goldLabel").gameObject.GetComponent<UILabel>().text = donate1Info.CostValue.ToString();
            btn_donate2.transform.FindChild("goldLabel").gameObject.GetComponent<UILabel>().text = donate2Info.CostValue.ToString();
            btn_donate3.transform.FindChild("goldLabel").gameObject.GetComponent<UILabel>().text = donate3Info.CostValue.ToString();

            info1.transform.FindChild("goldLabel").gameObject.GetComponent<UILabel>().text = donate1Info.GetValue1.ToString();
            info1.transform.FindChild("expLabel").gameObject.GetComponent<UILabel>().text = donate1Info.GetValue2.ToString();
            info2.transform.FindChild("goldLabel").gameObject.GetComponent<UILabel>().text = donate2Info.GetValue1.ToString();
            info2.transform.FindChild("expLabel").gameObject.GetComponent<UILabel>().text = donate2Info.GetValue2.ToString();
            info3.transform.FindChild("goldLabel").gameObject.GetComponent<UILabel>().text = donate3Info.GetValue1.ToString();
            info3.transform.FindChild("expLabel").gameObject.GetComponent<UILabel>().text = donate3Info.GetValue2.ToString();

            #endregion
            // At maximum level the experience text reads "MAX", the bar is full, and the three
            // gold reward labels are replaced by 1.5 times the configured value, truncated; a
            // value of 15 shows 22. Costs and experience rewards stay unchanged.
            if (myCurrentGuildInfo.IsMaxLevel)
            {
                exp.text = "MAX";
                expLine.fillAmount = 1;
                info1.transform.FindChild("goldLabel").gameObject.GetComponent<UILabel>().text = ((int)(1.5 * (float)donate1Info.GetValue1)).ToString();
                info2.transform.FindChild("goldLabel").gameObject.GetComponent<UILabel>().text = ((int)(1.5 * (float)donate2Info.GetValue1)).ToString();
                info3.transform.FindChild("goldLabel").gameObject.GetComponent<UILabel>().text = ((int)(1.5 * (float)donate3Info.GetValue1)).ToString();
            }

            //更新公会币数值
            curGold.text = Singleton<GuildDataManager>.Instance.MyGuildGoldNumber.ToString();
            //添加动态列表
            RefreshDonateScoll();
            // The remaining donation count is inserted into the localized text after the log has
            // been rebuilt.
            chanceLabel.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_154", Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.DonateInfo.RemainChance.ToString());
        }

        //捐献日志的动态列表
        public void RefreshDonateScoll()
        {
            // Rows are rebuilt from scratch, stacked 28 units apart from y = 70.6: rows 0, 1 and 2
            // sit at y 70.6, 42.6 and 14.6, all at x -64.
            MMUIHelper.DestroyAllChildren(itemParent.transform);
            DonateLogList.Clear();
            for (int i = 0; i < Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.DonateInfo.DonateLogDataList.Count; i++)
            {
                GameObject Clone_DonateLogItem = Instantiate(DonateLogItem);
                Clone_DonateLogItem.transform.parent = itemParent.transform;
                Clone_DonateLogItem.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                Clone_DonateLogItem.transform.localPosition = new Vector3(-64, 70.6f - 28.0f * i, 0);
                int donateType = Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.DonateInfo.DonateLogDataList[i].DonateLevel;
                string donateName = Singleton<GuildDataManager>.Instance.MyCurrentGuildStatus.DonateInfo.DonateLogDataList[i].Name;
                // DonateLevel 1 to 3 picks the localized line that includes the donor's name; any
                // other level leaves the prefab's own label text, but the row is still added.
                switch (donateType)
                {
                    case 1:
                        Clone_DonateLogItem.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text =
                                LocalizationHelper.FormatString("LOCAL_TEXT_CS_155", donateName);
                        break;
                    case 2:
                        Clone_DonateLogItem.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text =
                            LocalizationHelper.FormatString("LOCAL_TEXT_CS_156", donateName);
                        break;
                    case 3:
                        Clone_DonateLogItem.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text =
                            LocalizationHelper.FormatString("LOCAL_TEXT_CS_157", donateName);
                        break;
                }
                DonateLogList.Add(Clone_DonateLogItem);
            }
        }
    }
}
