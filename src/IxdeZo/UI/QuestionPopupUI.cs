/*
 * Shows a three-choice quiz from an adventure event and settles it once. Opening the window reads
 * the question and its cached event from the hashtable. Picking an answer, or paying diamonds for
 * the right one, asks AdventureManager for the reward, marks the chosen button right or wrong,
 * finishes the event and starts a 1.5 second countdown. When the countdown ends, an Adventure
 * QuestionOver message reaches this window's own listener, which closes the window and shows the
 * cached reward. A NextEvent message follows if more cached events remain.
 */
using System.Collections;
using IxdeZo.Data;
using FensaVel.Helper;
using FensaVel.UI;
using UnityEngine;
using XLua;

namespace IxdeZo.UI
{
    [Hotfix]
    [LuaCallCSharp(GenFlag.No)]
    public class QuestionPopupUI : MMUIBaseWindow
    {
        private UILabel _question;
        private GameObject _btn_answer_a;
        private GameObject _btn_answer_b;
        private GameObject _btn_answer_c;
        private GameObject _btn_answer_right;
        private UILabel _answer_a;
        private UILabel _answer_b;
        private UILabel _answer_c;
        private GameObject _ans_right;
        private GameObject _ans_wrong;
        private GameObject _btn_close;
        private UILabel _autoWinPrice;
        private AdvQuestionInfo _questionInfo;
        private CommonRewardData _cachedReward;
        private TimeCounter _timeCounter;
        private CachedAdvEvent _cachedEvent;

        /// <summary>
        /// Set on the first answer and cleared only when a question is loaded. While set, it blocks
        /// further answers, the diamond purchase and the close button until the countdown closes
        /// the popup.
        /// </summary>
        private bool _isAnswered = false;

        public override void LoadContent()
        {
            base.LoadContent();
            _question =
                MMUIHelper.FindDeepChild<UILabel>(this.gameObject, "label_question");
            _btn_answer_a = MMUIHelper.FindDeepChild(this.gameObject, "ans_a").gameObject;
            _btn_answer_b = MMUIHelper.FindDeepChild(this.gameObject, "ans_b").gameObject;
            _btn_answer_c = MMUIHelper.FindDeepChild(this.gameObject, "ans_c").gameObject;
            _btn_answer_right = MMUIHelper.FindDeepChild(this.gameObject, "btn_autoWin").gameObject;
            _answer_a = MMUIHelper.FindDeepChild<UILabel>(_btn_answer_a, "label_answer_a");
            _answer_b = MMUIHelper.FindDeepChild<UILabel>(_btn_answer_b, "label_answer_b");
            _answer_c = MMUIHelper.FindDeepChild<UILabel>(_btn_answer_c, "label_answer_c");
            _ans_right = MMUIHelper.FindDeepChild(this.gameObject, "ans_right").gameObject;
            _ans_wrong = MMUIHelper.FindDeepChild(this.gameObject, "ans_wrong").gameObject;
            _btn_close = MMUIHelper.FindDeepChild(this.gameObject, "btn_close").gameObject;
            _autoWinPrice = MMUIHelper.FindDeepChild<UILabel>(_btn_answer_right, "valueLabel");
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            UIEventListener.Get(_btn_answer_a).onClick = (a) => { ChooseAnswer("A"); };
            UIEventListener.Get(_btn_answer_b).onClick = (a) => { ChooseAnswer("B"); };
            UIEventListener.Get(_btn_answer_c).onClick = (a) => { ChooseAnswer("C"); };
            UIEventListener.Get(_btn_answer_right).onClick = AutoWinAnswer;
            UIEventListener.Get(_btn_close).onClick = Close;
            // The price label is written only here, so it reflects the price at initialization.
            _autoWinPrice.text = MonoSingleton<UniData>.Instance.AdvAutuWinPrice.ToString();
        }

        public override void OnWindowOpen(
            Hashtable hash,
            MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            // Both entries are read with as, so a missing or wrongly typed value becomes null.
            // RefreshQuestion then reads _questionInfo directly.
            _questionInfo = hash["QuestionInfo"] as AdvQuestionInfo;
            _cachedEvent = hash["CachedEvent"] as CachedAdvEvent;
            _ans_right.SetActive(false);
            _ans_wrong.SetActive(false);
            RefreshQuestion();
        }

        public override void InitEventListener()
        {
            Singleton<MessageManager>.Instance.AddListener(DataEventHandler, "Adventure");
        }

        /// <summary>
        /// Receives every Adventure message but acts only on QuestionOver, which QuestionOver below
        /// casts after the countdown. ChooseAnswer sets _cachedReward before that countdown starts.
        /// </summary>
        private void DataEventHandler(string key, Hashtable hash)
        {
            if (key == "QuestionOver") {
                _ans_right.SetActive(false);
                _ans_wrong.SetActive(false);
                Singleton<MMUIManager>.Instance.CloseWindow("QuestionPopup");
                RewardHelper.ShowCommonRewardPopup(_cachedReward);
            }
        }

        private void RefreshQuestion()
        {
            _isAnswered = false;
            _question.text = _questionInfo.Question;
            _answer_a.text = _questionInfo.Answer_A;
            _answer_b.text = _questionInfo.Answer_B;
            _answer_c.text = _questionInfo.Answer_C;
        }

        private void ChooseAnswer(string answer)
        {
            if (_isAnswered) {
                return;
            }
            _isAnswered = true;
            // The reward is requested with the chosen letter before any marker shows.
            // DataEventHandler later displays whatever this returns, whether the answer was right
            // or wrong.
            _cachedReward = Singleton<AdventureManager>.Instance.CheckQuestionReward(answer, _questionInfo);
            if (_questionInfo.RightAnswer == answer) {
                _ans_right.SetActive(true);
                _ans_wrong.SetActive(false);
                SetAnswerPos(answer, _ans_right.transform);
            }
            else {
                _ans_right.SetActive(false);
                _ans_wrong.SetActive(true);
                SetAnswerPos(answer, _ans_wrong.transform);
            }
            // The countdown starts before FinishEvent. The window stays open with the marker
            // visible until the countdown reaches zero.
            RefreshCounter();
            Singleton<AdventureManager>.Instance.FinishEvent(_cachedEvent);
        }

        private void AutoWinAnswer(GameObject btn)
        {
            if (_isAnswered) {
                return;
            }
            // Example: with a price of 50 and 40 diamonds, the message shows and nothing is spent.
            // With 60 diamonds, the balance drops to 10 and the right answer is chosen as if it
            // had been clicked.
            if (User.Me.CurHero.Diamond < MonoSingleton<UniData>.Instance.AdvAutuWinPrice) {
                MessageHelper.ShowShortMessage(LocalizationHelper.FormatString("LOCAL_TEXT_CS_437"));
                return;
            }
            User.Me.CurHero.Diamond -= MonoSingleton<UniData>.Instance.AdvAutuWinPrice;
            ChooseAnswer(_questionInfo.RightAnswer);
        }

        /// <summary>
        /// Moves the right or wrong marker onto the clicked button. Any letter other than A, B or C
        /// leaves the marker where it was.
        /// </summary>
        private void SetAnswerPos(string answer, Transform trans)
        {
            switch (answer) {
                case "A":
                    trans.localPosition = _btn_answer_a.transform.localPosition;
                    break;
                case "B":
                    trans.localPosition = _btn_answer_b.transform.localPosition;
                    break;
                case "C":
                    trans.localPosition = _btn_answer_c.transform.localPosition;
                    break;
            }
        }

        private void RefreshCounter()
        {
            // Each answer builds a fresh down counter that calls QuestionOver when 1.5 seconds
            // have run out.
            _timeCounter = TimeCounter.NewCounter(CounterTypeEnum.Down);
            _timeCounter.ClearEventList();
            _timeCounter.AddCounterEvent(0, QuestionOver, true);
            _timeCounter.SetValue(1.5f);
            _timeCounter.Start();
        }

        private void QuestionOver()
        {
            Singleton<MessageManager>.Instance.CastEvent("Adventure", "QuestionOver");
            // NextEvent is cast only while AdventureManager still holds cached events, so the last
            // question ends with just the reward popup.
            if (Singleton<AdventureManager>.Instance.CachedEventList.Count > 0) {
                Singleton<MessageManager>.Instance.CastEvent("Adventure", "NextEvent");
            }
        }

        /// <summary>
        /// Ignored once an answer is chosen. Closing without an answer leaves the event unfinished
        /// and casts RefreshCachedEvents instead.
        /// </summary>
        private void Close(GameObject btn)
        {
            if (_isAnswered) {
                return;
            }
            Singleton<MMUIManager>.Instance.CloseWindow("QuestionPopup");
            Singleton<MessageManager>.Instance.CastEvent("Adventure", "RefreshCachedEvents");
        }
    }
}
