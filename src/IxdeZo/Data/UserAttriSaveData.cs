using System;

namespace IxdeZo.Data
{
    /// <summary>
    /// A hero's saved base attributes (the points given to each).
    /// </summary>
    [Serializable]
    public class UserAttriSaveData
    {
        public float Strength;
        public float Agility;
        public float Intelligence;
        public float Spirit;
        public float Stamina;
        public float Luck;
    }
}
