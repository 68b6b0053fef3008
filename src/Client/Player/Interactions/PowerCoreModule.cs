using UnityEngine;

namespace Gameplay.Power
{
    /// <summary>
    /// The power core a mutator installs: the icon and text that describe it.
    /// </summary>
    public class PowerCoreModule : MonoBehaviour
    {
        [SerializeField] public Sprite IconSprite;

        [SerializeField] public string DescriptionText;
    }
}
