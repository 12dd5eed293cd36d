/*
 * Builds a soft guider from its serialized data. It copies the trigger stage, id, priority and
 * related page, parses the tag text into a GuiderTag, resolves the step list and marks the type as
 * Soft.
 */
using System;

namespace FensaVel.Guider
{
    /// <summary>
    /// 软引导
    /// </summary>
    public class SoftGuider : BaseGuider
    {
        /// <summary>
        /// 软引导触发时阶段
        /// </summary>
        public int TriggerStage;
        /// <summary>
        /// 关联页面
        /// </summary>
        public string RelateKeyPage;
        /// <summary>
        /// 软引导构造函数
        /// </summary>
        /// <param name="sgData">软引导数据</param>
        public SoftGuider(SoftGuiderData sgData)
        {
            TriggerStage = sgData.TriggerStage;
            GuiderId = sgData.GuiderId;
            Priority = sgData.Priority;
            RelateKeyPage = sgData.RelateKeyPage;
            // Enum.Parse matches case-sensitively and throws if the tag text names no GuiderTag
            // member.
            Tag = (GuiderTag)Enum.Parse(typeof(GuiderTag), sgData.Tag);
            ResolveStepData(sgData.StepList);
            GType = GuiderType.Soft;
        }
    }
}
