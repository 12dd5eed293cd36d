namespace IxdeZo.Misc
{
    /// <summary>
    /// The pool of the battle's effect objects (hits, buffs, drops), whose prefabs lie under Fx/.
    /// </summary>
    public class FxObjectLib : GameObjectLib<FxObjectLib>
    {
        protected override string Folder
        {
            get { return "Fx/"; }
        }
    }
}
