/// <summary>
/// Where the local player is, as the audio reads it: outside, inside the ship, or in a cutscene.
/// </summary>
public sealed class Interior
{
    /// <summary>The audio parameter that tells a sound it plays during a cutscene.</summary>
    public const string CUTSCENE_PARAM = "Cutscene";

    public static readonly Interior Outside = new Interior("Outside");
    public static readonly Interior Inside = new Interior("Inside");
    public static readonly Interior Cutscene = new Interior("Cutscene");

    public readonly string Name;

    private Interior(string name)
    {
        Name = name;
    }

    public override string ToString() => Name;
}
