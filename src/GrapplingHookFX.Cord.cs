using System.Collections;
using UnityEngine;

public partial class GrapplingHookFX
{
    /// <summary>Seconds the cord's end takes to come back to the hand after a release.</summary>
    public float cordReturnDuration = 0.25f;

    /// <summary>The hook has connected: the cord is pulled tight.</summary>
    public void GrapplingHookConnect()
    {
        if (lineFx != null && lineFx.MeshBend != null)
        {
            lineFx.MeshBend.TightenBeam();
        }
    }

    /// <summary>The hook is let go: the cord goes slack again.</summary>
    public void GrapplingHookRelease()
    {
        hasSettled = false;
        if (lineFx != null && lineFx.MeshBend != null)
        {
            lineFx.MeshBend.ResetBeam();
        }
    }

    /// <summary>
    /// Brings the cord's end (where the projectile was) back to the hand over cordReturnDuration.
    /// </summary>
    public IEnumerator ReturnCanvasToSimulatedProjectileDefaultLocalPosition()
    {
        if (lineFx == null || lineFx.MeshBend == null)
        {
            yield break;
        }
        Transform end = lineFx.MeshBend.Nodes[lineFx.MeshBend.Nodes.Count - 1];
        if (end == null)
        {
            yield break;
        }
        Vector3 from = end.position;
        float elapsed = 0f;
        while (elapsed < cordReturnDuration && end != null)
        {
            elapsed += Time.deltaTime;
            end.position = Vector3.Lerp(from, grappleCordStartPoint.position, cordReturnDuration > 0f ? elapsed / cordReturnDuration : 1f);
            yield return null;
        }
        if (end != null)
        {
            end.position = grappleCordStartPoint.position;
        }
    }
}
