/*
 * Shows the battle setup of the hero held in the manager's TempPlayerBattleInfo: its assist pets,
 * equipped talents and three skill slots, under a title naming the hero. RefreshUI reads that data
 * each time the window opens, so the manager must set it before the window is opened. For the
 * player's own hero during Preparing, the window offers an upload button that sends the current
 * setup through the manager; in every other case it shows an instruction label instead.
 * GenerateGenius builds each talent icon from a prefab in the common prefab folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{

	public class GuildBattleDefenseDetailPopupUI : MMUIBaseWindow 
	{
        /// <summary>
        /// Resources folder prefix; GenerateGenius appends a prefab name to it.
        /// </summary>
        string path = "NewResource/Prefab/Common/";
        private GameObject closeBtn;
        private GameObject geniusBar;
        private GameObject uploadSettingButton;
        private GameObject bottomIns;

        /// <summary>
        /// The pet slots in order Pet1, Pet2, Pet3. LoadContent fills the list and RefreshUI
        /// indexes it.
        /// </summary>
        private List<GameObject> petBarList = new List<GameObject>();

        private GameObject pet1;
        private GameObject pet2;
        private GameObject pet3;

        private GameObject skill1;
        private GameObject skill2;
        private GameObject skill3;

        private UILabel titleLabel;

		public override void OnInitialize()
		{
			base.OnInitialize();
            Register("Data");
			UIEventListener.Get(closeBtn).onClick = OnButtonClick;
            UIEventListener.Get(uploadSettingButton).onClick = OnButtonClick;
		}

		public override void OnWindowOpen(Hashtable hash ,MMUIWindowInfo windowInfoData)
		{
			base.OnWindowOpen(hash, windowInfoData);
            RefreshUI();
		}

		public override void LoadContent()
		{
			closeBtn = MMUIHelper.FindDeepChild(gameObject,"closebtn").gameObject;
            geniusBar = MMUIHelper.FindDeepChild(gameObject, "geniusbg").gameObject;
            uploadSettingButton = MMUIHelper.FindDeepChild(gameObject, "UploadBtn").gameObject;
            bottomIns = MMUIHelper.FindDeepChild(gameObject, "insLabel").gameObject;

            pet1 = MMUIHelper.FindDeepChild(gameObject, "Pet1").gameObject;
            pet2 = MMUIHelper.FindDeepChild(gameObject, "Pet2").gameObject;
            pet3 = MMUIHelper.FindDeepChild(gameObject, "Pet3").gameObject;

            skill1 = MMUIHelper.FindDeepChild(gameObject, "skill1").gameObject;
            skill2 = MMUIHelper.FindDeepChild(gameObject, "skill2").gameObject;
            skill3 = MMUIHelper.FindDeepChild(gameObject, "skill3").gameObject;

            titleLabel = MMUIHelper.FindDeepChild(gameObject, "titleLabel").gameObject.GetComponent<UILabel>();




            petBarList.Add(pet1);
            petBarList.Add(pet2);
            petBarList.Add(pet3);
		}

        public void Register(string type)
        {
            MessageManager.Instance.AddListener(EventHandler, type);
        }

		public void Obsolete()
		{
		}

		public void EventHandler(string key , Hashtable hash)
		{
            if (gameObject.activeSelf)
            {
                if (key == "UpdateTimer")
                {

                }
            } 
		}

        public void OnButtonClick(GameObject btn)
        {
            if (btn == closeBtn)
            {
                MMUIManager.Instance.CloseWindow("GuildBattleDefenseDetailPopup");
            }
            else if (btn == uploadSettingButton)
            {
                GuildBattleManager.Instance.UploadMyCurrentInfo();
            }
        }

        public void RefreshUI()
        {
            PvpHeroInfo heroInfo = GuildBattleManager.Instance.TempPlayerBattleInfo;

            // Every slot is cleared first, so after a refresh any slot past the number of assist
            // pets shows empty.
            pet1.GetComponent<AccountPetHeadHelper>().Refresh(null);
            pet2.GetComponent<AccountPetHeadHelper>().Refresh(null);
            pet3.GetComponent<AccountPetHeadHelper>().Refresh(null);

            titleLabel.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_33", heroInfo.UserHeroName);

            

            // Only pets in the Assist state are shown, in list order: the first goes to Pet1, the
            // second to Pet2, and so on.
            var petAssistList = heroInfo.MyPetInfoList.FindAll(t=>{return t.CurrentPetState == PetState.Assist;});
            for (int i = 0; i < petAssistList.Count; i++)
            {
                petBarList[i].GetComponent<AccountPetHeadHelper>().Refresh(petAssistList[i]);
            }

            
            // Old talent icons are destroyed before new ones are built, so repeated refreshes
            // don't pile them up.
            MMUIHelper.DestroyAllChildren(geniusBar.transform);
            // Equipped talents are laid out left to right at x = 55, 150, 245 and so on, all at y
            // = -60. Unequipped talents take no slot.
            float startX = 55;
            foreach (var tmpGenius in heroInfo.GeniusList)
            {
                if (tmpGenius.IsEquiped)
                {
                    // GenerateGenius parents the icon to geniusBar first, so this position is
                    // relative to that bar.
                    GameObject geniusItem = GenerateGenius(tmpGenius);
                    geniusItem.transform.localPosition = new Vector3(startX, -60f, 0);
                    startX += 95f;
                }
            }

            // Shows skill slots 1 to 3; index 0 of SkillSlotInfo is not read here.
            skill1.GetComponent<SkillBlockUI>().Init(heroInfo.SkillSlotInfo[1]);
            skill2.GetComponent<SkillBlockUI>().Init(heroInfo.SkillSlotInfo[2]);
            skill3.GetComponent<SkillBlockUI>().Init(heroInfo.SkillSlotInfo[3]);


            // The upload button appears only for the player's own hero while the battle is
            // Preparing. Every other case shows the instruction label with a localized text.
            if (heroInfo.HeroUUID == User.Me.CurHero.HeroUUID)
            {
                if (GuildBattleManager.Instance.CurrentBattleState == BattleStateEnum.Preparing)
                {
                    bottomIns.SetActive(false);
                    uploadSettingButton.SetActive(true);
                }
                else
                {
                    bottomIns.SetActive(true);
                    uploadSettingButton.SetActive(false);
                    bottomIns.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_34");
                }
            }
            else
            {
                bottomIns.SetActive(true);
                uploadSettingButton.SetActive(false);
                bottomIns.GetComponent<UILabel>().text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_33", heroInfo.UserHeroName);
            }


        }



		public GameObject GenerateGenius(GeniusInfo genius)
		{

			string loadPath = string.Empty;
			// A null talent loads the empty prefab; anything else loads the common talent prefab.
			if (genius == null) 
			{
				loadPath = path + "emptyGenius";
			}
			else
			{
				loadPath = path + "commonInfoGenius";
			}
			
			
			GameObject newObj = UnityEngine.Object.Instantiate(Resources.Load(loadPath)) as GameObject;
			
			// RefreshUI is called only when the prefab has a heroInfoGeniusItem, so it can receive
			// null if the empty prefab carries one.
			if(newObj.GetComponent<heroInfoGeniusItem>() != null)
			{
				newObj.GetComponent<heroInfoGeniusItem>().RefreshUI(genius);
			}
			
			// The icon is parented first and then scaled to 0.9, relative to geniusBar. The caller
			// sets the position afterwards.
			newObj.transform.parent = geniusBar.transform;
			newObj.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			
			return newObj;
			
		}
	}
}
