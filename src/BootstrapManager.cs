using ToolClasses;
using UnityEngine.Events;

/// <summary>
/// Keeps where the client's authentication stands, whether it is trying to join the server
/// queue, and tells listeners when authentication succeeds or fails.
/// </summary>
public class BootstrapManager : Singleton<BootstrapManager>
{
    public enum AuthenticationState
    {
        None,
        Authenticating,
        Success,
        Failed,
    }

    public static bool _isShutdown;

    public static BootstrapManager SingleInstance => Instance;

    public UnityEvent OnAuthenticateSuccess = new UnityEvent();
    public UnityEvent OnAuthenticateFailed = new UnityEvent();

    public AuthenticationState authenticationState = AuthenticationState.None;
    public bool tryingToJoinQueue;
    public bool needsPhotonReconnect;

    public void SetAuthenticated(bool success)
    {
        authenticationState = success ? AuthenticationState.Success : AuthenticationState.Failed;
        if (success)
        {
            OnAuthenticateSuccess.Invoke();
        }
        else
        {
            OnAuthenticateFailed.Invoke();
        }
    }
}
