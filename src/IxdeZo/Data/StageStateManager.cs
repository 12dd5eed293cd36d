namespace IxdeZo.Data
{
    /// <summary>
    /// The battle field's state; StageShell sets it as fights start and end.
    /// </summary>
    public class StageStateManager : Singleton<StageStateManager>
    {
        public EStageState CurStageState;
    }
}
