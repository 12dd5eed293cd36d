using UnityEngine;

namespace IxdeZo.UI
{
    /// <summary>
    /// A hero's name on a list row: the name and level on its label.
    /// </summary>
    public class HeroNameUI : MonoBehaviour
    {
        public void RefreshName(string heroName, int rebornLevel, int cardType, int level)
        {
            GetComponent<UILabel>().text = heroName + " Lv" + level;
        }
    }
}
