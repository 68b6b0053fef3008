using SYSALIN.Client.Player.Interactions;

/// <summary>
/// The context shown for a blueprint in the fabricator's socket: its name and its alloy cost.
/// </summary>
public class FabricateableContextViewModel : ContextInfoViewModel
{
    public readonly Fabricateable Fabricateable;

    public FabricateableContextViewModel(Fabricateable fabricateable)
    {
        Fabricateable = fabricateable;
        if (fabricateable == null)
        {
            return;
        }

        Header = fabricateable.name;
        Body = fabricateable.Cost + " Alloy";
        _assetGuid = fabricateable.assetGuid;
    }
}
