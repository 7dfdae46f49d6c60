// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest and UnityEngine.WWWForm (engine not available here): nothing is sent, every request ends in a connection error.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();

        public void AddField(string fieldName, string value) => fields[fieldName] = value;
    }

    public class AsyncOperation
    {
        internal bool isDone { get; set; }

        internal event Action<AsyncOperation> completed;

        internal void Finish()
        {
            isDone = true;
            completed?.Invoke(this);
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        /// <summary>
        /// Always empty in this stub, unlike Unity, where text holds the downloaded response body.
        /// </summary>
        public string text => "";
        public byte[] data => Array.Empty<byte>();
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequest webRequest { get; set; }
    }

    public class UnityWebRequest
    {
        public enum Result { InProgress, ConnectionError, ProtocolError }

        public string url { get; set; }
        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Get(string uri) => new UnityWebRequest { url = uri };

        /// <summary>
        /// The form is ignored here, unlike Unity, which sends its fields as the request body.
        /// </summary>
        public static UnityWebRequest Post(string uri, WWWForm form) => new UnityWebRequest { url = uri };

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which adds the header to the request.
        /// </summary>
        public void SetRequestHeader(string name, string value) { }

        // No network here: the request fails as if the host could not be reached, one frame later.
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation { webRequest = this };
            void Done()
            {
                Engine.OnFrame -= Done;
                result = Result.ConnectionError;
                error = "Cannot connect to destination host";
                op.Finish();
            }
            Engine.OnFrame += Done;
            return op;
        }
    }
}
