/// <summary>
/// ResourceManager's built-in module content (shipped with the build): its load counts as done
/// once the resource manager runs.
/// </summary>
public partial class ResourceManager
{
    public static readonly BuildInContentLoad BuildInModuleContent = new BuildInContentLoad();

    /// <summary>
    /// The load of the built-in content; isDone once the resource manager has started.
    /// </summary>
    public class BuildInContentLoad
    {
        public bool isDone => _instance != null;
    }
}
