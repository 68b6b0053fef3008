using System;
using SYSALIN.Ship.Hull;

namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// One action a build socket offers: what it does, its name and icon, the socket it acts on,
    /// the label of its button and the HUD text that explains it.
    /// </summary>
    [Serializable]
    public class SocketOption
    {
        /// <summary>
        /// No options: a socket that offers nothing.
        /// </summary>
        public static readonly SocketOption[] NONE = new SocketOption[0];

        public readonly SocketOptionType Type;
        public readonly string Name;
        public readonly string IconName;
        public readonly BuildSocket TargetSocket;
        public readonly string Label;
        public readonly string HudText;

        public SocketOption(SocketOptionType type, string name, string iconName, BuildSocket targetSocket, string label, string hudText)
        {
            Type = type;
            Name = name;
            IconName = iconName;
            TargetSocket = targetSocket;
            Label = label;
            HudText = hudText;
        }
    }
}
