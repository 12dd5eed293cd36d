/*
 * Holds one map page of up to seven stage slots and fills them from that page's stage list.
 * MapItemData carries the list through the loop scroll view to SetMapItemInfo.
 */
using System.Collections.Generic;
using FensaVel.UI;
using UnityEngine;

using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class MapItemUI : MonoBehaviour
    {
        private List<GameObject> stageList = new List<GameObject>();

        void Awake()
        {
            LoadContent();
        }

        //1~7关卡
        void LoadContent()
        {
            // Slots are looked up as stage1 to stage7 and kept in that order, so index i shows the
            // page's i-th stage.
            for (int i = 1; i <= 7; i++)
            {
                GameObject stage = MMUIHelper.FindDeepChild(gameObject, "stage" + i).gameObject;
                stageList.Add(stage);
            }
        }

        public void SetMapItemInfo(List<StageInfo> stageDataList)
        {
            for (int i = 0; i < stageList.Count; i++)
            {
                // A shorter last page hides its unused slots, and a page reused for a full list
                // shows them again.
                if (i < stageDataList.Count)
                {
                    stageList[i].SetActive(true);
                    stageList[i].GetComponent<StageItemUI>().SetStageInfo(stageDataList[i]);
                }
                else
                    stageList[i].SetActive(false);
            }
        }

        public class MapItemData : LoopItemData
        {
            public List<StageInfo> StageList;

            public MapItemData(List<StageInfo> sList)
            {
                StageList = sList;
            }
        }
    }
}
