/*
 * Turns key presses on the "Debugging" input map into debug commands and offers a console command
 * that rebinds keys. After the first scene loads, RuntimeInit looks for a scene object with that
 * exact name, activates it and adds this component. Start then hooks the map's Command action to
 * CommandPressed, which resolves the pressed key through the keybind data and hands the resulting
 * command to GetCommandPressed. Instance is assigned in both places, so it ends up on the
 * component that ran Start.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Client.Player.Interactions;
using UnityEngine;
using IngameDebugConsole;
using SYSALIN.Game;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;

namespace SYSALIN.Client.Player.Input
{
    public class DebugCommandInput : MonoBehaviour
    {
        public static DebugCommandInput Instance;
        
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RuntimeInit()
        {
            GameObject go = GameObject.Find("DebugCommandInput");
            // With no object of that name in the scene nothing is set up, and Instance stays null.
            if (go == null)
                return;
            go.SetActive(true);
            DebugCommandInput.Instance = go.AddComponent<DebugCommandInput>();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            Instance = this;
            // Needs a PlayerInput on the same object whose actions hold a map named "Debugging"
            // with a "Command" action, because the chained lookups use both results directly.
            InputActionMap map = this.GetComponent<PlayerInput>().actions.FindActionMap("Debugging");
            map.FindAction("Command").performed += CommandPressed;
            map.Enable();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CommandPressed(InputAction.CallbackContext obj)
        {
            // Only keyboard controls carry a key code. Any other control is looked up as Key.None,
            // so whatever command is bound to Key.None runs.
            if(obj.control is KeyControl key)
                GetCommandPressed(DataManager.Keybinds.FindDebugCommandFromKey(key.keyCode));
            else
                GetCommandPressed(DataManager.Keybinds.FindDebugCommandFromKey(Key.None));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetCommandPressed(DebugCommand boundCommand)
        {
            // Only SetTimeOfDay has an effect; every other command type falls through the switch
            // and does nothing.
            switch (boundCommand.type)
            {
                case CommandType.SetTimeOfDay:
                    if(TimeOfDayControl.Instance is not null)
                        TimeOfDayControl.Instance.UpdateTimeOfDay();
                    break;
            }
        }
        
        /// <summary>
        /// Registered with the in-game debug console as "bind", so it can be typed there; the key
        /// and command text go straight to the keybind data.
        /// </summary>
        [ConsoleMethod("bind", "Bind key to command")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Bind(Key key, string command)
        {
            DataManager.Keybinds.Bind(key, command);
        }
    }
}
