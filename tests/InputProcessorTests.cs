using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

/// <summary>
/// The gamepad look axis is scaled by the frame time, so turning speed does not depend on the frame rate.
/// </summary>
public class InputProcessorTests
{
    [Fact]
    public void GamepadAxisDeltaTimeScalesTheTriggeredValueByTheFrameTime()
    {
        Engine.Reset();
        var frameTime = Engine.FrameDeltaTime;
        try
        {
            GamepadAxisDeltaTime.Initialize();
            var action = new InputAction("Look", InputActionType.Value, "<Gamepad>/rightStick/x", processors: "GamepadAxisDeltaTime");
            float seen = 0f;
            action.performed += context => seen = context.ReadValue<float>();
            action.Enable();
            Engine.FrameDeltaTime = 1f / 30f;
            Engine.RunFrame();

            action.Trigger(0.5f);

            Assert.Equal(0.5f * 60f / 30f, seen, 4);
        }
        finally
        {
            Engine.FrameDeltaTime = frameTime;
        }
    }
}
