using System;
using System.Collections.Generic;
using UnityEngine;

namespace FensaVel.Helper
{
    /// <summary>
    /// A timer that counts its value down to zero or up without end, in game seconds, and runs
    /// the events set at given values as the count passes them. Running counters are ticked each
    /// frame by one hidden driver object.
    /// </summary>
    public class TimeCounter
    {
        private static CounterDriver driver;

        private CounterTypeEnum counterType;
        private float value;
        private List<CounterEvent> eventList = new List<CounterEvent>();

        /// <summary>
        /// An event of the counter: the value at which its action runs, and whether the counter
        /// stops there.
        /// </summary>
        private class CounterEvent
        {
            public float Time;
            public Action Action;
            public bool StopCounter;
        }

        /// <summary>
        /// The hidden object whose Update ticks the running counters.
        /// </summary>
        private class CounterDriver : MonoBehaviour
        {
            public List<TimeCounter> Counters = new List<TimeCounter>();

            private void Update()
            {
                // A copy, because events may start or stop counters.
                foreach (TimeCounter counter in Counters.ToArray())
                {
                    counter.Tick(UnityEngine.Time.deltaTime);
                }
            }
        }

        /// <summary>The count now (for a down counter, the seconds left).</summary>
        public float CurValue
        {
            get { return value; }
        }

        public static TimeCounter NewCounter(CounterTypeEnum type, string name = null)
        {
            TimeCounter counter = new TimeCounter();
            counter.counterType = type;
            return counter;
        }

        public void SetValue(float startValue, bool isStart = false)
        {
            value = startValue;
        }

        public void ClearEventList()
        {
            eventList.Clear();
        }

        /// <summary>
        /// Runs action when the count reaches time. With stopCounter the counter stops there; a
        /// down counter stops at zero anyway.
        /// </summary>
        public void AddCounterEvent(float time, Action action, bool stopCounter)
        {
            eventList.Add(new CounterEvent { Time = time, Action = action, StopCounter = stopCounter });
        }

        public void Start(bool isRestart = false)
        {
            if (driver == null)
            {
                GameObject go = new GameObject("TimeCounterDriver");
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<CounterDriver>();
            }
            if (!driver.Counters.Contains(this))
            {
                driver.Counters.Add(this);
            }
        }

        public void Stop()
        {
            if (driver != null)
            {
                driver.Counters.Remove(this);
            }
        }

        private void Tick(float deltaTime)
        {
            float oldValue = value;
            bool isDown = counterType == CounterTypeEnum.Down;
            value = isDown ? Mathf.Max(0f, value - deltaTime) : value + deltaTime;
            bool stop = isDown && value <= 0f;
            foreach (CounterEvent item in eventList.ToArray())
            {
                bool passed = isDown ? item.Time < oldValue && item.Time >= value : item.Time > oldValue && item.Time <= value;
                if (passed)
                {
                    item.Action();
                    stop |= item.StopCounter;
                }
            }
            if (stop)
            {
                Stop();
            }
        }
    }
}
