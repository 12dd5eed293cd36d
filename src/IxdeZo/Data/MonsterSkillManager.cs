using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The monsters' skills of the monster skill table, by ID.
    /// </summary>
    public class MonsterSkillManager : Singleton<MonsterSkillManager>
    {
        public Dictionary<int, MonsterSkillData> MSkillDic = new Dictionary<int, MonsterSkillData>();

        [SingletonData("Init")]
        public override void InitLocalData()
        {
            MonoSingleton<LocalData>.Instance.MonsterSkillDataList.ForEach(data => MSkillDic[data.ID] = data);
        }
    }
}
