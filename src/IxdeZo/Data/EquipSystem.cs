/*
 * Plain serializable records for refining one equipment position. RefineAttriSaveData holds a
 * player's progress on a position, and RefineAttriData holds one config row: a level cap and a set
 * of float stat values.
 */
using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace IxdeZo.Data
{
    /// <summary>
    /// 单部位的数值修炼信息
    /// </summary>
    [Serializable]
    public class RefineAttriSaveData
    {
        public string Position;                     //修炼部位

        public int CurrentLevel;                    //某部位数值当前等级

        public int CurrentRank;                     //某部位数值当前阶位
    }

    /// <summary>
    /// 单部位修炼的数值数据
    /// </summary>
    [Serializable]
    public class RefineAttriData
    {
        public string Position;             //修炼部位

        public int LimitLevel;              //部位修炼当前阶位的修炼等级上限

        /// <summary>
        /// Twelve float stat fields follow; CriticalRate is the one stat among them that GetPoint's
        /// weighted sum does not include.
        /// </summary>
        public float HP;

        public float PhyAttack;

        public float MagAttack;

        public float Critical;

        public float CriticalRate;

        public float Armour;

        public float MagicRes;

        public float Dodge;

        public float Hit;

        public float Tenacity;

        public float Arp;

        public float Mgp;
    }
}
