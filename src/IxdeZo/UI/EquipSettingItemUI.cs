/*
 * Drives one quality row of the auto-sell settings. SetColor binds an EquipColor and sets the tick
 * from GameSetting.EquipAutoSellData. A click flips that setting through SetDropSetting and
 * updates the tick to match. The tick shows when the stored flag is false and hides when it is
 * true.
 */
using UnityEngine;
using IxdeZo.Data;
using IxdeZo.Utils;
using FensaVel.UI;

namespace IxdeZo.UI
{
    public class EquipSettingItemUI : MonoBehaviour
    {

        private GameObject tick;

        private EquipColor thisColor;

        //------------------------------公共方法------------------------------

        void Awake()
        {
            //设置初始化状态
            LoadContent();
        }
        #region 根据提供的UI，加载需要控制的UI内容
        //根据提供的UI，加载需要控制的UI内容
        void LoadContent()
        {
            // "tick" must be a direct child, since FindChild does not search deeper levels.
            tick = transform.FindChild("tick").gameObject;
        }
        #endregion

        public void SetColor(EquipColor color)
        {
            thisColor = color;
            RefreshUI();
        }

        void RefreshUI()
        {
            if (Singleton<GameSetting>.Instance.EquipAutoSellData[thisColor])
            {
               tick.SetActive(false);
            }else
            {
               tick.SetActive(true);
            }
        }

        #region 响应UI button
        //响应UI按钮
        void OnClick()
        {
            // The flag is read fresh on each click, so the toggle starts from the current stored
            // value.
            if (Singleton<GameSetting>.Instance.EquipAutoSellData[thisColor])
            {
                Singleton<GameSetting>.Instance.SetDropSetting(thisColor, false);
                tick.SetActive(true);
            }
            else
            {
                Singleton<GameSetting>.Instance.SetDropSetting(thisColor, true);
                tick.SetActive(false);
            }
        }
        #endregion

    }
}
