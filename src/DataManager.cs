using System.Collections.Generic;
using Gameplay.SpacePlatforms;

/// <summary>
/// Looks up the space platforms of the session by the id the players are connected with.
/// </summary>
public partial class DataManager
{
    public static readonly DataManager Instance = new DataManager();

    /// <summary>
    /// The result of a platform look-up: the platform, or nothing when the id is unknown.
    /// </summary>
    public readonly struct PlatformLookup
    {
        public readonly SpacePlatform Value;

        public PlatformLookup(SpacePlatform value)
        {
            Value = value;
        }

        public bool HasValue => Value != null;

        public bool IsSuccess => Value != null;

        public SpacePlatform GetValueOrDefault()
        {
            return Value;
        }
    }

    private readonly Dictionary<int, SpacePlatform> _spacePlatforms = new Dictionary<int, SpacePlatform>();

    /// <summary>
    /// Makes <paramref name="platform"/> findable under <paramref name="id"/>.
    /// </summary>
    public void RegisterSpacePlatform(int id, SpacePlatform platform)
    {
        if (platform == null)
            _spacePlatforms.Remove(id);
        else
            _spacePlatforms[id] = platform;
    }

    public PlatformLookup GetSpacePlatformById(int id)
    {
        return _spacePlatforms.TryGetValue(id, out var platform) && platform != null
            ? new PlatformLookup(platform)
            : default;
    }
}
