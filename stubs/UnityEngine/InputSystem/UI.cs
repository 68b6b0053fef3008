// Stand-in for the Input System package (UnityEngine.InputSystem.UI): the UI input module and the virtual mouse, keeping their settings.
using UnityEngine.EventSystems;

namespace UnityEngine.InputSystem.UI
{
    /// <summary>The UI input module driven by input actions; it keeps its actions and settings, and reads no devices.</summary>
    public class InputSystemUIInputModule : BaseInputModule
    {
        /// <summary>Who drives the module's update.</summary>
        public enum UpdateMode
        {
            Auto,
            Manual
        }

        /// <summary>Whether the cursor is locked when pointer behaviour asks.</summary>
        public enum CursorLockBehavior
        {
            OutsideScreen,
            ScreenCenter
        }

        [SerializeField] private InputActionAsset m_ActionsAsset;
        [SerializeField] private InputActionReference m_PointAction;
        [SerializeField] private InputActionReference m_MoveAction;
        [SerializeField] private InputActionReference m_SubmitAction;
        [SerializeField] private InputActionReference m_CancelAction;
        [SerializeField] private InputActionReference m_LeftClickAction;
        [SerializeField] private InputActionReference m_MiddleClickAction;
        [SerializeField] private InputActionReference m_RightClickAction;
        [SerializeField] private InputActionReference m_ScrollWheelAction;
        [SerializeField] private InputActionReference m_TrackedDevicePositionAction;
        [SerializeField] private InputActionReference m_TrackedDeviceOrientationAction;

        public UpdateMode updateMode { get; set; }
        public CursorLockBehavior cursorLockBehavior { get; set; }
        public bool deselectOnBackgroundClick { get; set; } = true;
        public float moveRepeatDelay { get; set; } = 0.5f;
        public float moveRepeatRate { get; set; } = 0.1f;
        public Transform xrTrackingOrigin { get; set; }

        /// <summary>How many times <see cref="Process"/> has run (the module has nothing else to do).</summary>
        public int processCount { get; private set; }

        public InputActionAsset actionsAsset
        {
            get => m_ActionsAsset;
            set => m_ActionsAsset = value;
        }

        public InputActionReference point { get => m_PointAction; set => m_PointAction = value; }
        public InputActionReference move { get => m_MoveAction; set => m_MoveAction = value; }
        public InputActionReference submit { get => m_SubmitAction; set => m_SubmitAction = value; }
        public InputActionReference cancel { get => m_CancelAction; set => m_CancelAction = value; }
        public InputActionReference leftClick { get => m_LeftClickAction; set => m_LeftClickAction = value; }
        public InputActionReference middleClick { get => m_MiddleClickAction; set => m_MiddleClickAction = value; }
        public InputActionReference rightClick { get => m_RightClickAction; set => m_RightClickAction = value; }
        public InputActionReference scrollWheel { get => m_ScrollWheelAction; set => m_ScrollWheelAction = value; }
        public InputActionReference trackedDevicePosition { get => m_TrackedDevicePositionAction; set => m_TrackedDevicePositionAction = value; }
        public InputActionReference trackedDeviceOrientation { get => m_TrackedDeviceOrientationAction; set => m_TrackedDeviceOrientationAction = value; }

        /// <summary>Points the module's action references at the "UI" map of <see cref="actionsAsset"/>, by the default action names.</summary>
        public void AssignDefaultActions()
        {
            // With no asset assigned, this does nothing and returns. Unity's AssignDefaultActions
            // builds the package's default input actions, makes them the actions asset, and then
            // assigns the references.
            if (m_ActionsAsset == null)
            {
                return;
            }
            m_PointAction = Reference("UI/Point");
            m_MoveAction = Reference("UI/Navigate");
            m_SubmitAction = Reference("UI/Submit");
            m_CancelAction = Reference("UI/Cancel");
            m_LeftClickAction = Reference("UI/Click");
            m_MiddleClickAction = Reference("UI/MiddleClick");
            m_RightClickAction = Reference("UI/RightClick");
            m_ScrollWheelAction = Reference("UI/ScrollWheel");
            m_TrackedDevicePositionAction = Reference("UI/TrackedDevicePosition");
            m_TrackedDeviceOrientationAction = Reference("UI/TrackedDeviceOrientation");
        }

        public void UnassignActions()
        {
            m_ActionsAsset = null;
            m_PointAction = m_MoveAction = m_SubmitAction = m_CancelAction = null;
            m_LeftClickAction = m_MiddleClickAction = m_RightClickAction = m_ScrollWheelAction = null;
            m_TrackedDevicePositionAction = m_TrackedDeviceOrientationAction = null;
        }

        private InputActionReference Reference(string path)
        {
            var action = m_ActionsAsset.FindAction(path);
            return action == null ? null : InputActionReference.Create(action);
        }

        public override void UpdateModule()
        {
        }

        public void UpdateCursorStateAndVisibility()
        {
        }

        /// <summary>
        /// This only counts calls. Unity's module reads its actions here and sends pointer,
        /// navigation, submit and cancel events to the UI.
        /// </summary>
        public override void Process()
        {
            processCount++;
        }

        /// <summary>No pointer is over any UI here.</summary>
        public override bool IsPointerOverGameObject(int pointerOrTouchId) => false;
    }

    /// <summary>A software mouse driven by gamepad actions; it adds a virtual <see cref="Mouse"/> while enabled.</summary>
    public class VirtualMouseInput : MonoBehaviour
    {
        /// <summary>How the cursor is drawn.</summary>
        public enum CursorMode
        {
            SoftwareCursor,
            HardwareCursorIfAvailable
        }

        [SerializeField] private RectTransform m_CursorTransform;
        [SerializeField] private CursorMode m_CursorMode;
        [SerializeField] private float m_CursorSpeed = 400f;
        [SerializeField] private float m_ScrollSpeed = 45f;
        [SerializeField] private float m_Padding;
        [SerializeField] private InputActionProperty m_StickAction;
        [SerializeField] private InputActionProperty m_LeftButtonAction;
        [SerializeField] private InputActionProperty m_MiddleButtonAction;
        [SerializeField] private InputActionProperty m_RightButtonAction;
        [SerializeField] private InputActionProperty m_ForwardButtonAction;
        [SerializeField] private InputActionProperty m_BackButtonAction;
        [SerializeField] private InputActionProperty m_ScrollWheelAction;
        private Mouse m_VirtualMouse;

        public RectTransform cursorTransform { get => m_CursorTransform; set => m_CursorTransform = value; }
        public CursorMode cursorMode { get => m_CursorMode; set => m_CursorMode = value; }
        public float cursorSpeed { get => m_CursorSpeed; set => m_CursorSpeed = value; }
        public float scrollSpeed { get => m_ScrollSpeed; set => m_ScrollSpeed = value; }
        public float padding { get => m_Padding; set => m_Padding = value; }
        public InputActionProperty stickAction { get => m_StickAction; set => m_StickAction = value; }
        public InputActionProperty leftButtonAction { get => m_LeftButtonAction; set => m_LeftButtonAction = value; }
        public InputActionProperty middleButtonAction { get => m_MiddleButtonAction; set => m_MiddleButtonAction = value; }
        public InputActionProperty rightButtonAction { get => m_RightButtonAction; set => m_RightButtonAction = value; }
        public InputActionProperty forwardButtonAction { get => m_ForwardButtonAction; set => m_ForwardButtonAction = value; }
        public InputActionProperty backButtonAction { get => m_BackButtonAction; set => m_BackButtonAction = value; }
        public InputActionProperty scrollWheelAction { get => m_ScrollWheelAction; set => m_ScrollWheelAction = value; }
        public Mouse virtualMouse => m_VirtualMouse;

        /// <summary>
        /// This only adds the virtual mouse device, and OnDisable removes it. None of the actions
        /// are read, so the cursor never moves or clicks, whereas Unity's component drives the
        /// mouse from the stick and button actions every frame.
        /// </summary>
        private void OnEnable()
        {
            if (m_VirtualMouse == null)
            {
                m_VirtualMouse = InputSystem.AddDevice<Mouse>("VirtualMouse");
            }
            else if (!m_VirtualMouse.added)
            {
                InputSystem.AddDevice(m_VirtualMouse);
            }
        }

        private void OnDisable()
        {
            if (m_VirtualMouse != null && m_VirtualMouse.added)
            {
                InputSystem.RemoveDevice(m_VirtualMouse);
            }
        }
    }
}
