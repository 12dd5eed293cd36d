/*
 * Serializable record pairing an attribute quality type string with its bonus value.
 */
using System;
namespace IxdeZo.Data
{
    [Serializable]
    public class PetAttriPowerData
    {
        public string AttriQualityType;//属性品质
        public int Value;//属性加成值
    }
}
