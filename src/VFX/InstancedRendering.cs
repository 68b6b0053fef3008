/*
 * Draws many objects that share a mesh and material as GPU instances, grouped under a key made of
 * the mesh and material instance ids. The service keeps one group per key; adding an object
 * rebuilds that group's GPU buffers at the new object count, and removing the last object drops
 * the group. Each tick, every group with a moved transform gathers all its world matrices into a
 * structured buffer, then a command buffer dispatches a compute kernel with that list, three
 * per-LOD output buffers, a count buffer and camera data. Asynchronous readbacks then copy the
 * counts and per-LOD matrices back into arrays, and the material is bound to the LOD buffers and
 * an object count.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Runtime.CompilerServices;
using SYSALIN.Ship;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Rendering;

namespace VFX
{
    /// <summary>
    /// Key for a render group: two keys are equal only when both the mesh id and the material id
    /// match, and the struct also serves as its own comparer, so a default instance can be handed
    /// to the dictionary.
    /// </summary>
    public struct InstancedRenderID : IEqualityComparer<InstancedRenderID>
    {
        public int _meshID;
        public int _materialID;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public InstancedRenderID(int meshID, int materialID)
        {
            _meshID = meshID;
            _materialID = materialID;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(InstancedRenderID x, InstancedRenderID y)
        {
            return x._meshID == y._meshID && x._materialID == y._materialID;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetHashCode(InstancedRenderID obj)
        {
            // Equal keys always hash the same; distinct pairs may share a hash, which the Equals
            // check resolves. Example: mesh 3 and material 2 give 3 | (2 << 4) = 3 | 32 = 35.
            return (obj._meshID) | (obj._materialID << 4);
        }
    }

    /// <summary>
    /// One mesh/material group: its objects, three LOD meshes, the shared material, and the GPU
    /// buffers and command buffer used for its compute pass and readbacks.
    /// </summary>
    public class InstancedRenderGroup
    {
        public static readonly int LODQualityIndex;

        public List<IInstancedRenderObject> _objectList;

        public Mesh _meshLod0;
        public Mesh _meshLod1;
        public Mesh _meshLod2;
        public Material _material;

        public ComputeBuffer _argsBuffer;
        /// <summary>
        /// Indirect draw arguments in order: index count, instance count, start index, base vertex
        /// and start instance.
        /// </summary>
        public uint[] args = new uint[5] { 0, 0, 0, 0, 0 };

        public ComputeBuffer _fullMatrixListBuffer;
        public ComputeBuffer _matrixListBufferLod0;
        public ComputeBuffer _matrixListBufferLod1;
        public ComputeBuffer _matrixListBufferLod2;

        public ComputeBuffer _matrixBufferCount;

        public List<Matrix4x4> _fullMatrixList;

        public Matrix4x4[] _matrixList0;
        public Matrix4x4[] _matrixList1;
        public Matrix4x4[] _matrixList2;

        public ComputeShader _instanceRenderLodCS;

        /// <summary>
        /// Receives the three ints read back from _matrixBufferCount after each pass.
        /// </summary>
        public int[] _matrixCountReadbackArray = new int[3];

        public CommandBuffer _cmb;

        public int resetKern, computeLodKern;

        public int _asyncRequestCount;

        public int Count { [MethodImpl(MethodImplOptions.NoInlining)] get => _objectList.Count; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Shutdown()
        {
            // Each buffer is released and nulled, so a second call, or the rebuild in the
            // service's Add, has nothing left to free; the command buffer and the compute shader
            // copy are not released here.
            _argsBuffer?.Release();
            _argsBuffer = null;
            _fullMatrixListBuffer?.Release();
            _fullMatrixListBuffer = null;
            _matrixListBufferLod0?.Release();
            _matrixListBufferLod0 = null;
            _matrixListBufferLod1?.Release();
            _matrixListBufferLod1 = null;
            _matrixListBufferLod2?.Release();
            _matrixListBufferLod2 = null;

            _matrixBufferCount?.Release();
            _matrixBufferCount = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(IInstancedRenderObject o)
        {
            // Only grows the list and rebinds the material; the buffer sizes stay as they are
            // here.
            _objectList.Add(o);

            PopulateLodGroups(_objectList.Count, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Remove(IInstancedRenderObject o)
        {
            // An object that is not in the group leaves everything untouched.
            if (_objectList.Remove(o) == false)
                return;

            PopulateLodGroups(_objectList.Count, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdatePositions()
        {
            // The property pattern returns on a null list as well as an empty one.
            if (_objectList is not { Count: > 0 })
                return;

            _fullMatrixList = new List<Matrix4x4>(_objectList.Count);
            // Uses GetWorldMatrix() when every object reports a changed transform and
            // GetWorldMatrix(true) otherwise, so in a mixed group the unchanged objects rebuild
            // their matrices too.
            _fullMatrixList.AddRange(_objectList.TrueForAll(x => x.TransformChanged)
                ? _objectList.Select(x => x.GetWorldMatrix())
                : _objectList.Select(x => x.GetWorldMatrix(true)));

            // The structured buffer was sized to the object count in the service's Add, so the
            // list must not be longer than that.
            _fullMatrixListBuffer.SetData(_fullMatrixList);

            PopulateLodGroups(_objectList.Count, true);
            DrawIndirect();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawIndirect()
        {
            // Camera.main must exist; its position and matrices feed the compute pass.
            var position = Camera.main.transform.position;
            var projectionMatrix = Camera.main.projectionMatrix;
            var worldToCameraMatrix = Camera.main.worldToCameraMatrix;
            var localToWorldMatrix = Camera.main.transform.localToWorldMatrix;

            _cmb.Clear();
            
            _cmb.SetComputeBufferParam(_instanceRenderLodCS, computeLodKern, "_matrixBufferCount", _matrixBufferCount);
            _cmb.SetComputeBufferParam(_instanceRenderLodCS, computeLodKern, "_fullMatrixList", _fullMatrixListBuffer);
            _cmb.SetComputeBufferParam(_instanceRenderLodCS, computeLodKern, "_matrixListLod0", _matrixListBufferLod0);
            _cmb.SetComputeBufferParam(_instanceRenderLodCS, computeLodKern, "_matrixListLod1", _matrixListBufferLod1);
            _cmb.SetComputeBufferParam(_instanceRenderLodCS, computeLodKern, "_matrixListLod2", _matrixListBufferLod2);
            _cmb.SetComputeVectorParam(_instanceRenderLodCS, "_camPosition",
                new Vector4(position.x, position.y, position.z, 0));
            _cmb.SetComputeMatrixParam(_instanceRenderLodCS, "inverseViewProj", 
                (projectionMatrix * worldToCameraMatrix * localToWorldMatrix).inverse);
            // One thread group per 64 matrices, rounded up: 100 objects give (100 + 63) / 64 = 2
            // groups.
            _cmb.DispatchCompute(_instanceRenderLodCS, computeLodKern, (_fullMatrixList.Count + 63) / 64, 1, 1);

            // The pass's per-LOD counts are read back first; then the counter is reset to the full
            // count, inside the same command buffer, so the next frame's pass starts from a known
            // value.
            _cmb.RequestAsyncReadback(_matrixBufferCount, MatrixCountReadback);
            // Example: with 100 objects the counter becomes {100, 0, 0}.
            _cmb.SetComputeBufferData(_matrixBufferCount, new int[] { _fullMatrixList.Count, 0, 0 });
            
            // Each LOD buffer is read back into its own array through the matching callback.
            _cmb.RequestAsyncReadback(_matrixListBufferLod0, MatrixLod0Readback);
            _cmb.RequestAsyncReadback(_matrixListBufferLod1, MatrixLod1Readback);
            _cmb.RequestAsyncReadback(_matrixListBufferLod2, MatrixLod2Readback);
            
            // The command buffer runs on the default compute queue without blocking the caller;
            // the readback callbacks run later, once the data is available.
            Graphics.ExecuteCommandBufferAsync(_cmb, ComputeQueueType.Default);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PopulateLodGroups(int matrixCount, bool updateTransforms)
        {
            if (updateTransforms == true)
            {
                // The indirect arguments come from submesh 0 of the LOD0 mesh, and the instance
                // count is left at 0.
                args[0] = _meshLod0.GetIndexCount(0);
                args[1] = 0;
                args[2] = _meshLod0.GetIndexStart(0);
                args[3] = _meshLod0.GetBaseVertex(0);
                args[4] = 0;
                _argsBuffer.SetData(args);
            }
            // Every call binds the object count and all three LOD buffers, so calling this after a
            // buffer rebuild points the shader at the new buffers.
            _material.SetInt("_Size", matrixCount);

            _material.SetBuffer("_MatricesLod0", _matrixListBufferLod0);
            _material.SetBuffer("_MatricesLod1", _matrixListBufferLod1);
            _material.SetBuffer("_MatricesLod2", _matrixListBufferLod2);
        }

        /// <summary>
        /// Each wrapper forwards to MatrixReadback with its own destination array, keeping the
        /// single-argument callback form the readback request expects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MatrixLod0Readback(AsyncGPUReadbackRequest request)
        {
            MatrixReadback(request, ref _matrixList0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MatrixLod1Readback(AsyncGPUReadbackRequest request)
        {
            MatrixReadback(request, ref _matrixList1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MatrixLod2Readback(AsyncGPUReadbackRequest request)
        {
            MatrixReadback(request, ref _matrixList2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MatrixReadback(AsyncGPUReadbackRequest request, ref Matrix4x4[] dstArray)
        {
            if (request.hasError)
            {
                Debug.LogError($"Matrix Readback Error : Request Type {request.GetType().Name} : Request Layer {request.layer}");
                return;
            }

            // A pending request is waited on, then errors are checked again before anything is
            // copied.
            if (request.done == false)
                request.WaitForCompletion();

            if (request.hasError)
            {
                Debug.LogError($"Matrix Readback Error : Request Type {request.GetType().Name} : Request Layer {request.layer}", this._material);
                return;
            }
                
            // Replaces the destination with a fresh array sized to the returned data.
            dstArray = request.GetData<Matrix4x4>().ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MatrixCountReadback(AsyncGPUReadbackRequest request)
        {
            // Failed count readbacks are dropped without logging, keeping the previous counts.
            if (request.hasError)
                return;

            if (request.done == false)
                request.WaitForCompletion();

            if (request.hasError)
                return;
            
            _matrixCountReadbackArray = request.GetData<int>().ToArray();
        }

        static InstancedRenderGroup()
        {
            // Property id resolved once, when the type is first used.
            InstancedRenderGroup.LODQualityIndex = Shader.PropertyToID("LOD_Quality_Level");
        }
    }

    /// <summary>
    /// Service that owns every render group keyed by InstancedRenderID; Initialize must have run
    /// before Add or Remove, which use the dictionary directly.
    /// </summary>
    public class InstancedRenderGroups : GraphicsServiceBase<InstancedRenderGroups>
    {
        public Dictionary<InstancedRenderID, InstancedRenderGroup> _groups;

        /// <summary>
        /// The LOD compute shader; each new group runs its own copy of it.
        /// </summary>
        public ComputeShader _instanceRenderLodCS;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IEnumerator Initialize()
        {
            yield return this;

            // A default InstancedRenderID serves as the comparer, because the struct implements
            // IEqualityComparer for its own type.
            _groups = new Dictionary<InstancedRenderID, InstancedRenderGroup>(new InstancedRenderID());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Tick(float dt)
        {
            if (_groups == null)
                return;

            if (_groups.Count <= 0)
                return;
            
            foreach (var o in _groups)
            {
                // Groups with no moved transform skip their GPU update this tick.
                if (o.Value._objectList.Any(x => x.TransformChanged == true) == false)
                    continue;
                
                o.Value.UpdatePositions();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Shutdown()
        {
            // Each group is shut down from a copied list of values, then the dictionary is
            // dropped.
            _groups?.Values.ToList().ForEach(x => x.Shutdown());
            _groups = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(IInstancedRenderObject o)
        {
            // The object must return a non-null mesh and material, since GenerateID reads both
            // instance ids.
            var id = GenerateID(o);

            // The first object for a key creates the group and supplies its LOD meshes and
            // material; later objects with the same key share those, whatever LOD meshes they
            // carry themselves.
            if (_groups.TryGetValue(id, out var g) == false)
                _groups.Add(id, g = new InstancedRenderGroup()
                {
                    _asyncRequestCount = 3,
                    _cmb = new CommandBuffer()
                    {
                        name = $"Instance Rendering Command Buffer : {GetType().Name}",
                    },
                    _instanceRenderLodCS = UnityEngine.Object.Instantiate(_instanceRenderLodCS),
                    _objectList = new List<IInstancedRenderObject>(),

                    _meshLod0 = o.GetMesh(),
                    _meshLod1 = o.GetMeshLod1(),
                    _meshLod2 = o.GetMeshLod2(),
                    _material = o.GetMaterial(),

                    _fullMatrixList = new List<Matrix4x4>(),
                });

            // The object is added straight to the list, not through the group's Add.
            g._objectList.Add(o);

            // Every add releases and reallocates all of the group's buffers at the new count, so
            // adding n objects one at a time rebuilds them n times.
            g.Shutdown();

            g._argsBuffer = new ComputeBuffer(5, sizeof(uint), ComputeBufferType.IndirectArguments);
            // One 4x4 float matrix per object: 16 floats of 4 bytes, a 64-byte stride.
            g._fullMatrixListBuffer = new ComputeBuffer(g._objectList.Count, 4 * 4 * sizeof(float),
                ComputeBufferType.Structured, ComputeBufferMode.Dynamic);

            // Holds three ints; the first is set to the full matrix count after each readback.
            g._matrixBufferCount =
                new ComputeBuffer(3, sizeof(int), ComputeBufferType.IndirectArguments);

            g._matrixListBufferLod0 = new ComputeBuffer(g._objectList.Count, 4 * 4 * sizeof(float),
                ComputeBufferType.Structured);
            g._matrixListBufferLod1 = new ComputeBuffer(g._objectList.Count, 4 * 4 * sizeof(float),
                ComputeBufferType.Structured);
            g._matrixListBufferLod2 = new ComputeBuffer(g._objectList.Count, 4 * 4 * sizeof(float),
                ComputeBufferType.Structured);

            g.resetKern = g._instanceRenderLodCS.FindKernel("ResetKernel");
            g.computeLodKern = g._instanceRenderLodCS.FindKernel("FrustrumKernel");

            // Refills the indirect arguments and binds the material to the new buffers.
            g.PopulateLodGroups(g._objectList.Count, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Remove(IInstancedRenderObject o)
        {
            var id = GenerateID(o);
            
            // Unknown keys and already-empty groups are ignored.
            if (_groups.TryGetValue(id, out var g) == false || g.Count <= 0)
                return;
            
            g.Remove(o);

            // Re-uploads the matrices and reruns the pass right away; the buffers keep the size
            // set at the last add.
            g.UpdatePositions();
            
            if (g.Count > 0)
                return;

            // Removing the last object drops the key and frees the group's buffers.
            _groups.Remove(id);
            g.Shutdown();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public InstancedRenderID GenerateID(IInstancedRenderObject o)
        {
            // The key pairs the mesh's instance id with the material's.
            return new InstancedRenderID(o.GetMesh().GetInstanceID(), o.GetMaterial().GetInstanceID());
        }
    }
}
