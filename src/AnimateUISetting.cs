using DG.Tweening;
using JetBrains.Annotations;
using UnityEngine;

/// <summary>
/// Tween settings for UI animation. SiblingIndexDelay is a per-sibling delay setting.
/// </summary>
public class AnimateUISetting : ScriptableObject
{
    [CanBeNull] [Tooltip("Only used if material is modified.")] 
    public string MaterialPropertyName;
    public Ease Ease;
    public float StartDelay;
    public float SiblingIndexDelay;
    public float TransitionDuration;

    /// <summary>
    /// When set, an image's alpha is tweened from originfloat0To1 to targetfloat0To1.
    /// </summary>
    public bool useAlpha;
    public float originfloat0To1;
    public float targetfloat0To1;

    /// <summary>
    /// How many times the tween plays (-1 for endless) and how each loop restarts.
    /// </summary>
    public int loops = 1;
    public LoopType loopType;
}
