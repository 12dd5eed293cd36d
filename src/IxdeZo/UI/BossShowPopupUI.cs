/*
 * Shows a short intro popup for an upcoming opponent, then closes itself after 2.5 seconds.
 * OnWindowOpen checks the hashtable keys and fills the title, name and picture from one of three
 * sources: the selected dungeon's boss, a MonsterInfo, or a PvP or invade hero. It then starts a
 * chain of tweens. SetPlay links each tween's finish callback to the next reveal, so the
 * background shows the title, the title shows the name, and the name shows the picture, with
 * camera shakes along the way. LoadContent must run before any opening, because every method here
 * uses the widgets it looks up.
 */
using UnityEngine;
using System.Collections;
using IxdeZo.Data;
using FensaVel.UI;
using ThinksquirrelSoftware.Utilities;

namespace IxdeZo.UI
{
    /// <summary>
    /// 同游戏UI规范类
    /// </summary>
    public class BossShowPopupUI : MMUIBaseWindow
    {
        private TweenHeight bg;
        private UILabel label_bossTitle;
        private UISprite attackType;
        private UILabel label_bossName;
        private UISprite bossTex;

        /// <summary>
        /// Set only by the dungeon and Boss branches of OnWindowOpen, and read later by ShowBossTex
        /// when the picture is revealed. OnWindowOpen resets it at the start of each opening, so a
        /// monster opening does not leak into a following PvP one.
        /// </summary>
        bool isMonster = false;
        public override void LoadContent()
        {
            base.LoadContent();
            bg = MMUIHelper.FindDeepChild<TweenHeight>(gameObject, "bg");
            label_bossTitle = MMUIHelper.FindDeepChild<UILabel>(gameObject, "boss_title");
            label_bossName = MMUIHelper.FindDeepChild<UILabel>(gameObject, "boss_name");
            attackType = MMUIHelper.FindDeepChild<UISprite>(gameObject, "attackType");
            bossTex = MMUIHelper.FindDeepChild<UISprite>(gameObject, "bossTex");
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
        }

        /// <summary>
        /// Runs as the finish callback of the background height tween, which SetPlay registers.
        /// </summary>
        void ShowBossTitle()
        {
            label_bossTitle.gameObject.SetActive(true);
        }

        /// <summary>
        /// Runs when the title's TweenScale finishes; the name appears together with a camera
        /// shake.
        /// </summary>
        void ShowBossName()
        {
            label_bossName.gameObject.SetActive(true);
            CameraShake.instance.DoShake();
        }

        /// <summary>
        /// Runs when the name's TweenScale finishes. The attack-type icon was hidden at the start
        /// of OnWindowOpen, so it shows only for dungeon and Boss openings.
        /// </summary>
        void ShowBossTex()
        {
            bossTex.gameObject.SetActive(true);
            CameraShake.instance.DoShake();
            if(isMonster)
            {
                attackType.gameObject.SetActive(true);
            }
        }

        public override void OnWindowOpen(System.Collections.Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // Hide the icon and clear the flag before any branch runs, so the PvP and invade
            // branches keep the icon hidden.
            attackType.gameObject.SetActive(false);
            isMonster = false;
            // The keys are tested in this order and only the first present key is handled. If
            // isDungeon is present but false, no later key is tried and nothing is filled in, yet
            // the close is still scheduled below.
            if(hash.ContainsKey("isDungeon"))
            {
                bool isdungeon = (bool)hash["isDungeon"];
                if (isdungeon)
                {
                    // The boss comes from the dungeon currently selected in DungeonManager, not
                    // from the hashtable.
                    MonsterInfo boss = Singleton<DungeonManager>.Instance.CurSelect.GetDungeonBoss();
                    isMonster = true;
                    SetUI(boss);
                    Replay();
                }
            }
            else if(hash.ContainsKey("pvpInfo"))
            {
                PvpHeroInfo pvpInfo = hash["pvpInfo"] as PvpHeroInfo;
                SetPvpUI(pvpInfo);
                Replay();
            }
            else if(hash.ContainsKey("Boss"))
            {
                MonsterInfo bossInfo = hash["Boss"] as MonsterInfo;
                isMonster = true;
                SetUI(bossInfo);
                // A Title of "0" is replaced with localized text, and NormalRePlay is used. That
                // disables the picture's scale tween, so the picture still appears when the name
                // finishes, but without scaling and without the last shake.
                if(bossInfo.Title =="0")
                {
                    label_bossTitle.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_111");
                    NormalRePlay();
                }
                else
                {
                    Replay();
                }
                
            }
			else if(hash.ContainsKey("InvadePVPInfo"))
			{
				InvadeHeroInfo pvpInfo = hash["InvadePVPInfo"] as InvadeHeroInfo;
				SetInvadeUI(pvpInfo);
				Replay();				
			}
            // Invoke looks the method up by its name string, so renaming CloseMyself would
            // silently stop the close. The close is scheduled for every opening, including one
            // where no key matched.
            Invoke("CloseMyself", 2.5f);
        }

        /// <summary>
        /// Rewires the callbacks, hides all three widgets, rewinds every tween and plays them
        /// forward. Rewinding before playing makes a reopened popup start from the beginning. The
        /// picture's tween is re-enabled here because NormalRePlay may have disabled it on an
        /// earlier opening.
        /// </summary>
        void Replay()
        {
            SetPlay();
            label_bossTitle.gameObject.SetActive(false);
            label_bossName.gameObject.SetActive(false);
            bossTex.gameObject.SetActive(false);
            bg.ResetToBeginning();
            label_bossTitle.GetComponent<TweenScale>().ResetToBeginning();
            label_bossName.GetComponent<TweenScale>().ResetToBeginning();
            bossTex.GetComponent<TweenScale>().ResetToBeginning();
            bg.PlayForward();
            label_bossTitle.GetComponent<TweenScale>().PlayForward();
            label_bossName.GetComponent<TweenScale>().PlayForward();
            bossTex.GetComponent<TweenScale>().enabled = true;
            bossTex.GetComponent<TweenScale>().PlayForward();
        }

        /// <summary>
        /// Same as Replay except the picture's tween is neither rewound nor played, and it is
        /// disabled instead.
        /// </summary>
        void NormalRePlay()
        {
            SetPlay();
            label_bossTitle.gameObject.SetActive(false);
            label_bossName.gameObject.SetActive(false);
            bossTex.gameObject.SetActive(false);
            bg.ResetToBeginning();
            label_bossTitle.GetComponent<TweenScale>().ResetToBeginning();
            label_bossName.GetComponent<TweenScale>().ResetToBeginning();
            bg.PlayForward();
            label_bossTitle.GetComponent<TweenScale>().PlayForward();
            label_bossName.GetComponent<TweenScale>().PlayForward();
            bossTex.GetComponent<TweenScale>().enabled = false;
        }

        /// <summary>
        /// Clearing each onFinished list before setting leaves one callback per tween, even after
        /// many openings.
        /// </summary>
        void SetPlay()
        {
            bg.onFinished.Clear(); 
            label_bossTitle.GetComponent<TweenScale>().onFinished.Clear();
            label_bossName.GetComponent<TweenScale>().onFinished.Clear();
            bossTex.GetComponent<TweenScale>().onFinished.Clear();
            bg.SetOnFinished(ShowBossTitle);
            label_bossTitle.GetComponent<TweenScale>().SetOnFinished(ShowBossName);
            label_bossName.GetComponent<TweenScale>().SetOnFinished(ShowBossTex);
            // The picture's own finish adds a final shake. With Replay this gives three shakes in
            // total: name, picture reveal and picture tween end.
            bossTex.GetComponent<TweenScale>().SetOnFinished(()=>{CameraShake.instance.DoShake();});
        }

        /// <summary>
        /// Positions, texts and sprites for monster openings. IsBoss only changes the x of the name
        /// and title (83 versus 0). Physical damage selects one attack-type sprite, and every other
        /// DamageType selects the other.
        /// </summary>
        public void SetUI(MonsterInfo bossInfo)
        {
            if (bossInfo.IsBoss)
            {
                label_bossName.transform.localPosition = new Vector3(83, -13, 0);
                label_bossTitle.transform.localPosition = new Vector3(83, 35, 0);
            }
            else
            {
                label_bossName.transform.localPosition = new Vector3(0, -13, 0);
                label_bossTitle.transform.localPosition = new Vector3(0, 35, 0);
            }
            label_bossTitle.text = bossInfo.Title;
            label_bossName.text = bossInfo.ShowName;
            bossTex.spriteName = bossInfo.ShowModelName;
            if(bossInfo.DamageType == DamageType.PhysicalDamage)
            {
                attackType.spriteName = "7.2_1";
            }
            else
            {
                attackType.spriteName = "7.2_2";
            }
        }

        /// <summary>
        /// The sprite name is "P_Hero_" plus the numeric HeroType; a HeroType whose value is 3
        /// gives "P_Hero_3". The name sits lower than in SetUI (y -31 instead of -13).
        /// </summary>
        void SetPvpUI(HeroInfo pvpHeroInfo)
        {
            label_bossName.transform.localPosition = new Vector3(83, -31, 0);
            label_bossTitle.transform.localPosition = new Vector3(83, 35, 0);
            attackType.gameObject.SetActive(false);
            label_bossTitle.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_112");
            label_bossName.text = pvpHeroInfo.UserHeroName;
            string str = "P_Hero_" + ((int)pvpHeroInfo.HeroType).ToString();
            bossTex.spriteName = str;
        }

		/// <summary>
		/// Same layout and sprite rule as SetPvpUI; only the localized title key differs.
		/// </summary>
		void SetInvadeUI(InvadeHeroInfo enemy)
		{
			label_bossName.transform.localPosition = new Vector3(83, -31, 0);
			label_bossTitle.transform.localPosition = new Vector3(83, 35, 0);
			attackType.gameObject.SetActive(false);
			label_bossTitle.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_113");
			label_bossName.text = enemy.UserHeroName;
			string str = "P_Hero_" + ((int)enemy.HeroType).ToString();
			bossTex.spriteName = str;
		}

        /// <summary>
        /// Closes by the registered window name, which must match the name this popup was opened
        /// under.
        /// </summary>
        void CloseMyself()
        {
            Singleton<MMUIManager>.Instance.CloseWindow("BossShowPopup");
        }
    }
}
