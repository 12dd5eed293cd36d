namespace FensaVel.Guider
{
    /// <summary>
    /// One row of the module unlock table: the stage that unlocks a module.
    /// </summary>
    [System.Serializable]
    public class ModuleUnlockData
    {
        public int UnlockStage;
    }
}
