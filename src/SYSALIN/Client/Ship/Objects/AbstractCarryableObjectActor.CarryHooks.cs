namespace SYSALIN.Client.Ship.Objects
{
    public abstract partial class AbstractCarryableObjectActor<T>
    {
        /// <summary>
        /// Hooks for actors whose object is picked up or put down; the base actor changes nothing
        /// when that happens, like its other lifecycle hooks.
        /// </summary>
        public virtual void OnCarried(Gameplay.Carryables.ICarrier carrier) { }

        public virtual void OnDropped(Gameplay.Carryables.ICarrier previousCarrier) { }
    }
}
