namespace Client.Player.Interactions
{
    using System;
    using UnityEngine.InputSystem;

    /// <summary>
    /// The input action a key bind hint or an interaction is bound to.
    /// </summary>
    [Serializable]
    public class InputActionBinding
    {
        public InputAction action;
    }
}
