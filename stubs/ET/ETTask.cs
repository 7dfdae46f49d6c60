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

        public static ETTask CompletedTask { get; } = new ETTask { done = true };

        bool done;
        ExceptionDispatchInfo error;
        Action continuation;

        public static ETTask Create(bool fromPool = false) => new ETTask();

        internal static void HandleException(Exception e) => ExceptionHandler?.Invoke(e);

        internal static void ClearExceptionHandler() => ExceptionHandler = null;

        public ETTask GetAwaiter() => this;

        public bool IsCompleted => done;

        public void GetResult() => error?.Throw();

        public void OnCompleted(Action action)
        {
            if (done) action();
            else continuation += action;
        }

        public void UnsafeOnCompleted(Action action) => OnCompleted(action);

        public void SetResult() => Complete(null);

        public void SetException(Exception e) => Complete(ExceptionDispatchInfo.Capture(e));

        void Complete(ExceptionDispatchInfo e)
        {
            if (done) throw new InvalidOperationException("ETTask already completed");
            done = true;
            error = e;
            Action run = continuation;
            continuation = null;
            run?.Invoke();
        }

        // Runs the task without awaiting it; a fault goes to ExceptionHandler.
        public void Coroutine()
        {
            OnCompleted(() =>
            {
                if (error != null) HandleException(error.SourceException);
            });
        }
    }

    [AsyncMethodBuilder(typeof(ETAsyncTaskMethodBuilder<>))]
    public class ETTask<T> : ICriticalNotifyCompletion
    {
        bool done;
        T result;
        ExceptionDispatchInfo error;
        Action continuation;

        public ETTask<T> GetAwaiter() => this;

        public bool IsCompleted => done;

        public T GetResult()
        {
            error?.Throw();
            return result;
        }

        public void OnCompleted(Action action)
        {
            if (done) action();
            else continuation += action;
        }

        public void UnsafeOnCompleted(Action action) => OnCompleted(action);

        public void SetResult(T value)
        {
            result = value;
            Complete(null);
        }

        public void SetException(Exception e) => Complete(ExceptionDispatchInfo.Capture(e));

        void Complete(ExceptionDispatchInfo e)
        {
            if (done) throw new InvalidOperationException("ETTask already completed");
            done = true;
            error = e;
            Action run = continuation;
            continuation = null;
            run?.Invoke();
        }

        public void Coroutine()
        {
            OnCompleted(() =>
            {
                if (error != null) ETTask.HandleException(error.SourceException);
            });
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

        public void Add(Action action) => actions?.Add(action);

        public void Remove(Action action) => actions?.Remove(action);

        public bool IsCancel() => actions == null;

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
