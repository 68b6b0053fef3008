using UnityEngine;

namespace UI
{
    /// <summary>
    /// Sprites the HUD shares, set in one asset.
    /// </summary>
    [CreateAssetMenu(menuName = "ScriptableObjects/UI/HUD UI Settings")]
    public class HUDUISettingsScriptable : ScriptableObject
    {
        public Sprite P_UI_Sprite_Status_Icon_Round_Background;
    }
}
