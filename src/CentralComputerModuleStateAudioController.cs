using SYSALIN.Ship.Modules;

/// <summary>
/// Child class of the ModuleStateAudioController used for the central computer module
/// </summary>
public class CentralComputerModuleStateAudioController : ModuleStateAudioController
{
    /// <summary>
    /// Only forwards to the base, so this module gets the base initialization unchanged.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void Initialize(CellModule module)
    {
        base.Initialize(module);
    }
}
