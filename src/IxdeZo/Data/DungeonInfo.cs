/*
 * Turns one dungeon table row into the object the windows and the fight use. The plain fields are
 * copied, and the two parallel drop lists are joined into a map from item to chance.
 * GetDungeonBoss asks MonsterManager for a monster copy by BossId on every call.
 */
using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// One level (tier) of a dungeon, as the dungeon windows show it and its boss fight uses it.
    /// </summary>
    public class DungeonInfo
    {
        public int DungeonId;
        public int LevelId;
        public int UnlockStageId;
        public string LocalName;
        public int BossId;
        public int BossLevel;
        public string ModelName;
        public Dictionary<ItemInfo, float> ItemDropChanceDic = new Dictionary<ItemInfo, float>();

        public DungeonInfo(DungeonData data)
        {
            DungeonId = data.ID;
            LevelId = data.LevelId;
            UnlockStageId = data.UnlockStage;
            LocalName = data.Name;
            BossId = data.BossId;
            BossLevel = data.BossLevel;
            ModelName = data.ModelName;
            for (int i = 0; i < data.DropItemIdList.Count; i++)
            {
                // The two lists are paired by index. ItemManager's items must already be loaded.
                // An id missing from AllItemDic throws, and so does a chance list shorter than the
                // id list. If an item id repeats, its last chance wins.
                ItemDropChanceDic[Singleton<ItemManager>.Instance.AllItemDic[data.DropItemIdList[i]]] = data.DropChanceList[i];
            }
        }

        public MonsterInfo GetDungeonBoss()
        {
            return Singleton<MonsterManager>.Instance.GetMonsterCopyByID(BossId);
        }
    }
}
