using UnityEngine.UIElements;

namespace UI.Codex
{
    /// <summary>
    /// A label that shows the current locale's text of a translation key; the key is kept so the
    /// text can be looked up again.
    /// </summary>
    public class LabelTranslate : Label
    {
        public string key;

        public LabelTranslate(string key)
        {
            SetKey(key);
        }

        public void SetKey(string key)
        {
            this.key = key;
            this.SetTranslatedText(key);
        }
    }
}
