/*
 * Records colliders in three static lists, one per shape, and draws every record as a
 * half-transparent gizmo from OnDrawGizmos. Because the lists are static, any instance draws
 * everything registered. Pose is captured when a collider is added, apart from mesh scale, which
 * is read at draw time. Entries are matched back to their collider through Source, which
 * RemoveCollider uses.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class GizmoDrawUtility : MonoBehaviour
{
    /// <summary>
    /// Shared by all instances. ResetDrawData replaces these lists rather than clearing them.
    /// </summary>
    static public List<MeshDrawData> meshDrawData = new(64);
    static public List<BoxDrawData> boxDrawData = new(64);
    static public List<SphereDrawData> sphereDrawData = new(64);

    /// <summary>
    /// Stores the shared mesh and the world position and rotation as they are now; later movement
    /// of the collider is not reflected.
    /// </summary>
    static public void AddMesh(MeshCollider mc, Color c)
    {
        MeshDrawData mdd = new MeshDrawData();
        mdd.Mesh = mc.sharedMesh;
        mdd.Position = mc.transform.position;
        mdd.Rotation = mc.transform.rotation;
        mdd.Color = c;
        mdd.Source = mc;
        meshDrawData.Add(mdd);
    }

    /// <summary>
    /// Bakes the transform into a matrix now, so the local center and size are drawn with the pose
    /// and scale the collider had when it was added.
    /// </summary>
    static public void AddBox(BoxCollider bc, Color c)
    {
        BoxDrawData bdd = new BoxDrawData();
        bdd.LocalToWorldMatrix = Matrix4x4.TRS(bc.transform.position, bc.transform.rotation, bc.transform.localScale);
        bdd.Center = bc.center;
        bdd.Size = bc.size;
        bdd.Color = c;
        bdd.Source = bc;
        boxDrawData.Add(bdd);
    }

    /// <summary>
    /// Like AddBox: the local center and radius are drawn under the stored matrix, so non-uniform
    /// scale stretches the sphere.
    /// </summary>
    static public void AddSphere(SphereCollider sc, Color c)
    {
        SphereDrawData sdd = new SphereDrawData();
        sdd.LocalToWorldMatrix = Matrix4x4.TRS(sc.transform.position, sc.transform.rotation, sc.transform.localScale);
        sdd.Position = sc.center;
        sdd.Radius = sc.radius;
        sdd.Color = c;
        sdd.Source = sc;
        sphereDrawData.Add(sdd);
    }

    /// <summary>
    /// Dispatches on the collider's runtime type. Colliders other than mesh, box and sphere are not
    /// recorded.
    /// </summary>
    static public void AddCollider(Collider col, Color color)
    {
        switch (col)
        {
            case MeshCollider mc:
                AddMesh(mc, color);
                break;

            case BoxCollider bc:
                AddBox(bc, color);
                break;

            case SphereCollider sc:
                AddSphere(sc, color);
                break;
        }
    }

    /// <summary>
    /// Removes every entry whose Source is this collider from all three lists, so a collider added
    /// twice loses both entries.
    /// </summary>
    static public void RemoveCollider(Collider col)
    {
        meshDrawData.RemoveAll(x => x.Source == col);
        boxDrawData.RemoveAll(x => x.Source == col);
        sphereDrawData.RemoveAll(x => x.Source == col);
    }

    /// <summary>
    /// Each draw sets its own Gizmos.matrix and a colour with alpha 0.5; the using block assigns
    /// _prevColor to Gizmos.color afterwards.
    /// </summary>
    public void OnDrawGizmos()
    {
        foreach (var mdd in meshDrawData)
        {
            using (new GizmoColor())
            {
                // Reads Source.transform at draw time, so the collider should be removed here
                // before it is destroyed.
                Gizmos.matrix = Matrix4x4.TRS(mdd.Position, mdd.Rotation, mdd.Source.transform.localScale);
                Gizmos.color = new Color(mdd.Color.r, mdd.Color.g, mdd.Color.b, 0.5f);
                Gizmos.DrawMesh(mdd.Mesh);
            }
        }

        foreach (var bdd in boxDrawData)
        {
            using (new GizmoColor())
            {
                Gizmos.matrix = bdd.LocalToWorldMatrix;
                Gizmos.color = new Color(bdd.Color.r, bdd.Color.g, bdd.Color.b, 0.5f);
                Gizmos.DrawCube(bdd.Center, bdd.Size);
            }
        }

        foreach (var sdd in sphereDrawData)
        {
            using (new GizmoColor())
            {
                Gizmos.matrix = sdd.LocalToWorldMatrix;
                Gizmos.color = new Color(sdd.Color.r, sdd.Color.g, sdd.Color.b, 0.5f);
                Gizmos.DrawSphere(sdd.Position, sdd.Radius);
            }
        }
    }

    static public void ResetDrawData()
    {
        meshDrawData = new List<MeshDrawData>(64);
        boxDrawData = new List<BoxDrawData>(64);
        sphereDrawData = new List<SphereDrawData>(64);
    }

    public class MeshDrawData : DrawData
    {
        public Mesh Mesh;
        public Vector3 Position;
        public Quaternion Rotation;

        public MeshDrawData() { }
    }

    public class BoxDrawData : DrawData
    {
        public Matrix4x4 LocalToWorldMatrix;
        public Vector3 Center;
        public Vector3 Size;

        public BoxDrawData() { }
    }

    public class SphereDrawData : DrawData
    {
        public Matrix4x4 LocalToWorldMatrix;
        public Vector3 Position;
        public float Radius;

        public SphereDrawData() { }
    }

    /// <summary>
    /// Source is both the reference RemoveCollider matches on and, for meshes, where draw-time
    /// scale comes from.
    /// </summary>
    public class DrawData
    {
        public Color Color;
        public Collider Source;
    }
}
