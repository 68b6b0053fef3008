/*
 * Shows the localized subtitle for a voice key, and the manager hides it between entries. Because
 * the component also runs in edit mode, Hide first checks for a destroyed component or missing
 * text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Localization;

namespace Code.UI.BulletinNews
{
    [ExecuteInEditMode]
    public class BulletinSubtitles : MonoBehaviour
    {
        [SerializeField] public GameObject subtitleRoot;
        [SerializeField] public TextMeshProUGUI subtitleText;
        [SerializeField] public string subtitleStyle;
        [SerializeField] public LocalizedStringTable voiceSubtitleStringTable;

        public void Awake()
        {
            this.Hide();
        }

        public void Hide()
        {
            if (this == null || this.subtitleText == null)
                return;
            this.subtitleText.text = "";
            this.subtitleRoot.SetActive(false);
        }

        public void UpdateSubtitles(string voiceKey)
        {
            // An empty key leaves the previous subtitle text and the root's active state
            // untouched.
            if (string.IsNullOrEmpty(voiceKey))
                return;
            this.subtitleText.SetText(this.voiceSubtitleStringTable.GetTable().GetEntry(voiceKey).GetLocalizedString());
            this.subtitleRoot.SetActive(true);
        }
    }
}
