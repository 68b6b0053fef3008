/*
 * Owns the renderers of one occlusion zone and turns them on or off when the controller applies a
 * rule. In Start the node registers with LocalPlayerOcclusionController.Instance, waits until the
 * game has bootstrapped, then gathers the MeshRenderers under its render parents; ToggleRenderers
 * gathers them on demand if a toggle comes first. Child nodes added through RegisterChild form a
 * tree and receive every toggle their parent gets.
 */
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Game;
using SYSALIN.Ship;
using UnityEngine;

namespace SYSALIN.Graphics
{
    public partial class OcclusionNode : MonoBehaviour, IOcclusionNode
    {
        public const string INTERIOR_LAYER_NAME = "NoGILightSourceInterior";

        /***
         * Controls hiding of MeshRenderers identified by OcclusionZone enum types.
         * Direct child OcclusionNodes are allowed to cascade state change.
         **/
        [SerializeField]
        public bool hideOnLocalPlayerIsInSpace;

        [SerializeField]
        public bool hideOnLocalPlayerIsInTurret;

        [SerializeField]
        public OcclusionZoneType occlusionZone;

        [SerializeField]
        [Header("Optional (only if needed)")]
        public bool filterByInteriorLayer;

        [SerializeField]
        [Header("Meshrenderer parents)")]
        public List<Transform> renderParents;
        /// <summary>
        /// Last state passed to ToggleRenderers; it starts false, and CacheRenderers applies it to
        /// each renderer it collects, so renderers cached before any toggle start hidden.
        /// </summary>
        public bool _isShowingRenderers;

        // Child occlusion nodes, a tree is assumed
        public List<IOcclusionNode>         ChildrenOcclusionNodes { get; set; } = new List<IOcclusionNode>();

        public IOcclusionNode _parentOcclusionNode;
        public bool _isRendersCached;        // find all renderers once, reuse for occlusion calculation
        public bool _isFilteredByLayer;

        public readonly List<Renderer> _renderersToDisable = new List<Renderer>();

        public bool HideOnLocalPlayerIsInSpace => hideOnLocalPlayerIsInSpace;

        public bool HideOnLocalPlayerIsInTurret => hideOnLocalPlayerIsInTurret;

        public OcclusionZoneType OcclusionZone => occlusionZone;

        /// <summary>
        /// Average position of the render parents, or the node's own position when none are set.
        /// Example: parents at (0,0,0) and (2,0,4) give (1,0,2).
        /// </summary>
        public Vector3 WorldPosition
        {
            get
            {
                if (renderParents == null || renderParents.Count == 0)
                {
                    return transform.position;
                }

                var pos = Vector3.zero;
                foreach (var p in renderParents)
                {
                    pos += p.position;
                }

                return pos / renderParents.Count;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ToggleRenderers(bool show)
        {
            // Stored first so renderers cached later in this call take the new state.
            _isShowingRenderers = show;
            
            // Recursive hide of any valid child OcclusionNodes
            foreach (var child in ChildrenOcclusionNodes)
            {
                child.ToggleRenderers(show);
            }

            if (!_isRendersCached)
            {
                CacheRenderers();
            }

            if (_isFilteredByLayer)
            {
                FilterByLayer();
            }

            // Destroyed renderers compare equal to null in Unity and are skipped.
            foreach (var r in _renderersToDisable)
            {
                if (r != null)
                {
                    r.enabled = show;
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RegisterChild(IOcclusionNode childNode)
        {
            // The parent link is set before the child is added; the list is not checked, so the
            // same child can be added twice.
            childNode.ParentOcclusionNode = this;
            ChildrenOcclusionNodes.Add(childNode);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UnregisterChild(IOcclusionNode childNode)
        {
            childNode.ParentOcclusionNode = null;
            ChildrenOcclusionNodes.Remove(childNode);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CacheRenderers()
        {
            var meshRenderers = new List<MeshRenderer>();
            // GetComponentsInChildren without arguments collects MeshRenderers on active objects
            // only, including the parent itself.
            foreach (var renderParent in renderParents)
            {
                if (renderParent != null)
                {
                    meshRenderers.AddRange(renderParent.GetComponentsInChildren<MeshRenderer>());
                }
                else
                {
                    // A null parent is logged and skipped; the remaining parents are still
                    // collected.
                    Debug.LogError($"Missing a render parent on gameobject: {gameObject.name} for occlusion node on player ship map.");
                }
            }

            foreach (var renderer in meshRenderers)
            {
                _renderersToDisable.Add(renderer);

                renderer.enabled = _isShowingRenderers;
            }

            // Marks the cache as built so ToggleRenderers does not collect again.
            _isRendersCached = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void FilterByLayer()
        {
            _isFilteredByLayer = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public IEnumerator Start()
        {
            // Registration happens at once, before the bootstrap wait; if Instance is null at this
            // point, the node is never registered.
            if (LocalPlayerOcclusionController.Instance != null)
            {
                LocalPlayerOcclusionController.Instance.Register(this);
            }

            // Waits one frame per loop until the gameplay bootstrap completes.
            while (!GameplayManager.HasBootStrapped)
            {
                yield return null;
            }

            CacheRenderers();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnDestroy()
        {
            // Removes this node from the controller so later rule updates skip it.
            if (LocalPlayerOcclusionController.Instance != null)
            {
                LocalPlayerOcclusionController.Instance.Unregister(this);
            }
        }
    }
}
