using System;
namespace IxdeZo.Data
{
    /// <summary>
    /// Serializable, so Unity and .NET serializers can read and write these public fields.
    /// </summary>
    [Serializable]//升階
    public class PetUpData
    {
        public int Id;//id
        public int CurLevel;//當前等級
        public int NeedNum;//需求的空白符數量
    }
}
