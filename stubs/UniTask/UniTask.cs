// Stand-in for Cysharp's UniTask (library not available here): an awaitable async return type over Task, with Delay on the simulated clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    // The game only names this type in a using alias.
    public enum PlayerLoopTiming { }

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder))]
    public readonly struct UniTask
    {
        internal readonly Task task;

        internal UniTask(Task task) { this.task = task; }

        internal Task AsTask() => task ?? Task.CompletedTask;

        /// <summary>
        /// Each awaiter wraps the same Task, so a UniTask here can be awaited any number of times;
        /// UniTask's pooled sources, such as the one behind Delay, allow a single await.
        /// </summary>
        public Awaiter GetAwaiter() => new Awaiter(AsTask());

        // Completes on the first frame at which the simulated clock has moved on by the delay.
        public static UniTask Delay(int millisecondsDelay)
        {
            var source = new TaskCompletionSource<bool>();
            Delays.Add(Time.time + millisecondsDelay / 1000f, source);
            return new UniTask(source.Task);
        }

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            readonly TaskAwaiter inner;

            internal Awaiter(Task task) { inner = task.GetAwaiter(); }

            public bool IsCompleted => inner.IsCompleted;

            public void GetResult() => inner.GetResult();

            public void OnCompleted(Action continuation) => inner.OnCompleted(continuation);

            public void UnsafeOnCompleted(Action continuation) => inner.UnsafeOnCompleted(continuation);
        }

        // Pending delays, finished from Engine.OnFrame; dropped on Engine.Reset.
        static class Delays
        {
            static readonly List<(float due, TaskCompletionSource<bool> source)> pending =
                new List<(float, TaskCompletionSource<bool>)>();

            static Delays()
            {
                Engine.OnFrame += Update;
                Engine.OnReset += pending.Clear;
            }

            internal static void Add(float due, TaskCompletionSource<bool> source) => pending.Add((due, source));

            static void Update()
            {
                foreach (var item in pending.ToArray())
                {
                    if (Time.time >= item.due - 0.0001f)
                    {
                        pending.Remove(item);
                        item.source.TrySetResult(true);
                    }
                }
            }
        }
    }

    public struct AsyncUniTaskMethodBuilder
    {
        AsyncTaskMethodBuilder inner;

        public static AsyncUniTaskMethodBuilder Create() => new AsyncUniTaskMethodBuilder { inner = AsyncTaskMethodBuilder.Create() };

        public UniTask Task => new UniTask(inner.Task);

        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine => inner.Start(ref stateMachine);

        public void SetStateMachine(IAsyncStateMachine stateMachine) => inner.SetStateMachine(stateMachine);

        public void SetResult() => inner.SetResult();

        public void SetException(Exception exception) => inner.SetException(exception);

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine => inner.AwaitOnCompleted(ref awaiter, ref stateMachine);

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine => inner.AwaitUnsafeOnCompleted(ref awaiter, ref stateMachine);
    }

    public static class UniTaskExtensions
    {
        // As a Unity coroutine would, an exception from the task is logged.
        public static IEnumerator ToCoroutine(this UniTask task)
        {
            var t = task.AsTask();
            t.ContinueWith(done => Debug.LogException(done.Exception.InnerException),
                CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted | TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
            return Wait(t);
        }

        static IEnumerator Wait(Task t)
        {
            while (!t.IsCompleted) yield return null;
        }
    }
}
