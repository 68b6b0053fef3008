/// <summary>
/// One blueprint in the fabricator's print queue and how many more prints of it are ordered.
/// </summary>
public class FabricationQueueItem
{
    public Fabricateable item;
    public int quantity;
}
