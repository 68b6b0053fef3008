using UnityEngine;

public partial class SpaceCraftPingTarget
{
    /// <summary>
    /// The tag the root object of a faction spacecraft carries, hashed as Animator hashes names.
    /// </summary>
    public static readonly int s_factionSpacecraftTagID = Animator.StringToHash("FactionSpacecraft");
}
