using System;

/// <summary>
/// What the machine the game runs on tells about the player's input and the Steam client.
/// </summary>
public static partial class OS
{
    /// <summary>
    /// The device the player last played with.
    /// </summary>
    public static class InputState
    {
        public static GameInputDevices CurrentDevice = GameInputDevices.Keyboard;

        public static GameInputDevices GetCurrentDevice()
        {
            return CurrentDevice;
        }
    }

    /// <summary>
    /// The Steam client around the game.
    /// </summary>
    public static partial class SteamManager
    {
        /// <summary>
        /// Whether the game runs on a Steam Deck, as the environment Steam starts the game with says.
        /// </summary>
        public static bool IsSteamDeck => Environment.GetEnvironmentVariable("SteamDeck") == "1";

        /// <summary>
        /// Whether the game runs on a Steam Deck in Big Picture mode, as the environment Steam
        /// starts the game with says.
        /// </summary>
        public static bool SteamDeck_IsInBigPicture()
        {
            return Environment.GetEnvironmentVariable("SteamDeck") == "1"
                && Environment.GetEnvironmentVariable("SteamTenfoot") == "1";
        }
    }
}
