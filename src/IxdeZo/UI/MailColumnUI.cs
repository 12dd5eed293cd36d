/*
 * Draws one row of a list that shows either a mail or a guild boss damage reward, and the mode
 * depends on which InitializeMailColumn overload was last called. Each overload destroys the
 * earlier reward icons and spawns one prefab per reward under ItemBar, in a row from left to
 * right. It then shows either the claim button or the claimed mark. The mode lives in
 * thisRewardData: while it is null, a claim goes to MailBoxManager and a row click opens the mail
 * reader. Once it is set, a claim grants the stored rewards directly and records the claim by ID
 * in GuildDataManager.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    /// <summary>
    /// The object needs children named TitleLabel, DateLabel, AlreadyRec, RecieveButton and ItemBar
    /// somewhere below it, because Awake looks each one up by name.
    /// </summary>
    public class MailColumnUI : MonoBehaviour 
    {
        public GameObject MailItemC;
        public GameObject MailItemE;
        public GameObject MailItemG;
        public GameObject MailItemI;
        public GameObject MailItemP;
        public GameObject MailItemJ;

        /// <summary>
        /// These child widgets are found by name in Awake and written by both overloads.
        /// </summary>
        GameObject TitleLabel;
        GameObject DateLabel;
        GameObject AlreadyRec;
        GameObject RecieveButton;
        GameObject ItemBar;

        /// <summary>
        /// This is the column's own object, so a click anywhere on the row counts as reading the
        /// mail.
        /// </summary>
        GameObject ReadMailButton;

        /// <summary>
        /// This is the mail shown in mail mode. It starts as an empty MailData, so it is not null
        /// before the first InitializeMailColumn call.
        /// </summary>
        MailData thisMailData = new MailData();
        /// <summary>
        /// This is null in mail mode. The boss reward overload sets it, and both click handlers
        /// test it to pick their path.
        /// </summary>
        GuildBossTotalDamageRewardDataObscured thisRewardData;
        /// <summary>
        /// These are the icons spawned by the last initialization; the start of the next
        /// initialization destroys them.
        /// </summary>
        List<GameObject> MailItemObjectList = new List<GameObject>();
        /// <summary>
        /// These rewards are built by the boss reward overload, and the claim button grants all of
        /// them at once.
        /// </summary>
        List<CommonRewardData> guildBossRewardDataList = new List<CommonRewardData>();
        /// <summary>
        /// Adds EventHandler as a MessageManager listener for the given type. Awake passes "Data",
        /// the same type name that OnRecieveButtonClick passes to CastEvent.
        /// </summary>
        public  void Register(string type)
        {
            MessageManager.Instance.AddListener(EventHandler, type);
        }
        public  void Obsolete()
        {
        }
        /// <summary>
        /// Receives events for the registered type and does nothing with them.
        /// </summary>
        public void EventHandler(string key, Hashtable hash)
        {
        }

        // Use this for initialization
        void Awake()
        {
            // The lookups run once here. Both InitializeMailColumn overloads and both click
            // handlers rely on these fields already being set.
            TitleLabel = FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "TitleLabel").gameObject;
            DateLabel = FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "DateLabel").gameObject;
            AlreadyRec = FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "AlreadyRec").gameObject;
            RecieveButton = FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "RecieveButton").gameObject;
            ItemBar = FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "ItemBar").gameObject;
            ReadMailButton = gameObject;
            Register("Data");


            // Assigning onClick replaces any handler already attached to the same object; it does
            // not add another one.
            UIEventListener.Get(RecieveButton).onClick = OnRecieveButtonClick;
            UIEventListener.Get(ReadMailButton).onClick = OnReadMailButtonClick;
        }

        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnRecieveButtonClick(GameObject button)
        {
            // A null value means the row was set up as a mail, and the mail path leaves claiming
            // and bookkeeping to MailBoxManager.
            if(thisRewardData == null)
            {
                MailBoxManager.Instance.TryReceiveAMail(thisMailData);
            }
            else
            {
                //show reward
                RewardHelper.ShowCommonRewardPopup(guildBossRewardDataList, 0, 0);
                // The popup, the grant and RewardFigureOut all use the list built by the boss
                // reward overload, so that overload must have run on this column.
                RewardHelper.GetReward(guildBossRewardDataList, RewardSourceType.Mail);
                RewardHelper.RewardFigureOut(guildBossRewardDataList, IxviVexDataLog.ChangeType.MailReceive);
                // Boss reward IDs are 1-based: ID 3 sets index 2. A record shorter than ID is first
                // filled with unclaimed entries, as the row counts such an ID as not yet claimed.
                while (GuildDataManager.Instance.BossTotalDamagePrizeRecordList.Count < thisRewardData.ID)
                {
                    GuildDataManager.Instance.BossTotalDamagePrizeRecordList.Add(false);
                }
                // The flag is set before SaveGuildBossRewardData, so the saved record includes
                // this claim when the refresh event goes out.
                GuildDataManager.Instance.BossTotalDamagePrizeRecordList[thisRewardData.ID - 1] = true;
                GuildDataManager.Instance.SaveGuildBossRewardData();
                // Other listeners can rebuild the guild loot view from the saved record; this
                // class's own EventHandler ignores the event.
                MessageManager.Instance.CastEvent("Data", "refreshGuildLoot");


            }
        }

        void OnReadMailButtonClick(GameObject button)
        {
            // In boss reward mode a row click does nothing. Only mail rows store the mail on
            // MailBoxManager and open the reader window.
            if (thisRewardData == null)
            {
                MailBoxManager.Instance.BeingReadingMail = thisMailData;

                FensaVel.UI.MMUIManager.Instance.OpenWindow("OpenMailPopup");
            }
        }

        /// <summary>
        /// The mail overload spawns one icon for each entry in RewardInMailList, sets the claim
        /// state from IsReceived, and fills in the title and send time.
        /// </summary>
        public void InitializeMailColumn(MailData thisMail)
        {
            //Clear old items
            for (int i = 0; i < MailItemObjectList.Count; i++)
            {
                // Unity destroys objects after the current frame's update, so the old and new
                // icons share ItemBar for the rest of the frame.
                Destroy(MailItemObjectList[i]);
            }

            thisMailData = thisMail;

            for (int i = 0; i < thisMail.RewardInMailList.Count; i++)
            {
                // Each type group picks a prefab. A type that belongs to no group spawns nothing,
                // but it still uses up its index i and leaves a gap in the row.
                var RewardType = thisMail.RewardInMailList[i].RewardType;
                if (RewardType == CommonRewardType.Gold || RewardType == CommonRewardType.Diamond || RewardType == CommonRewardType.Melten || RewardType == CommonRewardType.Honour || RewardType == CommonRewardType.GuildGold || RewardType == CommonRewardType.CourageEssence)
                {
                    var thisMailItem = (GameObject)Instantiate(MailItemC);
                    // Setting transform.parent keeps the world transform. Local position and scale
                    // are set right after it, which places the icon in ItemBar's space.
                    thisMailItem.transform.parent = ItemBar.transform;
                    // Icons sit 110 units apart, starting at x = -219. Index 0 lands at -219,
                    // index 1 at -109, index 2 at 1 and index 3 at 111.
                    thisMailItem.transform.localPosition = new Vector3(-219+110*i, -9, 0);
                    thisMailItem.transform.localScale = new Vector3(1, 1, 1);


                    var thisMailItemUI = thisMailItem.GetComponent<MailItemUI>();
                    // This relies on MailItemUI.Awake having already found its children; Unity
                    // runs Awake during Instantiate when the prefab is active.
                    thisMailItemUI.InitialMailItem(thisMail.RewardInMailList[i]);

                    MailItemObjectList.Add(thisMailItem);
                }
                else if (RewardType == CommonRewardType.Genius || RewardType == CommonRewardType.GeniusFrag)
                {
                    var thisMailItem = (GameObject)Instantiate(MailItemG);
                    thisMailItem.transform.parent = ItemBar.transform;
                    thisMailItem.transform.localPosition = new Vector3(-219 + 110 * i, -9, 0);
                    thisMailItem.transform.localScale = new Vector3(1, 1, 1);


                    var thisMailItemUI = thisMailItem.GetComponent<MailItemUI>();
                    thisMailItemUI.InitialMailItem(thisMail.RewardInMailList[i]);

                    MailItemObjectList.Add(thisMailItem);
                }
                else if (RewardType == CommonRewardType.Equip || RewardType == CommonRewardType.Fashion || RewardType == CommonRewardType.FashionReward)
                {
                    var thisMailItem = (GameObject)Instantiate(MailItemE);
                    thisMailItem.transform.parent = ItemBar.transform;
                    thisMailItem.transform.localPosition = new Vector3(-219 + 110 * i, -9, 0);
                    thisMailItem.transform.localScale = new Vector3(1, 1, 1);


                    var thisMailItemUI = thisMailItem.GetComponent<MailItemUI>();
                    thisMailItemUI.InitialMailItem(thisMail.RewardInMailList[i]);

                    MailItemObjectList.Add(thisMailItem);
                }
                else if (RewardType == CommonRewardType.Item)
                {
                    var thisMailItem = (GameObject)Instantiate(MailItemI);
                    thisMailItem.transform.parent = ItemBar.transform;
                    thisMailItem.transform.localPosition = new Vector3(-219 + 110 * i, -9, 0);
                    thisMailItem.transform.localScale = new Vector3(1, 1, 1);


                    var thisMailItemUI = thisMailItem.GetComponent<MailItemUI>();
                    thisMailItemUI.InitialMailItem(thisMail.RewardInMailList[i]);

                    MailItemObjectList.Add(thisMailItem);
                }
                else if (RewardType == CommonRewardType.Pet || RewardType == CommonRewardType.PetFrag)
                {
                    var thisMailItem = (GameObject)Instantiate(MailItemP);
                    thisMailItem.transform.parent = ItemBar.transform;
                    thisMailItem.transform.localPosition = new Vector3(-219 + 110 * i, -9, 0);
                    thisMailItem.transform.localScale = new Vector3(1, 1, 1);


                    var thisMailItemUI = thisMailItem.GetComponent<MailItemUI>();
                    thisMailItemUI.InitialMailItem(thisMail.RewardInMailList[i]);

                    MailItemObjectList.Add(thisMailItem);
                }
                else if (RewardType == CommonRewardType.Jewel)
                {
                    var thisMailItem = (GameObject)Instantiate(MailItemJ);
                    thisMailItem.transform.parent = ItemBar.transform;
                    thisMailItem.transform.localPosition = new Vector3(-219 + 110 * i, -9, 0);
                    thisMailItem.transform.localScale = new Vector3(1, 1, 1);


                    var thisMailItemUI = thisMailItem.GetComponent<MailItemUI>();
                    thisMailItemUI.InitialMailItem(thisMail.RewardInMailList[i]);

                    MailItemObjectList.Add(thisMailItem);
                }
            }

            // Both widgets are hidden first, so exactly one of them ends up visible: the claimed
            // mark for a received mail, the button otherwise.
            RecieveButton.SetActive(false);
            AlreadyRec.SetActive(false);
            if (thisMail.IsReceived)
            {
                AlreadyRec.SetActive(true);
            }
            else
            {
                RecieveButton.SetActive(true);
            }


            TitleLabel.GetComponent<UILabel>().text = thisMail.MailTitle;
            DateLabel.GetComponent<UILabel>().text = thisMail.SendTime;
        }

        /// <summary>
        /// The boss reward overload builds up to three rewards from the numbered prize slots and
        /// spawns their icons the same way the mail overload does. It sets the claim state from
        /// GuildDataManager's record by ID. When isAvailable is false, the button is shown but
        /// disabled.
        /// </summary>
        public void InitializeMailColumn(GuildBossTotalDamageRewardDataObscured data, bool isAvailable)
        {
            //Clear old items
            for (int i = 0; i < MailItemObjectList.Count; i++)
            {
                Destroy(MailItemObjectList[i]);
            }

            // Setting this field switches both click handlers to boss reward mode for this column.
            thisRewardData = data;

            List<CommonRewardData> rewardList = new List<CommonRewardData>();
            // A slot with value 0 is skipped, so the list holds 0 to 3 rewards. The type string is
            // parsed as a CommonRewardType member name, and Enum.Parse throws ArgumentException
            // for a name that is not a member.
            if(data.PrizeValue1 != 0)
            {
                var rewardData = new CommonRewardData((CommonRewardType)Enum.Parse(typeof(CommonRewardType), data.PrizeType1),
                (int)data.PrizeID1, (int)data.PrizeValue1);
                rewardList.Add(rewardData);
            }

            if (data.PrizeValue2 != 0)
            {
                var rewardData = new CommonRewardData((CommonRewardType)Enum.Parse(typeof(CommonRewardType), data.PrizeType2),
                (int)data.PrizeID2, (int)data.PrizeValue2);
                rewardList.Add(rewardData);
            }

            if (data.PrizeValue3 != 0)
            {
                var rewardData = new CommonRewardData((CommonRewardType)Enum.Parse(typeof(CommonRewardType), data.PrizeType3),
                (int)data.PrizeID3, (int)data.PrizeValue3);
                rewardList.Add(rewardData);
            }

            // The list is kept so that OnRecieveButtonClick grants exactly the rewards shown here.
            guildBossRewardDataList = rewardList;

            for (int i = 0; i < rewardList.Count; i++)
            {
                var RewardType = rewardList[i].RewardType;
                // CourageEssence is in this group, as in the mail overload, so it draws an
                // icon like the other currency-like types.
                if (RewardType == CommonRewardType.Gold || RewardType == CommonRewardType.Diamond || RewardType == CommonRewardType.Melten || RewardType == CommonRewardType.Honour || RewardType == CommonRewardType.GuildGold || RewardType == CommonRewardType.CourageEssence)
                {
                    var thisMailItem = (GameObject)Instantiate(MailItemC);
                    thisMailItem.transform.parent = ItemBar.transform;
                    // The layout matches the mail overload. Zero-value slots leave no gap here,
                    // because i indexes rewardList and not the three prize slots.
                    thisMailItem.transform.localPosition = new Vector3(-219 + 110 * i, -9, 0);
                    thisMailItem.transform.localScale = new Vector3(1, 1, 1);


                    var thisMailItemUI = thisMailItem.GetComponent<MailItemUI>();
                    thisMailItemUI.InitialMailItem(rewardList[i]);

                    MailItemObjectList.Add(thisMailItem);
                }
                else if (RewardType == CommonRewardType.Genius || RewardType == CommonRewardType.GeniusFrag)
                {
                    var thisMailItem = (GameObject)Instantiate(MailItemG);
                    thisMailItem.transform.parent = ItemBar.transform;
                    thisMailItem.transform.localPosition = new Vector3(-219 + 110 * i, -9, 0);
                    thisMailItem.transform.localScale = new Vector3(1, 1, 1);


                    var thisMailItemUI = thisMailItem.GetComponent<MailItemUI>();
                    thisMailItemUI.InitialMailItem(rewardList[i]);

                    MailItemObjectList.Add(thisMailItem);
                }
                else if (RewardType == CommonRewardType.Equip || RewardType == CommonRewardType.Fashion || RewardType == CommonRewardType.FashionReward)
                {
                    var thisMailItem = (GameObject)Instantiate(MailItemE);
                    thisMailItem.transform.parent = ItemBar.transform;
                    thisMailItem.transform.localPosition = new Vector3(-219 + 110 * i, -9, 0);
                    thisMailItem.transform.localScale = new Vector3(1, 1, 1);


                    var thisMailItemUI = thisMailItem.GetComponent<MailItemUI>();
                    thisMailItemUI.InitialMailItem(rewardList[i]);

                    MailItemObjectList.Add(thisMailItem);
                }
                else if (RewardType == CommonRewardType.Item)
                {
                    var thisMailItem = (GameObject)Instantiate(MailItemI);
                    thisMailItem.transform.parent = ItemBar.transform;
                    thisMailItem.transform.localPosition = new Vector3(-219 + 110 * i, -9, 0);
                    thisMailItem.transform.localScale = new Vector3(1, 1, 1);


                    var thisMailItemUI = thisMailItem.GetComponent<MailItemUI>();
                    thisMailItemUI.InitialMailItem(rewardList[i]);

                    MailItemObjectList.Add(thisMailItem);
                }
                else if (RewardType == CommonRewardType.Pet || RewardType == CommonRewardType.PetFrag)
                {
                    var thisMailItem = (GameObject)Instantiate(MailItemP);
                    thisMailItem.transform.parent = ItemBar.transform;
                    thisMailItem.transform.localPosition = new Vector3(-219 + 110 * i, -9, 0);
                    thisMailItem.transform.localScale = new Vector3(1, 1, 1);


                    var thisMailItemUI = thisMailItem.GetComponent<MailItemUI>();
                    thisMailItemUI.InitialMailItem(rewardList[i]);

                    MailItemObjectList.Add(thisMailItem);
                }
                else if (RewardType == CommonRewardType.Jewel)
                {
                    var thisMailItem = (GameObject)Instantiate(MailItemJ);
                    thisMailItem.transform.parent = ItemBar.transform;
                    thisMailItem.transform.localPosition = new Vector3(-219 + 110 * i, -9, 0);
                    thisMailItem.transform.localScale = new Vector3(1, 1, 1);


                    var thisMailItemUI = thisMailItem.GetComponent<MailItemUI>();
                    thisMailItemUI.InitialMailItem(rewardList[i]);

                    MailItemObjectList.Add(thisMailItem);
                }
            }

            RecieveButton.SetActive(false);
            // The button's look and input are reset first, because an earlier call with
            // isAvailable false on this same column disabled the button and changed its sprite and
            // label.
            RecieveButton.GetComponent<UISprite>().spriteName = "4.1_button_1_2";
            RecieveButton.GetComponent<UIButton>().normalSprite = "4.1_button_1_2";
            FensaVel.UI.MMUIHelper.FindDeepChild(RecieveButton, "ButtonLabel").gameObject.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_145");
            RecieveButton.GetComponent<UIButton>().enabled = true;
            RecieveButton.GetComponent<BoxCollider>().enabled = true;
            AlreadyRec.SetActive(false);
            // The Count check short-circuits before the index is read. With a record of 2 entries
            // and ID 3, the reward counts as not claimed and the button is shown.
            if (GuildDataManager.Instance.BossTotalDamagePrizeRecordList.Count >= data.ID && GuildDataManager.Instance.BossTotalDamagePrizeRecordList[data.ID - 1]) //already receive reward
            {
                AlreadyRec.SetActive(true);
            }
            else //can be received
            {
                RecieveButton.SetActive(true);
            }

            // This check runs after the claimed check and overrides it. The button shows with the
            // other sprite and label, and its collider and UIButton are turned off so it takes no
            // clicks. The claimed mark is hidden even when the reward was claimed.
            if (!isAvailable)
            {
                RecieveButton.SetActive(true);
                RecieveButton.GetComponent<UISprite>().spriteName = "4.1_button_1_1";
                RecieveButton.GetComponent<UIButton>().normalSprite = "4.1_button_1_1";
                FensaVel.UI.MMUIHelper.FindDeepChild(RecieveButton, "ButtonLabel").gameObject.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_146");
                RecieveButton.GetComponent<BoxCollider>().enabled = false;
                RecieveButton.GetComponent<UIButton>().enabled = false;
                AlreadyRec.SetActive(false);
            }


            // The title shows the damage value through a localized format and is re-centered at a
            // fixed height. The date label is hidden for boss reward rows.
            TitleLabel.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_199",data.DamageValue.ToString());
            TitleLabel.GetComponent<UILabel>().pivot = UIWidget.Pivot.Center;
            TitleLabel.transform.localPosition = new Vector3(0, 67, 0);
            DateLabel.gameObject.SetActive(false);
        }
    }

}
