using System.Runtime.CompilerServices;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace SYSALIN.Client.Player.HUD
{
    /// <summary>
    ///     Should be attached to all HUD gizmos that make use of text labels.
    /// </summary>
    public class ModifierGizmo : MonoBehaviour
    {
        [SerializeField]
        public TMP_Text[] texts;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLabel(string label)
        {
            // Every assigned label receives the same text.
            foreach (var text in texts)
            {
                text.text = label;
            }
        }
    }
}
