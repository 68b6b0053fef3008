using System.Collections;

/// <summary>
/// Abstract Graphics service interface.
/// </summary>
/// <remarks>
/// Implementations should manage all graphical features, apply changes when 
/// settings values change externally, etc.
/// </remarks>
public interface IGraphicsService
{
    /// <summary>
    /// Called once after the service is locator registered.
    /// </summary>
    IEnumerator Initialize();

    /// <summary>
    /// Called every update cycle
    /// </summary>
    void Tick(float dt);

    /// <summary>
    /// Called before service is unregistered from ServiceLocator.
    /// </summary>
    void Shutdown();
}
