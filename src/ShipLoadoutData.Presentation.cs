using System;
using UnityEngine;

public partial class ShipLoadoutData
{
    /// <summary>
    /// The loadout's description as the loadout terminal shows it.
    /// </summary>
    [TextArea] public string Description;

    /// <summary>
    /// The homunculus that comes with the loadout: localization keys of its name and tooltip.
    /// </summary>
    public HomunculusInfo Homunculus = new HomunculusInfo();

    /// <summary>
    /// How the loadout is unlocked, and whether it is.
    /// </summary>
    public UnlockableBehaviour UnlockableBehaviour = new UnlockableBehaviour();

    /// <summary>
    /// Localization keys of a loadout's homunculus.
    /// </summary>
    [Serializable]
    public class HomunculusInfo
    {
        public string HomunculusName;
        public string ToolTip;
    }
}
