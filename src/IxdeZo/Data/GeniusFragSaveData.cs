using System;

namespace IxdeZo.Data
{
    /// <summary>
    /// A saved count of a hero's fragments of one genius.
    /// </summary>
    [Serializable]
    public class GeniusFragSaveData
    {
        public int Id;
        public int Num;

        public GeniusFragSaveData()
        {
        }

        public GeniusFragSaveData(int id, int num)
        {
            Id = id;
            Num = num;
        }
    }
}
