/*
 * Asset, made from the Create Asset menu, storing an array of tracking positions.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TrackingPositions", menuName = "CG/Tracking/TrackingPositions", order = 2)]
public class TrackingComponentPositions : ScriptableObject
{
    public Vector3[] TrackingPositions;
}
