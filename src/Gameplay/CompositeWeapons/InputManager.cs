using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's input on this client: the player input component with its actions, the
/// listeners that follow the input, and the buttons that weapons and terminals read directly
/// (the input code sets their state, and the readers ask whether they are held).
/// </summary>
public partial class InputManager : MonoBehaviour
{
    public static InputManager Instance { get; private set; }

    private static readonly List<object> listeners = new List<object>();

    public UnityEngine.InputSystem.PlayerInput PlayerInput;

    public static IReadOnlyList<object> Listeners => listeners;

    /// <summary>
    /// Adds a listener that follows the player's input, once.
    /// </summary>
    public static void Add(object listener)
    {
        if (listener != null && !listeners.Contains(listener))
            listeners.Add(listener);
    }

    public static void Remove(object listener)
    {
        listeners.Remove(listener);
    }

    public void Awake()
    {
        Instance = this;
        if (PlayerInput == null)
            PlayerInput = GetComponent<UnityEngine.InputSystem.PlayerInput>();
    }

    public void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    /// <summary>
    /// Tells the terminals' screens of this frame's mouse clicks and wheel movement (UIInput).
    /// </summary>
    public void Update()
    {
        if (Input.GetMouseButtonDown(0))
            UIInput.ClickButtonOne(Time.time);
        if (Input.GetMouseButtonDown(1))
            UIInput.ClickButtonTwo();
        UIInput.ScrollWheel(Input.mouseScrollDelta.y);
    }

    public static bool ScopeActiveButton;
    public static bool BarrelCenterTemporaryRotationLimit;

    public static bool IsScopeActiveButtonPressed() => ScopeActiveButton;

    public static bool IsBarrelCenterTemporaryRotationLimitDown() => BarrelCenterTemporaryRotationLimit;

    public static void SetScopeActiveButton(bool pressed)
    {
        ScopeActiveButton = pressed;
    }

    public static void SetBarrelCenterTemporaryRotationLimit(bool pressed)
    {
        BarrelCenterTemporaryRotationLimit = pressed;
    }
}
