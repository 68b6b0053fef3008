namespace Gameplay.NPC.AI
{
    public abstract partial class BaseAction
    {
        /// <summary>
        /// True once per interval: when the time has moved into another interval than the one
        /// last seen (kept in previousIntervalModule, -1 at first).
        /// </summary>
        public bool TryExecuteActionWithInterval(int timeNow, int intervalMs, ref int previousIntervalModule)
        {
            int interval = intervalMs > 0 ? timeNow / intervalMs : timeNow;
            if (interval == previousIntervalModule)
            {
                return false;
            }
            previousIntervalModule = interval;
            return true;
        }
    }
}
