/// <summary>
/// One weighted entry of a random pick: an id and its weight; four LocalData tables hold these.
/// </summary>
[System.Serializable]
public class RandomObject
{
    public int Id;
    public int Weight;
}
