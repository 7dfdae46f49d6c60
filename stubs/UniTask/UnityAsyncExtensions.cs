// Stand-in for UniTask's await support for Unity's AsyncOperation (library not available here): resumes when the operation is done.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Networking;

namespace Cysharp.Threading.Tasks
{
    public static class UnityAsyncExtensions
    {
        public static WebRequestAwaiter GetAwaiter(this UnityWebRequestAsyncOperation operation) => new WebRequestAwaiter(operation);

        public readonly struct WebRequestAwaiter : ICriticalNotifyCompletion
        {
            readonly UnityWebRequestAsyncOperation operation;

            internal WebRequestAwaiter(UnityWebRequestAsyncOperation operation) { this.operation = operation; }

            public bool IsCompleted => operation.isDone;

            /// <summary>
            /// Returns the request even when it failed, whereas UniTask throws
            /// UnityWebRequestException for a failed request.
            /// </summary>
            public UnityWebRequest GetResult() => operation.webRequest;

            public void OnCompleted(Action continuation)
            {
                if (operation.isDone) continuation();
                else operation.completed += _ => continuation();
            }

            public void UnsafeOnCompleted(Action continuation) => OnCompleted(continuation);
        }
    }
}
