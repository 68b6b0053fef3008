/*
 * Unity component storing a DOTween duration and ease, a light with its default strength, and an
 * optional mesh transform.
 */
using DG.Tweening;
using UnityEngine;

public class TweenLightIntensityOnEnable : MonoBehaviour
{
    [SerializeField]
    public float duration;
    [SerializeField]
    public Ease ease;
    [SerializeField]
    public Transform optionalMesh;

    public float defaultStrength;
    public Light lightSource;
    public Vector3 optionalMeshDefault;
    public bool meshSet;
}
