using System.Collections;
using System.Collections.Generic;
using ToolClasses;
using UnityEngine;

namespace SYSALIN.UI
{
    /// <summary>
    /// The dialogs of the game: remembers which dialogs have been played, and shows the external
    /// dialog (the one over the game's view) on its root object.
    /// </summary>
    public class DialogSystem : Singleton<DialogSystem>
    {
        [SerializeField] public GameObject externalDialogRoot;

        public readonly HashSet<string> PlayedDialogs = new HashSet<string>();

        public bool IsExternalDialogShown => externalDialogRoot != null && externalDialogRoot.activeSelf;

        public void ResetAllDialog()
        {
            PlayedDialogs.Clear();
        }

        /// <summary>
        /// Hides the external dialog at the end of the frame, once the frame that asked for it has
        /// been drawn.
        /// </summary>
        public IEnumerator HideExternalDialog()
        {
            yield return new WaitForEndOfFrame();
            if (externalDialogRoot != null)
            {
                externalDialogRoot.SetActive(false);
            }
        }
    }
}
