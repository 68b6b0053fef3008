// Stand-in for UniTask (Cysharp.Threading.Tasks): the factory methods; frames, delays and waits advance with the engine frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    public readonly partial struct UniTask
    {
        public static UniTask<T> FromResult<T>(T value)
        {
            return new UniTask<T>(value);
        }

        public static UniTask FromException(Exception exception)
        {
            return new UniTask(Task.FromException(exception));
        }

        public static UniTask FromCanceled(CancellationToken cancellationToken = default)
        {
            return new UniTask(Task.FromCanceled(cancellationToken.IsCancellationRequested ? cancellationToken : new CancellationToken(true)));
        }

        /// <summary>
        /// Completes at the engine update of the next frame.
        /// </summary>
        public static UniTask Yield(CancellationToken cancellationToken = default)
        {
            return UniTaskLoopRunner.WaitFor(() => true, cancellationToken);
        }

        /// <summary>
        /// Completes in a later frame than the one it was asked in.
        /// </summary>
        public static UniTask NextFrame(CancellationToken cancellationToken = default)
        {
            return DelayFrame(1, cancellationToken);
        }

        public static UniTask DelayFrame(int delayFrameCount, CancellationToken cancellationToken = default)
        {
            int target = Time.frameCount + Math.Max(delayFrameCount, 1);
            return UniTaskLoopRunner.WaitFor(() => Time.frameCount >= target, cancellationToken);
        }

        public static UniTask Delay(int millisecondsDelay, bool ignoreTimeScale = false, CancellationToken cancellationToken = default)
        {
            return Delay(TimeSpan.FromMilliseconds(millisecondsDelay), ignoreTimeScale, cancellationToken);
        }

        /// <summary>
        /// Completes once the engine's time (unscaled time when asked) has moved on by the delay.
        /// </summary>
        public static UniTask Delay(TimeSpan delayTimeSpan, bool ignoreTimeScale = false, CancellationToken cancellationToken = default)
        {
            float seconds = (float)delayTimeSpan.TotalSeconds;
            float end = (ignoreTimeScale ? Time.unscaledTime : Time.time) + seconds;
            return UniTaskLoopRunner.WaitFor(() => (ignoreTimeScale ? Time.unscaledTime : Time.time) >= end, cancellationToken);
        }

        public static UniTask WaitUntil(Func<bool> predicate, CancellationToken cancellationToken = default)
        {
            return UniTaskLoopRunner.WaitFor(predicate, cancellationToken);
        }

        public static UniTask WaitWhile(Func<bool> predicate, CancellationToken cancellationToken = default)
        {
            return UniTaskLoopRunner.WaitFor(() => !predicate(), cancellationToken);
        }

        public static UniTask WhenAll(params UniTask[] tasks)
        {
            return WhenAll((IEnumerable<UniTask>)tasks);
        }

        public static UniTask WhenAll(IEnumerable<UniTask> tasks)
        {
            return new UniTask(Task.WhenAll(tasks.Select(task => task.AsTask())));
        }

        public static UniTask<T[]> WhenAll<T>(params UniTask<T>[] tasks)
        {
            return WhenAll((IEnumerable<UniTask<T>>)tasks);
        }

        public static UniTask<T[]> WhenAll<T>(IEnumerable<UniTask<T>> tasks)
        {
            return new UniTask<T[]>(Task.WhenAll(tasks.Select(task => task.AsTask())));
        }

        /// <summary>
        /// Runs the work on the thread pool.
        /// </summary>
        public static UniTask Run(Action action, CancellationToken cancellationToken = default)
        {
            return new UniTask(Task.Run(action, cancellationToken));
        }

        public static UniTask<T> Run<T>(Func<T> func, CancellationToken cancellationToken = default)
        {
            return new UniTask<T>(Task.Run(func, cancellationToken));
        }

        public static void Void(Func<UniTaskVoid> asyncAction)
        {
            asyncAction().Forget();
        }
    }

    /// <summary>
    /// Checks the waiting frames, delays and conditions at each engine update, from the frame after
    /// the one they were asked in. Engine.Reset drops them.
    /// </summary>
    internal static class UniTaskLoopRunner
    {
        private sealed class Waiter
        {
            public int AskedInFrame;
            public Func<bool> IsDone;
            public CancellationToken Cancellation;
            public TaskCompletionSource<bool> Source;
        }

        private static readonly object Gate = new object();
        private static List<Waiter> waiting = new List<Waiter>();

        static UniTaskLoopRunner()
        {
            Engine.Updated += CheckWaiting;
            Engine.Resetting += () =>
            {
                lock (Gate)
                {
                    waiting.Clear();
                }
            };
        }

        internal static UniTask WaitFor(Func<bool> isDone, CancellationToken cancellationToken)
        {
            if (isDone == null)
            {
                throw new ArgumentNullException(nameof(isDone));
            }
            var waiter = new Waiter
            {
                AskedInFrame = Time.frameCount,
                IsDone = isDone,
                Cancellation = cancellationToken,
                Source = new TaskCompletionSource<bool>()
            };
            lock (Gate)
            {
                waiting.Add(waiter);
            }
            return new UniTask(waiter.Source.Task);
        }

        internal static void LogFaults(Task task)
        {
            task.ContinueWith(faulted => Debug.LogException(faulted.Exception.GetBaseException()), TaskContinuationOptions.OnlyOnFaulted);
        }

        private static void CheckWaiting()
        {
            List<Waiter> due;
            lock (Gate)
            {
                if (waiting.Count == 0)
                {
                    return;
                }
                due = waiting;
                waiting = new List<Waiter>();
            }
            var still = new List<Waiter>();
            foreach (var waiter in due)
            {
                if (waiter.Cancellation.IsCancellationRequested)
                {
                    waiter.Source.TrySetCanceled(waiter.Cancellation);
                    continue;
                }
                if (waiter.AskedInFrame >= Time.frameCount)
                {
                    still.Add(waiter);
                    continue;
                }
                bool done;
                try
                {
                    done = waiter.IsDone();
                }
                catch (Exception exception)
                {
                    waiter.Source.TrySetException(exception);
                    continue;
                }
                if (done)
                {
                    waiter.Source.TrySetResult(true);
                }
                else
                {
                    still.Add(waiter);
                }
            }
            lock (Gate)
            {
                still.AddRange(waiting);
                waiting = still;
            }
        }
    }
}
