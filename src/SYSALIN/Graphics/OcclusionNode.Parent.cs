/*
 * Exposes the parent occlusion node as a read-write property over its backing field.
 */
namespace SYSALIN.Graphics
{
    public partial class OcclusionNode
    {
        public IOcclusionNode ParentOcclusionNode
        {
            get => _parentOcclusionNode;
            set => _parentOcclusionNode = value;
        }
    }
}
