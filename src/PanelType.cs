/// <summary>
/// The panels of the root canvas; None stands for every panel.
/// </summary>
public enum PanelType
{
    None,
    Outbound,
    Construction,
    SpaceShip,
}
