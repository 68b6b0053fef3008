using UnityEngine;

public static class GizmoUtility {
    public static Mesh _cubeMesh;
    public static Material _gizmoMaterial;

    public static void DrawCubeTextured(GizmoTexture gizmoTexture, Vector3 position, Vector3 size) {
        var gmat = GetGizmoMaterial();
        var matrix = Matrix4x4.TRS(position, Quaternion.identity, size);
        var texture = GetTexture(gizmoTexture);
        gmat.SetTexture("_BaseMap", texture);
        gmat.SetPass(0);
        var cubeMesh = GetCubeMesh();
        Graphics.DrawMeshNow(cubeMesh, matrix);
    }

    public static void DrawMeshTextured(GizmoTexture gizmoTexture, Mesh mesh) {
        var gmat = GetGizmoMaterial();
        var texture = GetTexture(gizmoTexture);
        gmat.SetTexture("_BaseMap", texture);
        gmat.SetPass(0);
        Graphics.DrawMeshNow(mesh, Matrix4x4.identity);
    }

    public static Texture2D GetTexture(GizmoTexture gizmoTexture) {

#if UNITY_EDITOR
        var guid = gizmoTexture.GetGUID();
        var assetPath = UnityEditor.AssetDatabase.GUIDToAssetPath(guid);
        var loadedTexture = UnityEditor.AssetDatabase.LoadAssetAtPath<Texture2D>(assetPath);
        return loadedTexture;
#else
        return null;
#endif
    }

    public static Mesh GetCubeMesh() {
        if (_cubeMesh == null) {
            _cubeMesh = new Mesh();
            _cubeMesh.name = "GizmoCube";
            _cubeMesh.vertices = new Vector3[] {
                new (-0.5f, -0.5f, -0.5f),
                new (0.5f, -0.5f, -0.5f),
                new (0.5f, 0.5f, -0.5f),
                new (-0.5f, 0.5f, -0.5f),
                new (-0.5f, 0.5f, 0.5f),
                new (0.5f, 0.5f, 0.5f),
                new (0.5f, -0.5f, 0.5f),
                new (-0.5f, -0.5f, 0.5f),
            };

            _cubeMesh.uv = new Vector2[] {
                new (0, 0),
                new (1, 0),
                new (1, 1),
                new (0, 1),
                new (1, 1),
                new (0, 1),
                new (0, 0),
                new (1, 0)
            };

            _cubeMesh.triangles = new[] {
                0, 2, 1, //face front
                0, 3, 2,
                2, 3, 4, //face top
                2, 4, 5,
                1, 2, 5, //face right
                1, 5, 6,
                0, 7, 4, //face left
                0, 4, 3,
                5, 4, 7, //face back
                5, 7, 6,
                0, 6, 7, //face bottom
                0, 1, 6
            };
        }

        return _cubeMesh;
    }

    public static Material GetGizmoMaterial() {
        if (_gizmoMaterial == null) {
            _gizmoMaterial = new Material(Shader.Find("Legacy Shaders/Transparent/Diffuse"));
        }

        return _gizmoMaterial;
    }
}
