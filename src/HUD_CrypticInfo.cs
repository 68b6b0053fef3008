/*
 * An asset of three localized HUD texts, for activity, interacting and quitting, which
 * IHUDCrypticCore exposes as CrypticInfo.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "HUD_CrypticInfo", menuName = "ScriptableObjects/UI/HUD_CrypticInfo")]
public partial class HUD_CrypticInfo : ScriptableObject
{
    public DefaultableLocalizedString ActivityInfo;
    public DefaultableLocalizedString InteractingInfo;
    public DefaultableLocalizedString QuittingInfo;
}
