using SYSALIN.Space;
using UnityEngine;

/// <summary>
/// What an outside driver reads of an externally updated object, worked out from its orbit object
/// unless the object says otherwise.
/// </summary>
public partial interface IExternallyUpdateable
{
    /// <summary>
    /// The space object updated: its orbit object.
    /// </summary>
    public OrbitObject SpaceObject => OrbitObject;

    /// <summary>
    /// The component that is updated; null for an object that is no component.
    /// </summary>
    public Component Controller => this as Component;

    /// <summary>
    /// The root the driver files the object under: its orbit object's transform, else its own.
    /// </summary>
    public Transform Root => OrbitObject != null ? OrbitObject.transform : (this as Component)?.transform;

    /// <summary>
    /// Runs one update of the object.
    /// </summary>
    public void Update() => RunUpdate();
}
