using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Terminals
{
    /// <summary>
    /// Whether a terminal's display is powered.
    /// </summary>
    public enum EPowerState
    {
        Off,
        On,
    }

    /// <summary>
    /// What a terminal shows in one of its modes: whether the display is powered.
    /// </summary>
    [System.Serializable]
    public class DisplayData
    {
        public EPowerState PowerState = EPowerState.On;
    }

    /// <summary>
    /// A sign's display settings per terminal mode.
    /// </summary>
    [System.Serializable]
    public class SignPreset
    {
        public DisplayModes Modes = new DisplayModes();
    }

    /// <summary>
    /// The display data of each mode; a mode not set yet gets its own powered data when first read.
    /// </summary>
    [System.Serializable]
    public class DisplayModes
    {
        private readonly Dictionary<TerminalScreen.EMode, DisplayData> _modes = new Dictionary<TerminalScreen.EMode, DisplayData>();

        public DisplayData this[TerminalScreen.EMode mode]
        {
            get
            {
                if (!_modes.TryGetValue(mode, out var data))
                {
                    data = new DisplayData();
                    _modes[mode] = data;
                }

                return data;
            }
            set => _modes[mode] = value;
        }
    }

    /// <summary>
    /// The sign a terminal's screen sits in: its preset of display data per mode and the mode it
    /// is in.
    /// </summary>
    public class SignTerminal : MonoBehaviour
    {
        public SignPreset Preset = new SignPreset();
        public TerminalScreen.EMode Mode = TerminalScreen.EMode.Destructible;

        /// <summary>
        /// The display data of the mode the sign is in.
        /// </summary>
        public DisplayData CurrentDisplay => Preset.Modes[Mode];
    }
}
