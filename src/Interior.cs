/// <summary>
/// Where the local player is, as the audio reads it: outside, inside the ship, or in a cutscene.
/// </summary>
public static class Interior
{
    /// <summary>The audio parameter that tells a sound it plays during a cutscene.</summary>
    public const string CUTSCENE_PARAM = "Cutscene";

    public const int Outside = 0;
    public const int Inside = 1;
    public const int Cutscene = 2;
}
