using System;

namespace FensaVel.Guider
{
    /// <summary>
    /// 步骤数据
    /// </summary>
    [Serializable]
    public class StepData
    {
        /// <summary>
        /// 步骤编号
        /// </summary>
        public int StepId;
        /// <summary>
        /// 需要显示的按钮名字
        /// </summary>
        public string ButtonNames;
        /// <summary>
        /// 这一步所对应的预设路径，例如：Guider/item/xxx
        /// </summary>
        public string PrefabPath;
        /// <summary>
        /// 该步骤在引导中的步骤Id
        /// </summary>
        public int StepIdInGuider;
    }
}
