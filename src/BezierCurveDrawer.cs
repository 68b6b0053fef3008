/*
 * Copies the positions of four transforms into the cubic Bezier curve's control points every
 * frame, in edit mode as well, and draws the curve as a white gizmo path.
 */
using SYSALIN.Objects;
using FMOD;
using Unity.Mathematics;
using UnityEngine;
using Sirenix.OdinInspector;

[ExecuteInEditMode]
public class BezierCurveDrawer : MonoBehaviour
{
    public Transform T0;
    public Transform T1;
    public Transform T2;
    public Transform T3;

    public float pullSpeed;

    public CubicBezierCurve curve;
    public Vector3 relativePoint;

    public void Update()
    {
        curve.P0 = T0.position;
        curve.P1 = T1.position;
        curve.P2 = T2.position;
        curve.P3 = T3.position;
    }

    public void OnDrawGizmos()
    {
        Gizmos.color = Color.white;
        curve.DrawGizmosPath();
    }
}
