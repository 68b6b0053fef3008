using SYSALIN.Game.Player;

public partial class ClassAbilityManager
{
    /// <summary>
    /// The local player whose class abilities this manager holds; null on a remote character.
    /// </summary>
    public LocalPlayer localPlayer => locomotion != null ? locomotion.GetComponent<LocalPlayer>() : GetComponentInParent<LocalPlayer>();
}
