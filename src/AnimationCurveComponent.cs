/*
 * Holds a single editable AnimationCurve as a component on a GameObject.
 */
using UnityEngine;

public class AnimationCurveComponent : MonoBehaviour
{
    public AnimationCurve AnimationCurve;
}
