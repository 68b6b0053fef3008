namespace ResourceAssets
{
    /// <summary>
    /// A one-shot event: EventDone turns true once, when the loads it waits for have finished.
    /// </summary>
    public class AssetLoadEvent
    {
        public bool EventDone { get; private set; }

        public void Done()
        {
            EventDone = true;
        }
    }
}
