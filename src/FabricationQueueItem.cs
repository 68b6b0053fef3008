/// <summary>
/// One blueprint waiting in the fabricator's queue, with how many of it are queued.
/// </summary>
public class FabricationQueueItem
{
    public Fabricateable item;
    public int quantity;
}
