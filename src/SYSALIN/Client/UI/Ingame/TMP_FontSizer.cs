/*
 * Overrides the font size of whichever TextMeshPro components are assigned with SteamDeckFontSize,
 * once at Start, only on a Steam Deck and only when DifferentOnSteamDeck is set; otherwise sizes
 * stay as authored.
 */
using SYSALIN.Client.Player;
using TMPro;
using UnityEngine;

namespace SYSALIN.Client.UI.Ingame
{
    public class TMP_FontSizer : MonoBehaviour
    {
        public bool DifferentOnSteamDeck = false;
        public float SteamDeckFontSize;
        public TextMeshPro _textMeshPro;
        public TextMeshProUGUI _textMeshProUGUI;
        
        public void Start()
        { 
            SetSteamDeckSize();
        }

        public void SetSteamDeckSize()
        {
            if (OS.SteamManager.IsSteamDeck && DifferentOnSteamDeck)
            {
                // Either component may be unassigned; each is set only if present.
                if (_textMeshPro != null)
                {
                    _textMeshPro.fontSize = SteamDeckFontSize;
                }
                if(_textMeshProUGUI != null)
                {
                    _textMeshProUGUI.fontSize = SteamDeckFontSize;
                }
            }
        }
    }
}
