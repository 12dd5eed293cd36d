/*
 * Builds one MonsterInfo per monster table row and hands out copies by ID, so callers change
 * copies rather than the held entries.
 */
using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The monsters of the monster table.
    /// </summary>
    public class MonsterManager : Singleton<MonsterManager>
    {
        public List<MonsterInfo> MonsterList = new List<MonsterInfo>();

        [SingletonData("Init")]
        public override void InitLocalData()
        {
            MonoSingleton<LocalData>.Instance.MonsterDataList.ForEach(data => MonsterList.Add(new MonsterInfo(data)));
        }

        public MonsterInfo GetMonsterCopyByID(int id)
        {
            // With an unknown ID, Find returns null and GetCopy throws; with duplicate IDs, the
            // first entry wins.
            return MonsterList.Find(m => m.ID == id).GetCopy();
        }
    }
}
