using SYSALIN.Space;

/// <summary>
/// A space object made from an object asset, with the game logic that drives it.
/// </summary>
public class FenbeRoObject : OrbitObject
{
    public object LogicObject;
}
