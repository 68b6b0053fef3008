/*
 * Turns Unity's legacy mouse polling into synthesized Windows mouse events. Update, which the
 * owner must call each frame because MouseCursor is a plain class, checks the buttons and the
 * wheel and sends matching user32 mouse_event calls at the static MousePosition. A left press also
 * raycasts the UI at Unity's mouse position and selects the topmost hit if it is a Selectable.
 * Visibility of Unity's VirtualMouseInput comes from the show requests that CursorUtility records,
 * combined with the static game-state and overlay flags. Sizes are scaled against a 1920x1080
 * reference, using the window size cached by SceneLoader.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.UI;
using UnityEngine.Pool;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

namespace SYSALIN.Input
{
    public class MouseCursor
    {
        public int _currentScreenWidth;
        public int _currentScreenHeight;

        public const float X_SPD_MULT = 100;
        public const float Y_SPD_MULT = -100;
        public const float MIN_SCROLL_DELTA = 0.1f;



        public enum LeftStickInputModes
        {
            Navigator,
            VirtualMouse,
        }
        public static bool ControlledByKeybinds = false;
        public static LeftStickInputModes LeftStickMode = LeftStickInputModes.Navigator;

        // Disables our software virtual mouse and use Unity's instead, for debug purposes
        public static bool DebugUnityVirtualMouse = false;

        /// <summary>
        /// Cached by GetVirtualMouse; this static field is shared by every MouseCursor instance and
        /// by CursorUtility.PrintShowSources.
        /// </summary>
        public static VirtualMouseInput _virtualMouse;

        /// <summary>
        /// Per-instance latches that pair each synthesized button-down with exactly one button-up.
        /// </summary>
        public bool _lmbPressed = false;
        public bool _rmbPressed = false;

        //These functions are imported from the User32 DLL and manage the virtual mouse cursor
        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint dwData, int dwExtraInfo);

        /// <summary>
        /// Called when the ingame overlay is opened/closed
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnGameOverlayToggled(bool activated)
        {
            // Decide what type of cursor to use
            InputDeviceChanged();
        }

        public const uint MOUSEEVENTF_MOVE = 0x0001; //Mouse moving
        public const uint MOUSEEVENTF_LEFTDOWN = 0x0002; //Left down
        public const uint MOUSEEVENTF_LEFTUP = 0x0004; //Left up
        public const uint MOUSEEVENTF_RIGHTDOWN = 0x0008; //Right down
        public const uint MOUSEEVENTF_RIGHTUP = 0x0010; //Right up
        /// <summary>
        /// Flag for a wheel movement; its amount travels in dwData rather than in dx and dy.
        /// </summary>
        public const uint MOUSEEVENTF_WHEEL = 0x00000800;
        /// <summary>
        /// Wheel amount sent per unit of Unity's scroll delta; see ScrollWheel.
        /// </summary>
        public const Int32 WHEEL_DELTA = 40;

        /// <summary>
        /// Sequential layout keeps the fields in their declared order, matching the four-int Win32
        /// rectangle.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;        // x position of upper-left corner
            public int Top;         // y position of upper-left corner
            public int Right;       // x position of lower-right corner
            public int Bottom;      // y position of lower-right corner
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetCursorPos(int X, int Y)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddUnityVirtualMouseInput()
        {
            // Reuses any VirtualMouseInput already in the scene. Otherwise one is added next to
            // the InputSystemUIInputModule, with its cursor transform set to a Canvas found in the
            // scene.
            VirtualMouseInput vmi = GameObject.FindAnyObjectByType<VirtualMouseInput>();
            if(vmi == null)
            {
                InputSystemUIInputModule currentModule = GameObject.FindAnyObjectByType<InputSystemUIInputModule>();
                // With no UI input module in the scene, nothing is added and the reordering below
                // is skipped.
                if (currentModule)
                {
                    vmi = currentModule.gameObject.AddComponent<VirtualMouseInput>();
                    vmi.cursorTransform = GameObject.FindAnyObjectByType<Canvas>().transform as RectTransform;
                }
            }
            if(vmi != null)
            {
                // The loop is capped at 20 and at the component count of the first BaseInputModule
                // on EventSystem.current, so an event system with at least one module must exist.
                for (int i = 0; i < 20 && i < UnityEngine.EventSystems.EventSystem.current.GetComponents<UnityEngine.EventSystems.BaseInputModule>()[0].GetComponents<Component>().Length; ++i)
                {
                    if (UnityEngine.EventSystems.EventSystem.current.GetComponents<UnityEngine.EventSystems.BaseInputModule>()[0].GetComponents<Component>()[i].GetType() != typeof(VirtualMouseInput))
                    {
                        UnityEngine.EventSystems.EventSystem.current.GetComponents<UnityEngine.EventSystems.BaseInputModule>()[0].GetComponents<Component>()[i].transform.SetSiblingIndex(i + 1);
                    }
                }
            }
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DebugUnityVirtualMouseInput()
        {
            VirtualMouseInput vmi = GameObject.FindAnyObjectByType<VirtualMouseInput>();
            if (vmi != null)
            {
                // Same walk as in AddUnityVirtualMouseInput, but it starts at the third component
                // and adds nothing when no VirtualMouseInput exists.
                for (int i = 2; i < 20 && i < UnityEngine.EventSystems.EventSystem.current.GetComponents<UnityEngine.EventSystems.BaseInputModule>()[0].GetComponents<Component>().Length; ++i)
                {
                    if (UnityEngine.EventSystems.EventSystem.current.GetComponents<UnityEngine.EventSystems.BaseInputModule>()[0].GetComponents<Component>()[i].GetType() != typeof(VirtualMouseInput))
                    {
                        UnityEngine.EventSystems.EventSystem.current.GetComponents<UnityEngine.EventSystems.BaseInputModule>()[0].GetComponents<Component>()[i].transform.SetSiblingIndex(i + 1);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetVirtualMouse()
        {
            // UnityEngine.Object equality treats a destroyed component as null, so a destroyed
            // cached mouse triggers a fresh scene search.
            if (_virtualMouse == null)
            {
                _virtualMouse = GameObject.FindAnyObjectByType<VirtualMouseInput>();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool VerifyVirtualMouse(int X, int Y)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateVirtualMouseVisible(bool forceHidden = false)
        {
            // Refreshes the cache first. If the scene has no VirtualMouseInput, or the one found
            // doesn't implement IShowCursorSource, the cast gives null, the count is 0 and the
            // cursor ends up hidden.
            GetVirtualMouse();
            bool showCursor = CursorUtility.ShowCursorRequestCount(MouseCursor._virtualMouse as IShowCursorSource) > 0;
            if (showCursor)
            {
                // Only when a request exists is the graphic first updated with the overlay state
                // and firstTime set, before the final visibility below is applied.
                UpdateCursorGraphic(OverlayEnabled && !forceHidden, true);
            }
            // Visible only when a show request exists, the current game state allows the
            // mouse, and the cursor is not forced hidden.
            _virtualMouseVisible = showCursor && _gameStateAllowsMouse && !forceHidden;

            UpdateCursorGraphic(_virtualMouseVisible);
        }

        public static Texture2D _mouseCursorTexture;
        public static Texture2D _emptyCursorTexture;
        public static bool _useSoftwareVirtualMouse = false;
        public static bool _virtualMouseVisible = false;
        public static bool _showingHardwareCursorGraphic = false;

        /// <summary>
        /// Combined with the show requests in UpdateVirtualMouseVisible; while it is false the
        /// virtual mouse stays hidden.
        /// </summary>
        public static bool _gameStateAllowsMouse = false;

        public static bool OverlayEnabled = false;



        /// <summary>
        /// Screen position, shared by all instances, at which every synthesized mouse_event is sent
        /// and which ClampMousePos keeps in bounds.
        /// </summary>
        public static Vector2 MousePosition = Vector2.zero;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateCursorGraphic(bool showTexture, bool firstTime = false)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnGameStateChanged(SYSALIN.GameLoopStateMachine.IState oldState, SYSALIN.GameLoopStateMachine.IState newState)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            // Clicks are checked before the wheel, so within one frame the button events are sent
            // first.
            CheckClicks();
            CheckScroll();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CheckClicks()
        {
            // GetMouseButtonDown and GetMouseButtonUp are true only on the frame of the change.
            // The latch ignores an Up with no recorded Down, for example when the button was
            // already held before polling began.
            if (UnityEngine.Input.GetMouseButtonDown(0) && _lmbPressed == false)
            {
                _lmbPressed = true;
                LeftClickPress();
            }
            if (UnityEngine.Input.GetMouseButtonUp(0) && _lmbPressed == true)
            {
                _lmbPressed = false;
                LeftClickRelease();
            }

            if (UnityEngine.Input.GetMouseButtonDown(1) && _rmbPressed == false)
            {
                _rmbPressed = true;
                RightClickPress();
            }
            if (UnityEngine.Input.GetMouseButtonUp(1) && _rmbPressed == true)
            {
                _rmbPressed = false;
                RightClickRelease();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CheckScroll()
        {
            // Any nonzero vertical scroll is forwarded; horizontal scroll is ignored.
            if (Mathf.Abs(UnityEngine.Input.mouseScrollDelta.y) > 0)
            {
                ScrollWheel(UnityEngine.Input.mouseScrollDelta.y);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MoveCursorToUIElement()
        {
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClampMousePos()
        {
            // Bounds example at 1920x1080, where ResolutionScale is 1: the offset is (54.4, 59.8),
            // so x is kept in [49.4, 1860.6] and y in [64.8, 1025.2]. At 3840x2160 the offset
            // doubles to (108.8, 119.6), giving x in [103.8, 3726.2] and y in [124.6, 2045.4].
            Vector2 cursorGrabPosition = new Vector2(54.4f, 59.8f) * ResolutionScale();

            // Move the software cursor
            MousePosition.x = Mathf.Clamp(MousePosition.x, cursorGrabPosition.x - 5, CurrentScreenWidth() - cursorGrabPosition.x - 5);
            MousePosition.y = Mathf.Clamp(MousePosition.y, cursorGrabPosition.y + 5, CurrentScreenHeight() - cursorGrabPosition.y + 5);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ScrollWheel(float delta)
        {
            // The amount is WHEEL_DELTA times the delta, truncated to int: delta 1 gives 40, 0.5
            // gives 20 and -1 gives -40. The unchecked cast passes -40 through as its
            // two's-complement bit pattern, so Windows reads it as a backward scroll.
            mouse_event(MOUSEEVENTF_WHEEL, (uint)(MousePosition.x), (uint)(MousePosition.y), unchecked((uint)(int)(WHEEL_DELTA * delta)), 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LeftClickPress()
        {
            // The OS button-down is sent before the UI selection below.
            mouse_event(MOUSEEVENTF_LEFTDOWN, (uint)(MousePosition.x), (uint)(MousePosition.y), 0, 0);

            EventSystem eventSys = EventSystem.current;
            if(eventSys != null)
            {
                // The pointer data is placed at the Unity mouse position, so the raycast is taken
                // where the click happened.
                PointerEventData data = new PointerEventData(eventSys);
                data.position = UnityEngine.Input.mousePosition;
                var raycast = new List<RaycastResult>();

                // RaycastAll sorts the hits, so index 0 is the topmost object under the pointer.
                eventSys.RaycastAll(data, raycast);

                if (raycast.Count > 0 && (raycast[0].isValid || raycast[0].gameObject !=  null))
                {
                    // Only a hit that carries a Selectable becomes the selected object; a click on
                    // anything else leaves the selection unchanged.
                    if (raycast[0].gameObject.TryGetComponent<Selectable>(out var selectable))
                    {
                        eventSys.SetSelectedGameObject(raycast[0].gameObject);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LeftClickRelease()
        {
            mouse_event(MOUSEEVENTF_LEFTUP, (uint)(MousePosition.x), (uint)(MousePosition.y), 0, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RightClickPress()
        {
            mouse_event(MOUSEEVENTF_RIGHTDOWN, (uint)(MousePosition.x), (uint)(MousePosition.y), 0, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RightClickRelease()
        {
            mouse_event(MOUSEEVENTF_RIGHTUP, (uint)(MousePosition.x), (uint)(MousePosition.y), 0, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public float ResolutionScale()
        {
            // Takes the smaller of the width and height ratios to 1920x1080, so the scale fits
            // inside the window: 2560x1440 gives 1.333, while 3840x1080 gives min(2.0, 1.0) = 1.0.
            float ratioWidth = (float)SceneLoader.Instance._cachedWindowScreenWidth / 1920f;
            float ratioHeight = (float)SceneLoader.Instance._cachedWindowScreenHeight / 1080f;
            if (ratioWidth < ratioHeight)
            {
                return ratioWidth;
            }
            return ratioHeight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSettingsChanged()
        {
            // Settings changes take the same path as overlay toggles.
            InputDeviceChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InputDeviceChanged()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator CenterMouseLate()
        {
            yield break;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CurrentScreenWidth()
        {
            // Reports the cached window width.
            return (int)SceneLoader.Instance._cachedWindowScreenWidth;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Display CurrentDisplay()
        {
            // Always the main display.
            return Display.main;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CurrentScreenHeight()
        {
            // Reports the cached window height.
            return (int)SceneLoader.Instance._cachedWindowScreenHeight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CurrentWindowPosition(out int windowX, out int windowY)
        {
            windowX = 0;
            windowY = 0;
        }
    }
}
