using ResourceAssets;

public partial class ContextHoverData
{
    public EContextInteractionType InteractionType;

    public ContextHoverData()
    {
    }

    /// <summary>
    /// The tooltip data of an asset's context info: its header, body and icon.
    /// </summary>
    public ContextHoverData(IResourceAssetContextInfo info, EContextInteractionType interactionType)
    {
        InteractionType = interactionType;
        if (info == null)
            return;

        Label = info.HeaderText;
        Text = info.BodyText;
        IconSprite = info.Icon;
    }
}
