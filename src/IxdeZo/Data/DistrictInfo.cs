namespace IxdeZo.Data
{
    /// <summary>
    /// One game server district: its id, its name and the address of its server.
    /// </summary>
    public class DistrictInfo
    {
        public int DisId;

        public string DisName;

        public string DisUrl;
    }
}
