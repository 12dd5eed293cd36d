/*
 * Shows only the amount of a reward, on the label_num child. The reward type and icon are never
 * read, and a missing label leaves the item unchanged.
 */
using IxdeZo.Data;
using UnityEngine;
using FensaVel.UI;

namespace IxdeZo.UI
{
    public class DiamondActivityItemUI : MonoBehaviour,IRewardSet
    {
        UILabel label_num;

        void Awake()
        {
            LoadContent();
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// Kept so RefreshUI can be called again later. Only its Value is used.
        /// </summary>
        CommonRewardData thisCommonReward;
        public void SetThisRewardInfo(CommonRewardData reward)
        {
            thisCommonReward = reward;
            RefreshUI();
        }

        public void LoadContent()
        {
            label_num = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_num");
        }

        public void RefreshUI()
        {
            if(label_num != null)
            {
                label_num.text = MMUIHelper.BuildString("x", thisCommonReward.Value);
            }
        }
    }
}
