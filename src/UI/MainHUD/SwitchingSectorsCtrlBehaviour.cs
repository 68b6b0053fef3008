using UnityEngine;

namespace UI.MainHUD
{
    /// <summary>
    /// The sector switching menu: IsActive is true while one is enabled.
    /// </summary>
    public class SwitchingSectorsCtrlBehaviour : MonoBehaviour
    {
        public static bool IsActive { get; private set; }

        public void OnEnable()
        {
            IsActive = true;
        }

        public void OnDisable()
        {
            IsActive = false;
        }
    }
}
