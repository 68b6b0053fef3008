// Stand-in for UniTask (Cysharp.Threading.Tasks): a small working awaitable over System.Threading.Tasks, its frames and delays run by the engine frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Cysharp.Threading.Tasks
{
    /// <summary>
    /// An awaitable operation without a result; default is completed.
    /// </summary>
    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder))]
    public readonly partial struct UniTask
    {
        private readonly Task task;

        public UniTask(Task task)
        {
            this.task = task;
        }

        public static UniTask CompletedTask => default;

        public Task AsTask()
        {
            return task ?? Task.CompletedTask;
        }

        public Awaiter GetAwaiter()
        {
            return new Awaiter(AsTask());
        }

        /// <summary>
        /// Runs on without being awaited; an exception is logged, as UniTask reports unobserved ones.
        /// </summary>
        public void Forget()
        {
            UniTaskLoopRunner.LogFaults(AsTask());
        }

        public static implicit operator UniTask(Task task)
        {
            return new UniTask(task);
        }

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            private readonly Task task;

            public Awaiter(Task task)
            {
                this.task = task;
            }

            public bool IsCompleted => task.IsCompleted;

            public void GetResult()
            {
                task.GetAwaiter().GetResult();
            }

            public void OnCompleted(Action continuation)
            {
                task.ConfigureAwait(false).GetAwaiter().OnCompleted(continuation);
            }

            public void UnsafeOnCompleted(Action continuation)
            {
                task.ConfigureAwait(false).GetAwaiter().UnsafeOnCompleted(continuation);
            }
        }
    }

    /// <summary>
    /// An awaitable operation with a result.
    /// </summary>
    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder<>))]
    public readonly struct UniTask<T>
    {
        private readonly Task<T> task;

        public UniTask(T result)
        {
            task = Task.FromResult(result);
        }

        public UniTask(Task<T> task)
        {
            this.task = task;
        }

        public Task<T> AsTask()
        {
            return task ?? Task.FromResult(default(T));
        }

        public Awaiter GetAwaiter()
        {
            return new Awaiter(AsTask());
        }

        public void Forget()
        {
            UniTaskLoopRunner.LogFaults(AsTask());
        }

        public static implicit operator UniTask(UniTask<T> task)
        {
            return new UniTask(task.AsTask());
        }

        public static implicit operator UniTask<T>(Task<T> task)
        {
            return new UniTask<T>(task);
        }

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            private readonly Task<T> task;

            public Awaiter(Task<T> task)
            {
                this.task = task;
            }

            public bool IsCompleted => task.IsCompleted;

            public T GetResult()
            {
                return task.GetAwaiter().GetResult();
            }

            public void OnCompleted(Action continuation)
            {
                task.ConfigureAwait(false).GetAwaiter().OnCompleted(continuation);
            }

            public void UnsafeOnCompleted(Action continuation)
            {
                task.ConfigureAwait(false).GetAwaiter().UnsafeOnCompleted(continuation);
            }
        }
    }

    /// <summary>
    /// The result of an async method that is started and never awaited.
    /// </summary>
    [AsyncMethodBuilder(typeof(AsyncUniTaskVoidMethodBuilder))]
    public readonly struct UniTaskVoid
    {
        public void Forget()
        {
        }
    }

    /// <summary>
    /// A UniTask completed by hand.
    /// </summary>
    public class UniTaskCompletionSource
    {
        private readonly TaskCompletionSource<bool> source = new TaskCompletionSource<bool>();

        public UniTask Task => new UniTask(source.Task);

        public bool TrySetResult()
        {
            return source.TrySetResult(true);
        }

        public bool TrySetException(Exception exception)
        {
            return source.TrySetException(exception);
        }

        public bool TrySetCanceled(CancellationToken cancellationToken = default)
        {
            return source.TrySetCanceled(cancellationToken);
        }
    }

    /// <summary>
    /// A UniTask with a result completed by hand.
    /// </summary>
    public class UniTaskCompletionSource<T>
    {
        private readonly TaskCompletionSource<T> source = new TaskCompletionSource<T>();

        public UniTask<T> Task => new UniTask<T>(source.Task);

        public bool TrySetResult(T result)
        {
            return source.TrySetResult(result);
        }

        public bool TrySetException(Exception exception)
        {
            return source.TrySetException(exception);
        }

        public bool TrySetCanceled(CancellationToken cancellationToken = default)
        {
            return source.TrySetCanceled(cancellationToken);
        }
    }

    /// <summary>
    /// Turns tasks into UniTasks.
    /// </summary>
    public static class UniTaskExtensions
    {
        public static UniTask AsUniTask(this Task task)
        {
            return new UniTask(task);
        }

        public static UniTask<T> AsUniTask<T>(this Task<T> task)
        {
            return new UniTask<T>(task);
        }

        public static void Forget(this Task task)
        {
            UniTaskLoopRunner.LogFaults(task);
        }
    }
}
