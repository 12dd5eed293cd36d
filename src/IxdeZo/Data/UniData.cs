namespace IxdeZo.Data
{
    /// <summary>
    /// The data prefab LocalData/UniData: settings of the whole game, set on the prefab.
    /// </summary>
    public class UniData : MonoSingleton<UniData>
    {
        /// <summary>
        /// Whether the server signs its messages, so that their signatures are checked.
        /// </summary>
        public bool EnableSecureConnection;

        /// <summary>
        /// The name of the server's time zone, shown after the server time.
        /// </summary>
        public string TimeZoneStr;

        /// <summary>
        /// The highest stage a hero must have cleared to join the guild battle.
        /// </summary>
        public int GuildBattleNeedMaxStage;

        /// <summary>
        /// The most friends that a hero may have.
        /// </summary>
        public int FriendLimit;

        /// <summary>
        /// The level from which a hero may chat.
        /// </summary>
        public int MinChatLevel;

        /// <summary>
        /// The friend coins that one friend's gift brings.
        /// </summary>
        public int SendFriendCoinNumOnce;

        /// <summary>
        /// Whether the settings offer logging out.
        /// </summary>
        public bool IsLogoutOpen;

        /// <summary>
        /// The red packs: the diamonds each size hands out, into how many shares, and the VIP
        /// level that sending it needs.
        /// </summary>
        public int RedPack_S_TotalDiamond;
        public int RedPack_S_TotalNum;
        public int RedPack_S_NeedVIPLevel;
        public int RedPack_M_TotalDiamond;
        public int RedPack_M_TotalNum;
        public int RedPack_M_NeedVIPLevel;
        public int RedPack_L_TotalDiamond;
        public int RedPack_L_TotalNum;
        public int RedPack_L_NeedVIPLevel;

        /// <summary>
        /// The adventure: the most throws held, the seconds that one throw takes to come back, the
        /// diamonds of a special throw, of a won event bought (or a missed one played) and of a
        /// diamond grid.
        /// </summary>
        public int MaxThrowTime;
        public int ThrowRecoverSeconds;
        public int SpecialThrowPrice;
        public int AdvAutuWinPrice;
        public int AdvDiamondNum;

        /// <summary>
        /// The pet draw wheel's diamond prices of one draw and of ten.
        /// </summary>
        public int PetDrawingOncePrice;
        public int PetDrawingTencePrice;
    }
}
