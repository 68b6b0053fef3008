using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

/// <summary>
/// How a GameSession is written to JSON: its data only, leaving out engine objects, which live
/// in the scene and cannot be written.
/// </summary>
public class GameSessionContractResolver : DefaultContractResolver
{
    private static GameSessionContractResolver s_Resolver;

    /// <summary>
    /// One shared resolver, so its contracts are worked out once.
    /// </summary>
    public static GameSessionContractResolver GetResolver()
    {
        return s_Resolver ??= new GameSessionContractResolver();
    }

    protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
    {
        JsonProperty property = base.CreateProperty(member, memberSerialization);
        if (typeof(UnityEngine.Object).IsAssignableFrom(property.PropertyType))
        {
            property.Ignored = true;
        }
        return property;
    }
}
