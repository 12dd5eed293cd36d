namespace IxdeZo.Data
{
    /// <summary>
    /// A friend's likability as the share (0 to 1) that a team mate adds to the team's attributes.
    /// </summary>
    public static class LikabilityHelper
    {
        /// <summary>
        /// Each hundred likability adds one percent, up to twenty.
        /// </summary>
        public static float LikabilityToPro(int likability)
        {
            return System.Math.Min(likability / 10000f, 0.2f);
        }
    }
}
