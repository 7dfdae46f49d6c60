// Stand-in for the ET framework's ETTask / ETTask<T> (library not available here): an awaitable whose continuations run at once when it completes, with its own async method builders.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace ET
{
    [AsyncMethodBuilder(typeof(ETAsyncTaskMethodBuilder))]
    public class ETTask : ICriticalNotifyCompletion
    {
        // Receives the exceptions of tasks started with Coroutine().
        public static event Action<Exception> ExceptionHandler;

        public static ETTask CompletedTask { get; } = new ETTask { core = { done = true } };

        readonly TaskCore core = new TaskCore();

        /// <summary>
        /// Create always makes a new task in this stub, unlike ET's ETTask.Create, which takes a
        /// flag to reuse a pooled task.
        /// </summary>
        internal static ETTask Create() => new ETTask();

        internal static void HandleException(Exception e) => ExceptionHandler?.Invoke(e);

        internal static void ClearExceptionHandler() => ExceptionHandler = null;

        public ETTask GetAwaiter() => this;

        public bool IsCompleted => core.done;

        public void GetResult() => core.error?.Throw();

        public void OnCompleted(Action action) => core.OnCompleted(action);

        public void UnsafeOnCompleted(Action action) => core.OnCompleted(action);

        internal void SetResult() => core.Complete(null);

        internal void SetException(Exception e) => core.Complete(ExceptionDispatchInfo.Capture(e));

        // Runs the task without awaiting it; a fault goes to ExceptionHandler.
        public void Coroutine()
        {
            core.OnCompleted(() =>
            {
                if (core.error != null) HandleException(core.error.SourceException);
            });
        }
    }

    [AsyncMethodBuilder(typeof(ETAsyncTaskMethodBuilder<>))]
    public class ETTask<T> : ICriticalNotifyCompletion
    {
        readonly TaskCore core = new TaskCore();
        T result;

        public ETTask<T> GetAwaiter() => this;

        public bool IsCompleted => core.done;

        public T GetResult()
        {
            core.error?.Throw();
            return result;
        }

        public void OnCompleted(Action action) => core.OnCompleted(action);

        public void UnsafeOnCompleted(Action action) => core.OnCompleted(action);

        internal void SetResult(T value)
        {
            result = value;
            core.Complete(null);
        }

        internal void SetException(Exception e) => core.Complete(ExceptionDispatchInfo.Capture(e));
    }

    // What ETTask and ETTask<T> share: whether it is done, its fault, and the continuations waiting for it.
    sealed class TaskCore
    {
        internal bool done;
        internal ExceptionDispatchInfo error;
        Action continuation;

        internal void OnCompleted(Action action)
        {
            if (done) action();
            else continuation += action;
        }

        internal void Complete(ExceptionDispatchInfo e)
        {
            if (done) throw new InvalidOperationException("ETTask already completed");
            done = true;
            error = e;
            Action run = continuation;
            continuation = null;
            run?.Invoke();
        }
    }

    public struct ETAsyncTaskMethodBuilder
    {
        ETTask task;

        public static ETAsyncTaskMethodBuilder Create() => new ETAsyncTaskMethodBuilder { task = new ETTask() };

        public ETTask Task => task;

        public void SetResult() => task.SetResult();

        public void SetException(Exception e) => task.SetException(e);

        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine => stateMachine.MoveNext();

        public void SetStateMachine(IAsyncStateMachine stateMachine) { }

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine
            => awaiter.OnCompleted(stateMachine.MoveNext);

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine
            => awaiter.UnsafeOnCompleted(stateMachine.MoveNext);
    }

    public struct ETAsyncTaskMethodBuilder<T>
    {
        ETTask<T> task;

        public static ETAsyncTaskMethodBuilder<T> Create() => new ETAsyncTaskMethodBuilder<T> { task = new ETTask<T>() };

        public ETTask<T> Task => task;

        public void SetResult(T result) => task.SetResult(result);

        public void SetException(Exception e) => task.SetException(e);

        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine => stateMachine.MoveNext();

        public void SetStateMachine(IAsyncStateMachine stateMachine) { }

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine
            => awaiter.OnCompleted(stateMachine.MoveNext);

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine
            => awaiter.UnsafeOnCompleted(stateMachine.MoveNext);
    }

    public class ETCancellationToken
    {
        System.Collections.Generic.List<Action> actions = new System.Collections.Generic.List<Action>();

        internal void Add(Action action) => actions?.Add(action);

        internal void Remove(Action action) => actions?.Remove(action);

        internal bool IsCancel() => actions == null;

        // Runs every registered action once; later Cancel calls do nothing.
        public void Cancel()
        {
            if (actions == null) return;
            Action[] run = actions.ToArray();
            actions = null;
            foreach (Action action in run) action();
        }
    }

    public static class ETTaskHelper
    {
        public static bool IsCancel(this ETCancellationToken self) => self != null && self.IsCancel();
    }
}
