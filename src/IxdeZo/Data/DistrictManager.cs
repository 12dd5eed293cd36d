using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The game server districts: the list the player chooses from and the chosen one.
    /// </summary>
    public static class DistrictManager
    {
        public static List<DistrictInfo> DistrictList = new List<DistrictInfo>();

        public static DistrictInfo CurDistrict;

        /// <summary>
        /// True while this version of the game is in a store's review; it then plays on the review
        /// server.
        /// </summary>
        public static bool IsInReview;
    }
}
