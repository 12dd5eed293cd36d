/*
 * Shows a boss preview window. OnWindowOpen reads a MonsterInfo and a stage ID from the open
 * hashtable, then builds or reuses a 3D model, fills in the title, level, power, damage sprite and
 * three skills, and lays out talent items. Models are cached in BossModelDic by model name, so
 * reopening for a boss already shown only toggles visibility. LoadContent must run before
 * OnInitialize and OnWindowOpen, since both use the widgets it finds.
 */
using Wellavia;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using IxdeZo.Data;
using IxdeZo.Role;
using FensaVel.UI;

namespace IxdeZo.UI
{
    public class ChallengeBossPopupUI : MMUIBaseWindow
    {

        /*
 
            字段参数
 
        */
        private GameObject btn_close;
        private GameObject btn_challenge;
        private UILabel label_bossTitle;
        private UILabel label_level;
        private UILabel label_power;
        private UILabel label_sName1;
        private UILabel label_sName2;
        private UILabel label_sName3;
        private UILabel label_sDetail1;
        private UILabel label_sDetail2;
        private UILabel label_sDetail3;
        private Transform modelParent;
        private UISprite damageType;
        private DragModel DragModelBg;
        private Transform geniusPanel;
        /// <summary>
        /// Prefabs for bosses whose ShowModelName is not "0", matched by GameObject name.
        /// </summary>
        [SerializeField]
        private List<GameObject> modelPrefabs;

        /// <summary>
        /// Entries are added but never removed, and after CreateBossModel only the current boss's
        /// model is active.
        /// </summary>
        private Dictionary<string, GameObject> BossModelDic = new Dictionary<string, GameObject>();

        /// <summary>
        /// Talent item i sits at x = i * distance + startX, so four talents land at -218, -128, -38
        /// and 52.
        /// </summary>
        private float startX = -218;
        private float distance = 90;

        private MonsterInfo thisBossInfo;
        private int BossStage;


        public GameObject commonInfoGenius;
        public GameObject emptyGenius;

        /*
 
            公开函数
 
        */
        public override void LoadContent()
        {
            base.LoadContent();
            btn_close = MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject;
            btn_challenge = MMUIHelper.FindDeepChild(gameObject, "btn_challenge").gameObject;
            label_bossTitle = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_bossTitle");
            label_level = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_level");
            label_power = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_power");
            label_sName1 = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_sName1");
            label_sName2 = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_sName2");
            label_sName3 = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_sName3");
            label_sDetail1 = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_sDetail1");
            label_sDetail2 = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_sDetail2");
            label_sDetail3 = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_sDetail3");
            modelParent = MMUIHelper.FindDeepChild(gameObject, "modelFrame");
            damageType = MMUIHelper.FindDeepChild<UISprite>(gameObject, "damageType");
            DragModelBg = MMUIHelper.FindDeepChild<DragModel>(gameObject, "DragModelBg");
            geniusPanel = MMUIHelper.FindDeepChild(gameObject, "geniusPanel");
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            // The challenge button only closes the popup, the same as the close button.
            UIEventListener.Get(btn_challenge).onClick = ClosePage;
            UIEventListener.Get(btn_close).onClick = ClosePage;
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            transform.localPosition = new Vector3(0, 0, -60);
            // Without a "BossInfo" entry, the window keeps its previous content. With one,
            // "BOSSStage" must also be present, because its value goes through int.Parse.
            if (hash.ContainsKey("BossInfo"))
            {
                thisBossInfo = hash["BossInfo"] as MonsterInfo;
                BossStage = int.Parse(hash["BOSSStage"].ToString());
                CreateBossModel();
                RefreshUI();
                RefreshGenius();
            }
        }

        /*
 
            私有函数
 
        */

        void RefreshUI()
        {
            // The stage name and boss name are joined with NGUI color tags; BossStage must be an
            // ID in StageInfoList.
            label_bossTitle.text = "[F0E0B8FF]" + Singleton<StageManager>.Instance.StageInfoList.Find(t => t.ID == BossStage).LocalName + " [E5C476FF]" + thisBossInfo.ShowName;
            // Physical damage gets the first sprite, and every other DamageType gets the second.
            damageType.spriteName = thisBossInfo.DamageType == DamageType.PhysicalDamage ? "7.2_1" : "7.2_2";

            label_level.text = Singleton<StageManager>.Instance.StageInfoList.Find(t=>t.ID==BossStage).MonLevel.ToString();
            label_power.text = Singleton<EquipManager>.Instance.GetPoint(thisBossInfo.SLAttribute).ToString();

            // Slots one and two show the boss's regular skills and slot three its ExSkill; an
            // unknown ID leaves the slot blank.
            label_sName1.text = GetSkillName(thisBossInfo.MSkill1_ID);
            label_sName2.text = GetSkillName(thisBossInfo.MSkill2_ID);
            label_sName3.text = GetSkillName(thisBossInfo.ExSkill_ID);

            label_sDetail1.text = GetSkillSummary(thisBossInfo.MSkill1_ID);
            label_sDetail2.text = GetSkillSummary(thisBossInfo.MSkill2_ID);
            label_sDetail3.text = GetSkillSummary(thisBossInfo.ExSkill_ID);

        }
        /// <summary>
        /// Returns the localized name from MonsterSkillManager.MSkillDic, or an empty string for an
        /// ID it does not hold.
        /// </summary>
        private string GetSkillName(int skillId)
        {
            if (Singleton<MonsterSkillManager>.Instance.MSkillDic.ContainsKey(skillId))
            {
                return Singleton<MonsterSkillManager>.Instance.MSkillDic[skillId].LocalName;
            }
            return string.Empty;
        }
        private string GetSkillSummary(int skillId)
        {
            if (Singleton<MonsterSkillManager>.Instance.MSkillDic.ContainsKey(skillId))
            {
                return Singleton<MonsterSkillManager>.Instance.MSkillDic[skillId].LocalSummary;
            }
            return string.Empty;
        }
        public void RefreshGenius()
        {
            // Old items are cleared first so reopening for another boss does not stack entries.
            MMUIHelper.DestroyAllChildren(geniusPanel);
            List<GeniusInfo> list = thisBossInfo.MonsterGeniusList;
            for (int i = 0; i < list.Count; i++)
            {
                // A null entry still takes a slot as the empty placeholder, which keeps later
                // talents at their computed x positions.
                GameObject geniusItem = GenerateGenius(list[i]);
                geniusItem.transform.localPosition =
                    new Vector3(i * distance + startX, 0, 0);
            }
        }
        private void CreateBossModel()
        {
            // Every cached model is hidden first, so only the chosen one ends up visible.
            foreach (KeyValuePair<string, GameObject> kv in BossModelDic)
            {
                kv.Value.SetActive(false);
            }
            // "0" means the battle prefab is loaded from Resources under Roles/. Any other value
            // names an entry in modelPrefabs.
            if (thisBossInfo.ShowModelName == "0")
            {
                if (BossModelDic.ContainsKey(thisBossInfo.ModelName))
                {
                    BossModelDic[thisBossInfo.ModelName].SetActive(true);
                    DragModelBg.DragedModel = BossModelDic[thisBossInfo.ModelName];
                }
                else
                {
                    string path = "Roles/" + thisBossInfo.ModelName;
                    GameObject temp = Resources.Load(path) as GameObject;
                    GameObject tempModel = Instantiate(temp);
                    // The disabled components get no Update calls, so the preview copy only
                    // displays.
                    tempModel.GetComponent<Monster>().enabled = false;
                    tempModel.GetComponent<AI.MonsterAICpt>().enabled = false;
                    tempModel.GetComponent<RoleFxCpt>().enabled = false;
                    Transform[] transforms = tempModel.GetComponentsInChildren<Transform>();
                    for (int i = 0, length = transforms.Length; i < length; ++i)
                    {
                        // Every transform in the hierarchy moves to layer 5, Unity's built-in UI
                        // layer, so the whole model renders with the interface.
                        transforms[i].gameObject.layer = 5;
                    }

                    tempModel.transform.SetParent(modelParent);
                    tempModel.transform.localPosition = new Vector3(0, -23f, -56f);
                    tempModel.transform.localRotation = Quaternion.Euler(0f, 165, 0f);
                    tempModel.transform.localScale = new Vector3(180f, 180, 180);
                    // Cached under ModelName, so the next open for this model takes the reuse
                    // branch.
                    BossModelDic.Add(thisBossInfo.ModelName, tempModel);
                    DragModelBg.DragedModel = tempModel;
                }
            }
            else
            {
                if (BossModelDic.ContainsKey(thisBossInfo.ShowModelName))
                {
                    BossModelDic[thisBossInfo.ShowModelName].SetActive(true);
                    DragModelBg.DragedModel = BossModelDic[thisBossInfo.ShowModelName];
                }
                else
                {
                    // Every ShowModelName in the data needs a prefab of the same name in
                    // modelPrefabs, since Instantiate cannot copy a null result.
                    GameObject temp = modelPrefabs.Find(p => p.name == thisBossInfo.ShowModelName);
                    GameObject tempModel = Instantiate(temp);

                    tempModel.transform.SetParent(modelParent);
                    tempModel.transform.localPosition = new Vector3(0, -23f, -56f);
                    tempModel.transform.localRotation = Quaternion.Euler(0f, 165, 0f);
                    // Showcase prefabs use scale 102, while battle prefabs use 180; both share the
                    // same position and rotation.
                    tempModel.transform.localScale = new Vector3(102f, 102f, 102f);
                    BossModelDic.Add(thisBossInfo.ShowModelName, tempModel);
                    DragModelBg.DragedModel = tempModel;
                }
            }
        }

        private GameObject GenerateGenius(GeniusInfo genius)
        {
            if (genius == null)
            {
                GameObject emptyItem = Instantiate(emptyGenius);
                emptyItem.transform.parent = geniusPanel;
                emptyItem.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
                return emptyItem;

            }
            else
            {
                GameObject geniusItem = Instantiate(commonInfoGenius);
                geniusItem.GetComponent<heroInfoGeniusItem>().RefreshUI(genius);
                geniusItem.transform.parent = geniusPanel;
                // Both kinds of item are parented under geniusPanel and scaled to 0.75;
                // RefreshGenius then sets their position.
                geniusItem.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);


                return geniusItem;
            }
        }

        private void ClosePage(GameObject button)
        {
            Singleton<MMUIManager>.Instance.CloseWindow("ChallengeBossPopup");
        }

    }
}
