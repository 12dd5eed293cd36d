/*
 * Scrolls an adventure background to the left as the player advances, using two copies of one
 * texture side by side. The current map is tweened, and the next map is pinned MapWidth to its
 * right on every update. When the next map reaches the swap position, the two maps trade roles, so
 * the strip never runs out.
 */
using DG.Tweening;
using FensaVel.UI;
using UnityEngine;
using XLua;

namespace IxdeZo.UI {
    [Hotfix]
    [LuaCallCSharp(GenFlag.No)]
    public class MapMoveController : MonoBehaviour {

        public static int MapWidth = 1400;
        public static int GridSpd = -35;

        private Transform _curMap;
        private Transform _nextMap;
        private int[] _gridRoute;
        private int _routeIndex;
        private Tween _cachedTween;
        private int _swapValue;

        private void Awake() {
            LoadContent();
            // Home x for the current map and the swap position, taken from UIAdjust for the values
            // -360 and -480.
            _swapValue = (int)UIAdjust.GetAdjustValue(-360f, -480f);
        }

        public void SetMapBg(string mapName) {
            if (_curMap.GetComponent<UITexture>().mainTexture.name == mapName) {
                return;
            }
            _curMap.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("NewResource/UITexture/Adventure/" + mapName);
            _nextMap.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("NewResource/UITexture/Adventure/" + mapName);
        }

        private void LoadContent() {
            _curMap = MMUIHelper.FindDeepChild(this.gameObject, "map1");
            _nextMap = MMUIHelper.FindDeepChild(this.gameObject, "map2");
        }

        public void RefreshLocation() {
            if (_cachedTween != null) {
                _cachedTween.Kill();
            }
            _curMap.transform.localPosition = new Vector3(_swapValue, 91, 0);
            _nextMap.localPosition = new Vector3(_swapValue + MapWidth, 91, 0);
        }

        public void Move(int gridNum) {
            // Example: at x = -360, Move(4) tweens to -360 + 4 × -35 = -500 over 0.5 × 4 = 2
            // seconds at constant speed.
            _cachedTween = _curMap.DOLocalMoveX(_curMap.localPosition.x + gridNum * GridSpd, 0.5f * gridNum)
                .OnUpdate(OnMapMove).OnComplete(() => {
                    CheckEdge();
                }).SetEase(Ease.Linear);
        }

        public void Move(int[] gridNumGroup) {
            _gridRoute = gridNumGroup;
            _routeIndex = 0;
            GroupMoving();
        }

        /// <summary>
        /// Runs one route leg per tween. Each completion advances the index, checks for a swap and
        /// starts the next leg from wherever the map ended. It stops once the index passes the end
        /// of the array.
        /// </summary>
        private void GroupMoving() {
            if (_routeIndex < _gridRoute.Length) {
                _cachedTween = _curMap.DOLocalMoveX(_curMap.localPosition.x + _gridRoute[_routeIndex] * GridSpd,
                    0.5f * _gridRoute[_routeIndex])
                    .OnUpdate(OnMapMove).OnComplete(() => {
                        _routeIndex++;
                        CheckEdge();
                        GroupMoving();
                    }).SetEase(Ease.Linear);
            }
        }

        private void OnMapMove() {
            _nextMap.localPosition = new Vector3(_curMap.localPosition.x + MapWidth, _curMap.localPosition.y, 0);
        }

        /// <summary>
        /// With a swap position of -360, the next map starts at 1040 and reaches -360 after 40
        /// grids (1400 units). It then becomes the current map, and the old one is placed 1400 to
        /// its right.
        /// </summary>
        private void CheckEdge() {
            if (_nextMap.localPosition.x <= _swapValue) {
                Transform temp = _curMap;
                _curMap = _nextMap;
                _nextMap = temp;
                _nextMap.localPosition = new Vector3(_curMap.localPosition.x + MapWidth, _curMap.localPosition.y, 0);
            }
        }
    }
}
