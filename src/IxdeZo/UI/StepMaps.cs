/*
 * Fills one track strip with up to 20 grid widgets for a given group of adventure grids. Widgets
 * are instantiated the first time the strip has no children and are reused afterwards. A group
 * index of 5 or more hides every child instead.
 */
using System.Collections.Generic;
using IxdeZo.Data;
using UnityEngine;
using XLua;

namespace IxdeZo.UI
{
    [LuaCallCSharp, XLua.Hotfix(HotfixFlag.Stateless)]
    public class StepMaps : MonoBehaviour
    {
        [SerializeField]
        private UIStepGrid _stepGridPrefab;

        private UIStepGrid[] _stepGrids;

        public void RefreshGrids(int index)
        {
            if (index >= 5)
            {
                this.SetGridsShow(false);
            }
            else
            {
                this.SetGridsShow(true);
                this.CreateGrids();
                List<AdventureGrid> gridGroups = Singleton<AdventureManager>.Instance.CurMap.GetGridGroups(index);
                // The loop stops at whichever is shorter, the 20 slots or the group's grid list;
                // slots past the end of the list keep whatever they showed before.
                for (int i = 0; i < this._stepGrids.Length; i++)
                {
                    if (i >= gridGroups.Count)
                    {
                        break;
                    }
                    this._stepGrids[i].SetGridInfo(gridGroups[i]);
                }
            }
        }

        private void SetGridsShow(bool isShow)
        {
            for (int i = 0; i < base.transform.childCount; i++)
            {
                base.transform.GetChild(i).gameObject.SetActive(isShow);
            }
        }

        private void CreateGrids()
        {
            if (base.transform.childCount == 0)
            {
                this._stepGrids = new UIStepGrid[20];
                for (int i = 0; i < this._stepGrids.Length; i++)
                {
                    UIStepGrid uistepGrid = UnityEngine.Object.Instantiate<UIStepGrid>(this._stepGridPrefab);
                    uistepGrid.transform.SetParent(base.transform);
                    // Slot i sits at 60 + 100·i, matching GridLength 100, so slot 19 is at 1960
                    // within the 2000-wide strip.
                    uistepGrid.transform.localPosition = new Vector3((float)(60 + i * 100), -51.5f, 0f);
                    uistepGrid.transform.localScale = Vector3.one;
                    this._stepGrids[i] = uistepGrid;
                }
            }
        }
    }
}
