/*
 * Shows the boss-challenge widget. Below 10 kills in the stage it shows a kill counter and fill
 * bar; from 10 on it shows the challenge button, either clickable or greyed out. RefreshState
 * picks the state from StageManager and StageStateManager. SetState hides both parts and then
 * shows only the one that state needs.
 */
using IxdeZo.Data;
using IxdeZo.Stage;
using IxdeZo.Utils;
using FensaVel;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
    public class ChallengeBossStateUI : MonoBehaviour
    {

        private GameObject btn_challengeBoss;
        private UILabel label_challengeBoss;
        private GameObject challengeEffect;
        private GameObject m_killed;
        private UILabel label_killProgress;
        private UISprite fill;

        enum ChallengeBossState
        {
            Normal,
            Challenging,
            ReadyToChallenge
        }

        void Awake()
        {
            btn_challengeBoss = MMUIHelper.FindDeepChild(gameObject, "btn_challengeBoss").gameObject;
            label_challengeBoss = MMUIHelper.FindDeepChild<UILabel>(btn_challengeBoss, "Label");
            challengeEffect = MMUIHelper.FindDeepChild(btn_challengeBoss, "btnEffect").gameObject;
            m_killed = MMUIHelper.FindDeepChild(gameObject, "mKilled").gameObject;
            label_killProgress = MMUIHelper.FindDeepChild<UILabel>(m_killed, "killProgress");
            fill = MMUIHelper.FindDeepChild<UISprite>(m_killed, "fill");

            UIEventListener.Get(btn_challengeBoss).onClick = delegate
            {
                //动作：召唤BOSS
                //动作：进入BOSS挑战场景
                IxdeZo.Utils.Singleton<StageShell>.Instance.StartBossFight();
                // Switching to Challenging at once greys the button, so it cannot be pressed twice
                // before the next RefreshState.
                SetState(ChallengeBossState.Challenging);
            };
        }

        public void RefreshState()
        {
            if (Singleton<StageManager>.Instance.mKilledInStage >= 10)
            {
                // The button is clickable only with auto-challenge off and the stage in Prepare;
                // any other case with 10 or more kills shows the greyed Challenging state.
                if (!Singleton<StageManager>.Instance.isAutoChallenge && Singleton<StageStateManager>.Instance.CurStageState == EStageState.Prepare)
                {
                    SetState(ChallengeBossState.ReadyToChallenge);
                }
                else
                {
                    SetState(ChallengeBossState.Challenging);
                }
            }
            else
            {
                SetState(ChallengeBossState.Normal);
            }
        }


        public void ShakeKillLabel()
        {
            // Rewinding before playing lets each call replay the pulse, even if the previous one
            // has not finished.
            label_killProgress.GetComponent<TweenScale>().ResetToBeginning();
            label_killProgress.GetComponent<TweenScale>().PlayForward();
        }

        private void SetState(ChallengeBossState state)
        {
            // Both parts are hidden first, so each case only turns on its own widgets.
            m_killed.SetActive(false);
            btn_challengeBoss.SetActive(false);
           
            switch (state)
            {
                case ChallengeBossState.Normal:
                    {
                        m_killed.SetActive(true);
                        label_killProgress.text = Singleton<StageManager>.Instance.mKilledInStage + "/10";
                        // Dividing by 10f keeps the division in floating point: 7 kills give
                        // "7/10" and a fill of 0.7, where integer division would give 0.
                        fill.fillAmount = Singleton<StageManager>.Instance.mKilledInStage / 10f;
                    }
                    break;
                case ChallengeBossState.ReadyToChallenge:
                    {
                        btn_challengeBoss.SetActive(true);
                        btn_challengeBoss.GetComponent<UIButton>().isEnabled = true;
                        label_challengeBoss.text = UILabelConfig.READY_TO_CHALLENGE;
                        challengeEffect.SetActive(true);
                    }
                    break;
                case ChallengeBossState.Challenging:
                    {
                        btn_challengeBoss.SetActive(true);
                        btn_challengeBoss.GetComponent<UIButton>().isEnabled = false;
                        label_challengeBoss.text = UILabelConfig.CHALLENGING;
                        challengeEffect.SetActive(false);
                    }
                    break;
            }

        }
    }

}
