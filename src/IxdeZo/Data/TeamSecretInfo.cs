using FensaVel.UI;

namespace IxdeZo.Data
{
    /// <summary>
    /// A secret realm of the team (TeamWindow): the hero fights its layers with a team mate, a
    /// layer's monsters and then its boss; the realm opens at its OpenLevel.
    /// </summary>
    public class TeamSecretInfo
    {
        public int ID;
        public string LocalTitle;
        public int OpenLevel;
        public int TotalLayer;
        public int MonsterId;
        public int BossId;
        public int MonLevel;
        public int RewardGold;
        /// <summary>
        /// The layers passed since the last reset.
        /// </summary>
        public int CurrentLayer;
        /// <summary>
        /// All its layers were passed once.
        /// </summary>
        public bool HasAllPass;

        public TeamSecretInfo()
        {
        }

        public TeamSecretInfo(SecretStageData data)
        {
            ID = data.ID;
            LocalTitle = data.Title;
            OpenLevel = data.OpenLevel;
            TotalLayer = data.TotalLayer;
            MonsterId = data.MonsterId;
            BossId = data.BossId;
            MonLevel = data.MonLevel;
            RewardGold = data.RewardGold;
        }

        public bool IsFinished
        {
            get { return CurrentLayer >= TotalLayer; }
        }

        public override string ToString()
        {
            return MMUIHelper.BuildString(LocalTitle, " ", CurrentLayer, "/", TotalLayer);
        }
    }
}
