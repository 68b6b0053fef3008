namespace Gameplay.NPC.AI
{
    /// <summary>
    /// A component that takes stat mods sent to it by an ability's source, such as a channelled
    /// effect ticking on its target.
    /// </summary>
    public interface IStatReceiver
    {
        void ReceiveFromSource(StatMod mod);
    }
}
