using System.Collections.Generic;
using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// A sprite animation: while it runs, its UISprite shows SpriteNames one after another, each for
    /// Interval seconds; stopped, it shows the first.
    /// </summary>
    public class SimpleUIAnimation : MonoBehaviour
    {
        public List<string> SpriteNames = new List<string>();
        public float Interval = 0.2f;
        private bool _isPlaying;
        private float _time;

        public void StartAnimation()
        {
            _isPlaying = true;
            _time = 0;
        }

        public void StopAnimation()
        {
            _isPlaying = false;
            ShowFrame(0);
        }

        private void Update()
        {
            if (_isPlaying)
            {
                _time += Time.deltaTime;
                ShowFrame((int)(_time / Interval));
            }
        }

        private void ShowFrame(int index)
        {
            if (SpriteNames.Count > 0)
            {
                GetComponent<UISprite>().spriteName = SpriteNames[index % SpriteNames.Count];
            }
        }
    }
}
