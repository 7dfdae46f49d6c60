// Stand-in for Google Play Common's PlayAsyncOperation and VoidResult (Play services not available here): an operation that a later frame finishes.
namespace Google.Play.Common
{
    public class PlayAsyncOperation<TResult, TError>
    {
        TResult result;

        public bool IsDone { get; private set; }
        public TError Error { get; private set; }

        public TResult GetResult() => result;

        internal void Finish(TResult result, TError error)
        {
            this.result = result;
            Error = error;
            IsDone = true;
        }
    }

    public class VoidResult
    {
    }
}
