// Stand-in for Unity.Collections, Unity.Jobs and Unity.Burst: NativeArray over a managed array, jobs that run at once on Schedule, inert Burst attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Unity.Collections
{
    public enum Allocator { Invalid = 0, None = 1, Temp = 2, TempJob = 3, Persistent = 4, AudioKernel = 5 }
    public enum NativeArrayOptions { UninitializedMemory = 0, ClearMemory = 1 }

    /// <summary>A native array, here a managed array; Dispose frees it.</summary>
    public struct NativeArray<T> : IDisposable, IEnumerable<T>, IEquatable<NativeArray<T>> where T : struct
    {
        private T[] _items;

        public NativeArray(int length, Allocator allocator, NativeArrayOptions options = NativeArrayOptions.ClearMemory)
        {
            _items = new T[length];
        }

        public NativeArray(T[] array, Allocator allocator)
        {
            _items = (T[])array.Clone();
        }

        public NativeArray(NativeArray<T> array, Allocator allocator)
        {
            _items = array.ToArray();
        }

        public int Length => _items?.Length ?? 0;
        public bool IsCreated => _items != null;

        public T this[int index]
        {
            get => _items[index];
            set => _items[index] = value;
        }

        public void Dispose() => _items = null;
        public T[] ToArray() => _items == null ? new T[0] : (T[])_items.Clone();
        public void CopyFrom(T[] array) => Array.Copy(array, _items, _items.Length);
        public void CopyFrom(NativeArray<T> array) => Array.Copy(array._items, _items, _items.Length);
        public void CopyTo(T[] array) => Array.Copy(_items, array, _items.Length);
        public void CopyTo(NativeArray<T> array) => Array.Copy(_items, array._items, _items.Length);
        public static void Copy(NativeArray<T> src, NativeArray<T> dst) => Array.Copy(src._items, dst._items, src.Length);
        public static void Copy(T[] src, NativeArray<T> dst) => Array.Copy(src, dst._items, src.Length);
        public static void Copy(NativeArray<T> src, T[] dst) => Array.Copy(src._items, dst, src.Length);
        /// <summary>
        /// Copies the range, unlike Unity, whose GetSubArray returns a view over the same memory,
        /// so writes to the result do not reach the source array.
        /// </summary>
        public NativeArray<T> GetSubArray(int start, int length)
        {
            var r = new NativeArray<T>(length, Allocator.None);
            Array.Copy(_items, start, r._items, 0, length);
            return r;
        }

        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)(_items ?? new T[0])).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public bool Equals(NativeArray<T> other) => ReferenceEquals(_items, other._items);
        public override bool Equals(object obj) => obj is NativeArray<T> o && Equals(o);
        public override int GetHashCode() => _items?.GetHashCode() ?? 0;
    }
}

namespace Unity.Collections.LowLevel.Unsafe
{
    /// <summary>Sizes and copies of unmanaged values.</summary>
    public static class UnsafeUtility
    {
        public static int SizeOf<T>() where T : struct => System.Runtime.InteropServices.Marshal.SizeOf<T>();
        /// <summary>
        /// Always true here, whereas Unity returns false for types that are not blittable.
        /// </summary>
        public static bool IsBlittable<T>() where T : struct => true;
        /// <summary>
        /// A boxing cast that throws unless U and T are the same type, whereas Unity reinterprets
        /// the bits.
        /// </summary>
        public static T As<U, T>(ref U from) => (T)(object)from;
    }
}

namespace Unity.Jobs
{
    public interface IJob
    {
        void Execute();
    }

    public interface IJobParallelFor
    {
        void Execute(int index);
    }

    /// <summary>A scheduled job; the stand-in runs jobs when scheduled, so every handle is complete.</summary>
    public struct JobHandle
    {
        public bool IsCompleted => true;
        public void Complete() { }
        public static void ScheduleBatchedJobs() { }
        public static JobHandle CombineDependencies(JobHandle a, JobHandle b) => default;
        public static void CompleteAll(ref JobHandle a, ref JobHandle b) { }
    }

    public static class IJobExtensions
    {
        public static JobHandle Schedule<T>(this T jobData, JobHandle dependsOn = default) where T : struct, IJob
        {
            // Runs the job at once on the calling thread, unlike Unity, which queues it for worker
            // threads.
            jobData.Execute();
            return default;
        }

        public static void Run<T>(this T jobData) where T : struct, IJob => jobData.Execute();
    }

    public static class IJobParallelForExtensions
    {
        public static JobHandle Schedule<T>(this T jobData, int arrayLength, int innerloopBatchCount, JobHandle dependsOn = default) where T : struct, IJobParallelFor
        {
            // Runs every index in order on the calling thread and ignores the batch count.
            for (int i = 0; i < arrayLength; i++) jobData.Execute(i);
            return default;
        }

        public static void Run<T>(this T jobData, int arrayLength) where T : struct, IJobParallelFor
        {
            for (int i = 0; i < arrayLength; i++) jobData.Execute(i);
        }
    }
}

namespace Unity.Burst
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Assembly)]
    public class BurstCompileAttribute : Attribute
    {
        public BurstCompileAttribute() { }
        public bool CompileSynchronously { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class BurstDiscardAttribute : Attribute
    {
    }
}

namespace Unity.Burst.Intrinsics
{
    /// <summary>A 128-bit SIMD value.</summary>
    public struct v128
    {
        public ulong ULong0;
        public ulong ULong1;
    }
}

namespace Unity.VisualScripting
{
    /// <summary>Marks a type for Visual Scripting's settings; inert.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum)]
    public sealed class IncludeInSettingsAttribute : Attribute
    {
        public IncludeInSettingsAttribute(bool include) { }
    }
}
