namespace IxdeZo.Data
{
    /// <summary>
    /// One row of the pet drawing item table: a slot of the draw wheel (Id 1, 2 ... in wheel
    /// order) and the weight with which a draw lands on it.
    /// </summary>
    [System.Serializable]
    public class PetDrawingItemData
    {
        public int Id;
        public int Weight;
    }
}
