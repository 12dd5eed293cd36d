/*
 * Shows a row of gem socket icons. The row either reflects the equipped item in a given equip slot
 * or shows a fixed number of empty sockets. Sockets beyond the count are deactivated, and the grid
 * is enabled at the end.
 */
using UnityEngine;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class JewelPanelHelper : MonoBehaviour
    {
        [SerializeField]
        UIGrid grid;
        [SerializeField]
        GameObject[] Jewels;

        /// <summary>
        /// The socket count comes from the current hero's item in this slot, and is 0 when no item
        /// is equipped there. Every shown socket starts with the empty sprite. Then, in the order
        /// the dictionary enumerates, each entry of EquipJewelDic[pos] recolors the next socket. A
        /// null gem keeps the empty sprite.
        /// </summary>
        public void SetJewels(EquipPos pos)
        {
            int curjewelNum = 0;
            if (User.Me.CurHero.EquipedList[pos] != null)
            {
                curjewelNum = User.Me.CurHero.EquipedList[pos].JewelNum;
            }
            int i = 0;
            foreach (GameObject jewel in Jewels)
            {
                if (i < curjewelNum)
                {
                    jewel.SetActive(true);
                    jewel.GetComponent<UISprite>().spriteName = "6.1_slot_0";
                }
                else
                {
                    jewel.SetActive(false);
                }
                i++;
            }
            var jewelDic = JewelManager.Instance.EquipJewelDic[pos];
            if (jewelDic != null)
            {
                int socketIndex = 0;
                foreach (var kv in jewelDic)
                {
                    Jewels[socketIndex].GetComponent<UISprite>().spriteName = JewelUIUtil.GetJewelslotName(kv.Value);
                    socketIndex++;
                }
            }
            grid.enabled = true;
        }

        /// <summary>
        /// Shows the first largestNum sockets as empty and hides the rest. For example, largestNum
        /// 3 with five sockets shows three of them.
        /// </summary>
        public void SetJewels(int largestNum)
        {
            int i = 0;
            foreach (GameObject jewel in Jewels)
            {
                if (i < largestNum)
                {
                    jewel.SetActive(true);
                    jewel.GetComponent<UISprite>().spriteName = "6.1_slot_0";
                }
                else
                {
                    jewel.SetActive(false);
                }
                i++;
            }
            grid.enabled = true;
        }
    }
}
