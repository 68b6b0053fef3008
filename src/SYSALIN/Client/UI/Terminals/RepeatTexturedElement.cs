/*
 * Draws the element's resolved background image as one quad over its content rect. The UVs are
 * scaled by content size over texture size, so the texture keeps its pixel size, and UVs beyond 1
 * repeat it when its wrap mode is Repeat. The static vertex and index arrays are shared by every
 * instance. The static constructor sets tint and starting UVs, and OnGenerateVisualContent
 * rewrites the positions and UVs on each call before passing them to the mesh allocator.
 */
using UnityEngine;
using UnityEngine.UIElements;

namespace SYSALIN.Client.UI.Terminals
{
    public class RepeatTexturedElement : VisualElement
    {
        public static readonly Vertex[] k_Vertices = new Vertex[4];
        /// <summary>
        /// Two triangles, 0-1-2 and 2-3-0, over corners ordered top-left, top-right, bottom-right,
        /// bottom-left.
        /// </summary>
        public static readonly ushort[] k_Indices = { 0, 1, 2, 2, 3, 0 };
        static RepeatTexturedElement()
        {
            // Positions start at zero here and are filled from the content rect on each draw.
            k_Vertices[0].position = new Vector3(0, 0, Vertex.nearZ);
            k_Vertices[0].tint = Color.white;
            k_Vertices[0].uv = Vector2.zero;
            k_Vertices[1].position = new Vector3(0, 0, Vertex.nearZ);
            k_Vertices[1].tint = Color.white;
            k_Vertices[1].uv = new Vector2(1, 0);
            k_Vertices[2].position = new Vector3(0, 0, Vertex.nearZ);
            k_Vertices[2].tint = Color.white;
            k_Vertices[2].uv = Vector2.one;
            k_Vertices[3].position = new Vector3(0, 0, Vertex.nearZ);
            k_Vertices[3].tint = Color.white;
            k_Vertices[3].uv = new Vector2(0, 1);
        }

        public void OnGenerateVisualContent(MeshGenerationContext mgc)
        {
            var tex = resolvedStyle.backgroundImage.texture;
            // A background texture is required: if resolvedStyle has no texture, tex is null and
            // reading its width throws.
            var size = new Vector2(tex.width, tex.height);
            
            // We need to reference k_Vertices since we are copying 
            //  value types and modifying those -- just modifying the 
            //  values in a copied vertex will not change k_Vertices.
            k_Vertices[0].uv = Vector2.zero;
            // The UVs must be reset on each call because the lines below multiply them in place,
            // so without the reset the scaling would compound on every repaint.
            k_Vertices[1].uv = new Vector2(1, 0);
            k_Vertices[2].uv = Vector2.one;
            k_Vertices[3].uv = new Vector2(0, 1);

            k_Vertices[0].position.x = contentRect.xMin;
            k_Vertices[0].position.y = contentRect.yMin;
            // For example, a 256x128 content rect and a 64x64 texture give corner UVs up to (4,2),
            // so the texture repeats four times across and twice down.
            k_Vertices[0].uv.x = k_Vertices[0].uv.x            *contentRect.width/size.x;
            k_Vertices[0].uv.y = k_Vertices[0].uv.y*contentRect.height/size.y;
            
            k_Vertices[1].position.x = contentRect.xMax;
            k_Vertices[1].position.y = contentRect.yMin;
            k_Vertices[1].uv.x = k_Vertices[1].uv.x            *contentRect.width/size.x;
            k_Vertices[1].uv.y = k_Vertices[1].uv.y*contentRect.height/size.y;
            
            k_Vertices[2].position.x = contentRect.xMax;
            k_Vertices[2].position.y = contentRect.yMax;
            k_Vertices[2].uv.x = k_Vertices[2].uv.x            *contentRect.width/size.x;
            k_Vertices[2].uv.y = k_Vertices[2].uv.y*contentRect.height/size.y;
            
            k_Vertices[3].position.x = contentRect.xMin;
            k_Vertices[3].position.y = contentRect.yMax;
            k_Vertices[3].uv.x = k_Vertices[3].uv.x*contentRect.width/size.x;
            k_Vertices[3].uv.y = k_Vertices[3].uv.y*contentRect.height/size.y;
            
            
            // The texture passed here is the one the UVs were scaled against.
            var mesh = mgc.Allocate(k_Vertices.Length, k_Indices.Length, tex);
            mesh.SetAllVertices(k_Vertices);
            mesh.SetAllIndices(k_Indices);
        }
    }
}
