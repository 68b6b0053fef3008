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
}
