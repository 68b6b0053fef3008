/// <summary>
/// ResourceManager's built-in module content (shipped with the build): its load counts as done
/// once the resource manager runs; asking for it starts the manager when nothing has yet.
/// </summary>
public partial class ResourceManager
{
    public static readonly BuildInContentLoad BuildInModuleContent = new BuildInContentLoad();

    /// <summary>
    /// The load of the built-in content; isDone once the resource manager has started.
    /// </summary>
    public class BuildInContentLoad
    {
        public bool isDone => Instance != null;
    }
}
