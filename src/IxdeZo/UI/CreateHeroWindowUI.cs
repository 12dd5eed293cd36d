/*
 * Runs the hero creation screen. LoadContent finds the child widgets by name, OnInitialize wires
 * their clicks, and OnWindowOpen selects the Knight, so LoadContent must run before the other two
 * because they use the fields it fills. Picking a class updates the button states, shows one
 * cached preview model and records selectType. The create button only validates the name and calls
 * AccountManager.CheckWaitingStatus(true). The actual AccountManager.CreateHero call happens in
 * DataEventHandler when the "CreateHero" key arrives on the "WaitingEvent" channel, using the
 * selectType and input text current at that moment.
 */
using FensaVel.UI;
using UnityEngine;
using IxdeZo.Data;
using Wellavia;
using System.Collections.Generic;
using System;
using System.Collections;


namespace IxdeZo.UI
{
    public class CreateHeroWindowUI : MMUIBaseWindow
    {
        GameObject btn_Knight;
        GameObject btn_Warrior;
        GameObject btn_Archer;
        GameObject btn_Mage;

        GameObject btn_cancel;

        UIInput inputName;
        GameObject btn_startGame;
        GameObject btn_randomName;

        UILabel label_heroType;
        UILabel label_content;
        DragModel modelBg;

        /// <summary>
        /// Set only by SelectModel when a model is shown, and read by DataEventHandler when the
        /// create request is sent.
        /// </summary>
        HeroType selectType;
        /// <summary>
        /// Preview models are created on first selection and later only hidden or shown, never
        /// destroyed, so each hero type is instantiated at most once per window.
        /// </summary>
        Dictionary<HeroType, GameObject> model_heroes = new Dictionary<HeroType, GameObject>();

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(btn_Knight).onClick = SelectHeroType;
            UIEventListener.Get(btn_Warrior).onClick = SelectHeroType;
            UIEventListener.Get(btn_Archer).onClick = SelectHeroType;
            UIEventListener.Get(btn_Mage).onClick = SelectHeroType;
            UIEventListener.Get(btn_startGame).onClick = CreateHero;
            UIEventListener.Get(btn_cancel).onClick = BackToSelectPage;
            UIEventListener.Get(btn_randomName).onClick = SetRandomName;
        }
        public override void InitEventListener()
        {
            MessageManager.Instance.AddListener(DataEventHandler, "WaitingEvent");
        }

        public override void RemoveEventListener()
        {
            MessageManager.Instance.RemoveListener(DataEventHandler, "WaitingEvent");
        }

        /// <summary>
        /// Reads inputName.value when the event arrives rather than the value that was checked in
        /// CreateHero, so edits made in between are sent as they are.
        /// </summary>
        public void DataEventHandler(string key, Hashtable hash)
        {
            if (key == "CreateHero")
            {
                AccountManager.Instance.CreateHero(selectType, inputName.value);
            }
        }

        public override void LoadContent()
        {
            GameObject heroType = MMUIHelper.FindDeepChild(gameObject, "heroType").gameObject;
            btn_Knight = MMUIHelper.FindDeepChild(heroType, "btn_Knight").gameObject;
            btn_Warrior = MMUIHelper.FindDeepChild(heroType, "btn_Warrior").gameObject;
            btn_Archer = MMUIHelper.FindDeepChild(heroType, "btn_Archer").gameObject;
            btn_Mage = MMUIHelper.FindDeepChild(heroType, "btn_Mage").gameObject;

            inputName = MMUIHelper.FindDeepChild<UIInput>(gameObject, "inputNickName");
            btn_startGame = MMUIHelper.FindDeepChild(gameObject, "btn_createHero").gameObject;

            btn_cancel = MMUIHelper.FindDeepChild(gameObject, "btn_backButton").gameObject;

            btn_randomName = MMUIHelper.FindDeepChild(gameObject, "btn_randomName").gameObject;

            label_heroType = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_heroType");
            label_content = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_content");
            modelBg = MMUIHelper.FindDeepChild<DragModel>(gameObject, "modelBg");
        }

        /// <summary>
        /// Each opening resets the selection to the Knight. When the player has no heroes, the
        /// cancel button is hidden so there is no way back to the select page.
        /// </summary>
        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            SelectHeroType(btn_Knight);
            if (User.Me.HeroBaseList.Count == 0)
            {
                btn_cancel.SetActive(false);
            }
            else
            {
                btn_cancel.SetActive(true);
            }
            IxviVexBrige.OnEnterRegister();
        }

        /// <summary>
        /// Derives the hero type from the clicked button's name after its first four characters:
        /// for example, "btn_Mage" gives "Mage". Enum.Parse throws if the rest of the name is not
        /// an exact HeroType member.
        /// </summary>
        void SelectHeroType(GameObject button)
        {
            btn_Knight.GetComponent<HeroTypeItemUI>().SetState(button == btn_Knight);
            btn_Warrior.GetComponent<HeroTypeItemUI>().SetState(button == btn_Warrior);
            btn_Archer.GetComponent<HeroTypeItemUI>().SetState(button == btn_Archer);
            btn_Mage.GetComponent<HeroTypeItemUI>().SetState(button == btn_Mage);

            HeroType tmpHeroType = (HeroType)Enum.Parse(typeof(HeroType), button.name.Substring(4)); // type start at 4 char

            // Visits every HeroType value, including any without a button, so the previously shown
            // model is always hidden when a new one is shown.
            foreach (HeroType type in Enum.GetValues(typeof(HeroType)))
            {
                SelectModel(type, tmpHeroType == type);
            }
        }

        /// <summary>
        /// On the first show, the model is built by ModelShowHelper and parented under modelBg, and
        /// its transform is then set in modelBg's local space. Later shows only reactivate the
        /// cached model. Hiding a type that was never created does nothing.
        /// </summary>
        void SelectModel(HeroType h_type, bool isShow)
        {
            if (isShow)
            {
                if (model_heroes.ContainsKey(h_type))
                {
                    model_heroes[h_type].SetActive(true);
                }
                else
                {
                    GameObject go = ModelShowHelper.CreateHeroShowModel(h_type);
                    go.transform.SetParent(modelBg.transform);
                    go.transform.localScale = new Vector3(420f, 420f, 420f);
                    go.transform.localPosition = new Vector3(0f, -237f, -500f);
                    go.transform.localRotation = Quaternion.Euler(0f, -180f, 0f);
                    model_heroes.Add(h_type, go);
                }

                // Hands the visible model to the DragModel so dragging acts on the hero currently
                // shown.
                modelBg.DragedModel = model_heroes[h_type];
                label_content.text = GetContentText(h_type);
                label_heroType.text = HeroUIUtil.GetHeroTypeDes(h_type, 0);
                selectType = h_type;
            }
            else
            {
                if (model_heroes.ContainsKey(h_type))
                {
                    model_heroes[h_type].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Unlike the CommonUIUtil lookups, unlisted types return null here.
        /// </summary>
        private string GetContentText(HeroType h_type)
        {
            switch (h_type)
            {
                case HeroType.Knight:
                    return LocalizationHelper.FormatString("LOCAL_TEXT_CS_443");
                case HeroType.Warrior:
                    return LocalizationHelper.FormatString("LOCAL_TEXT_CS_444");
                case HeroType.Archer:
                    return LocalizationHelper.FormatString("LOCAL_TEXT_CS_445");
                case HeroType.Mage:
                    return LocalizationHelper.FormatString("LOCAL_TEXT_CS_446");
                default:
                    return null;
            }
        }

        /// <summary>
        /// Runs the checks in order and stops at the first failure with a short message: the name
        /// must serialize through JsonHelper without throwing, must not be empty, must contain no
        /// forbidden word, and must fit both the width and the length limits.
        /// </summary>
        void CreateHero(GameObject button)
        {
            try
            {
                string str = JsonHelper.Serialize(inputName.value);
            }
            catch (Exception)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_438"));
                return;
            }

            if (inputName.value == string.Empty)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_439"));
                return;
            }

            if (RandomNameManager.Instance.IsNameContainForbiddenWord(inputName.value))
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_441"));
                return;
            }

            // Loads the input label's font settings into NGUIText so that CalculatePrintedSize
            // measures with that label's font rather than whatever settings were set up last.
            inputName.label.UpdateNGUIText();
            NGUIText.Update(true);

            // Newlines are stripped only for the two size checks below; DataEventHandler still
            // sends inputName.value.
            string strName = inputName.value.Replace("\n", string.Empty);
            if (NGUIText.CalculatePrintedSize(strName).x > 168)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_442"));
                return;
            }

            // Applies on top of the width check, with the same message: for example, 13 narrow
            // characters that fit within 168 wide are still rejected.
            if (strName.Length > 12)
            {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_442"));
                return;
            }

            // Does not create the hero here; creation follows in DataEventHandler once the
            // "CreateHero" key arrives.
            AccountManager.Instance.CheckWaitingStatus(true);
        }


        void BackToSelectPage(GameObject button)
        {
            MMUIManager.Instance.OpenWindow("SelectHeroWindow");
        }

        /// <summary>
        /// The generated name is not checked here; it goes through the same CreateHero checks as a
        /// typed name.
        /// </summary>
        void SetRandomName(GameObject button)
        {
            inputName.value = RandomNameManager.Instance.GenerateARandomName();
        }
    }
}
