// Stand-in for DOTween's tweens (DG.Tweening): a value carried to its end over frame time, with its callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>The eases that the game asks for; Linear is how every tween here runs.</summary>
    public enum Ease { Linear }

    /// <summary>
    /// From the next frame on it carries its value from where it then is to the end value by Time.deltaTime,
    /// calling OnUpdate each step, and OnComplete when it is there. It stops if its target is destroyed.
    /// </summary>
    public class Tween
    {
        private readonly UnityEngine.Object _target;
        private readonly Func<float> _getter;
        private readonly Action<float> _setter;
        private readonly float _end;
        private readonly float _duration;
        private readonly int _createdFrame = Time.frameCount;
        private float _start;
        private float _elapsed;
        private bool _started;
        private bool _alive = true;
        private TweenCallback _onUpdate;
        private TweenCallback _onComplete;

        internal Tween(UnityEngine.Object target, Func<float> getter, Action<float> setter, float end, float duration)
        {
            _target = target;
            _getter = getter;
            _setter = setter;
            _end = end;
            _duration = duration;
            DOTweenComponent.Add(this);
        }

        public Tween OnUpdate(TweenCallback action) { _onUpdate = action; return this; }
        public Tween OnComplete(TweenCallback action) { _onComplete = action; return this; }
        public Tween SetEase(Ease ease) { return this; }

        /// <summary>Stops the tween where it is; with complete, it goes to its end and calls OnComplete first.</summary>
        public void Kill(bool complete = false)
        {
            if (!_alive) return;
            _alive = false;
            if (!complete) return;
            _setter(_end);
            if (_onComplete != null) _onComplete();
        }

        /// <summary>One frame of the tween; false once it is over.</summary>
        internal bool Step(float deltaTime)
        {
            if (!_alive || _target == null) return false;
            if (Time.frameCount == _createdFrame) return true;
            if (!_started)
            {
                _start = _getter();
                _started = true;
            }
            _elapsed += deltaTime;
            float t = _duration > 0f ? Mathf.Clamp01(_elapsed / _duration) : 1f;
            _setter(_start + (_end - _start) * t);
            if (_onUpdate != null) _onUpdate();
            if (t < 1f) return true;
            _alive = false;
            if (_onComplete != null) _onComplete();
            return false;
        }
    }

    /// <summary>The hidden object whose Update, run by the frame loop, advances every running tween.</summary>
    internal class DOTweenComponent : MonoBehaviour
    {
        private static DOTweenComponent _instance;
        private readonly List<Tween> _tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (_instance == null) _instance = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            _instance._tweens.Add(tween);
        }

        private void Update()
        {
            foreach (var tween in _tweens.ToArray())
                if (!tween.Step(Time.deltaTime)) _tweens.Remove(tween);
        }
    }
}
