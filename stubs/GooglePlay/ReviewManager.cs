// Stand-in for Google Play's in-app review API (Google.Play.Review, Play services not available here): each flow finishes one frame later with no error.
using Google.Play.Common;
using UnityEngine;

namespace Google.Play.Review
{
    public enum ReviewErrorCode
    {
        NoError = 0,
    }

    public class PlayReviewInfo
    {
    }

    public class ReviewManager
    {
        public PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode> RequestReviewFlow()
        {
            var operation = new PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode>();
            NextFrame.Run(() => operation.Finish(new PlayReviewInfo(), ReviewErrorCode.NoError));
            return operation;
        }

        public PlayAsyncOperation<VoidResult, ReviewErrorCode> LaunchReviewFlow(PlayReviewInfo reviewInfo)
        {
            var operation = new PlayAsyncOperation<VoidResult, ReviewErrorCode>();
            NextFrame.Run(() => operation.Finish(new VoidResult(), ReviewErrorCode.NoError));
            return operation;
        }
    }
}
