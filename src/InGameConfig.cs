using UnityEngine;

/// <summary>
/// Tuning values of the in-game HUD, such as the timing of the text printer effect; one asset,
/// or its defaults when the game has none.
/// </summary>
[CreateAssetMenu(fileName = "InGameConfig", menuName = "ScriptableObjects/InGameConfig")]
public class InGameConfig : ScriptableObject
{
    private static InGameConfig s_Instance;

    /// <summary>
    /// The config loaded from Resources, or one with the default values.
    /// </summary>
    public static InGameConfig Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = Resources.Load<InGameConfig>(nameof(InGameConfig));
            }
            if (s_Instance == null)
            {
                s_Instance = CreateInstance<InGameConfig>();
            }
            return s_Instance;
        }
    }

    public float PrintEffectStartOfTextWait = .1f;
    public float PrintEffectLetterInterval = .03f;
    public float PrintEffectEndLineWait = .3f;
    public float PrintEffectDoubleDotDelay = .6f;
    public float PrintEffectEndOfTextWait = 3f;

    /// <summary>
    /// How many dot delays a run of dots waits.
    /// </summary>
    public int PrintEffectTextDotCount = 3;

    /// <summary>
    /// How many letter intervals each letter waits.
    /// </summary>
    public int PrintEffectCoroutineIterationCount = 1;
}
