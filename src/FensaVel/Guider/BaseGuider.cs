using System;
using System.Collections.Generic;

namespace FensaVel.Guider
{
    /// <summary>
    /// The base of the tutorial guiders (first-open, soft and event-triggered guides): its steps,
    /// run one after another; the guider ends when its last step ends.
    /// </summary>
    public abstract class BaseGuider
    {
        public int GuiderId;
        public int Priority;
        public GuiderTag Tag;
        public GuiderType GType;
        public List<StepInfo> StepList = new List<StepInfo>();

        private GuiderEndDelegate _onEnd;
        private int _current;

        /// <summary>
        /// The steps named by their StepIds ("1,2"), from the step table, in that order.
        /// </summary>
        protected void ResolveStepData(string stepList)
        {
            foreach (string id in stepList.Split(','))
            {
                StepData data = MonoSingleton<LocalData>.Instance.StepDataList.Find(s => s.StepId == int.Parse(id));
                StepList.Add(new StepInfo(data) { BelongedGuider = this });
            }
        }

        public void Start(GuiderEndDelegate onEnd)
        {
            _onEnd = onEnd;
            _current = 0;
            StepList[_current].Start(OnStepEnd);
        }

        private void OnStepEnd(StepInfo step)
        {
            _current++;
            if (_current < StepList.Count)
            {
                StepList[_current].Start(OnStepEnd);
            }
            else if (_onEnd != null)
            {
                _onEnd(this);
            }
        }
    }

    /// <summary>
    /// A guide that runs when its window is first opened.
    /// </summary>
    public class FirstOpenGuider : BaseGuider
    {
        public string WindowName;

        public FirstOpenGuider(FirstOpenGuiderData data)
        {
            GuiderId = data.GuiderId;
            Priority = data.Priority;
            WindowName = data.WindowName;
            Tag = (GuiderTag)Enum.Parse(typeof(GuiderTag), data.Tag);
            ResolveStepData(data.StepList);
            GType = GuiderType.FirstOpen;
        }
    }

    /// <summary>
    /// A guide that runs when its event is cast; each step waits until its window is ready for it.
    /// </summary>
    public class EventTriggerGuider : BaseGuider
    {
        public string EventType;
        public string EventKey;

        public EventTriggerGuider(EventTriggerGuiderData data)
        {
            GuiderId = data.GuiderId;
            Priority = data.Priority;
            EventType = data.EventType;
            EventKey = data.EventKey;
            Tag = (GuiderTag)Enum.Parse(typeof(GuiderTag), data.Tag);
            ResolveStepData(data.StepList);
            GType = GuiderType.EventTrigger;
        }
    }
}
