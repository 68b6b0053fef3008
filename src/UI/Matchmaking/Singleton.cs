using UnityEngine;

/// <summary>
/// Game-wide single states that the room list reaches by bare name (through using static).
/// </summary>
public static class Singleton
{
    /// <summary>
    /// Whether the mouse cursor is held by the game (locked to the view).
    /// </summary>
    public static class CursorLock
    {
        public static bool IsLocked => Cursor.lockState != CursorLockMode.None;
    }
}
