using System.Threading.Tasks;
using Unity.Services.Vivox;

/// <summary>
/// Where the start of the Vivox service stands.
/// </summary>
public enum VivoxState
{
    Uninitialized,
    Initializing,
    Initialized,
    Failed
}

/// <summary>
/// Starts the Vivox service once and tells how far it got.
/// </summary>
public static class VivoxCoreInitializer
{
    public static VivoxState State { get; private set; } = VivoxState.Uninitialized;

    public static async Task Initialize()
    {
        if (State == VivoxState.Initializing || State == VivoxState.Initialized)
            return;
        State = VivoxState.Initializing;
        try
        {
            await VivoxService.Instance.InitializeAsync();
            State = VivoxState.Initialized;
        }
        catch
        {
            State = VivoxState.Failed;
            throw;
        }
    }
}
