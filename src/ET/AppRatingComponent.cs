/*
 * Requests and launches the Google Play in-app review flow from a scene-level singleton component.
 * The awake system registers the instance, and callers start the flow through RateAndReview, which
 * polls each Play operation once per frame until it finishes.
 */
using Google.Play.Common;
using Google.Play.Review;
using UnityEngine;

namespace ET
{
    [ObjectSystem]
    public class AppRatingComponentAwakeSystem : AwakeSystem<AppRatingComponent>
    {
        protected override void Awake(AppRatingComponent self)
        {
            self.Awake();
        }
    }
    [ComponentOf(typeof(Scene))]
    public class AppRatingComponent : Entity, IAwake
    {
        /// <summary>
        /// Set on awake, so a call made before this component is awakened finds it null.
        /// </summary>
        public static AppRatingComponent Instance { get; private set; }
    
        /// <summary>
        /// Created lazily on the first review launch and reused afterwards.
        /// </summary>
        private ReviewManager reviewManager;
        public void Awake()
        {
            Instance = this;
        }

        public void RateAndReview()
        {
            // Starts the flow without awaiting it, so the caller continues at once.
            LaunchReview().Coroutine();
        }

        public async ETTask LaunchReview()
        {
            if (reviewManager == null)
            {
                reviewManager = new ReviewManager();
            }
            var requestFlowOperation = reviewManager.RequestReviewFlow();
            while (!requestFlowOperation.IsDone)
            {
                await TimerComponent.Instance.WaitFrameAsync();
            }
            // A failed request ends the flow silently; nothing is retried.
            if (requestFlowOperation.Error != ReviewErrorCode.NoError)
            {
                return;
            }
            PlayReviewInfo _playReviewInfo = requestFlowOperation.GetResult();
            var launchFlowOperation = reviewManager.LaunchReviewFlow(_playReviewInfo);
            while (!launchFlowOperation.IsDone)
            {
                await TimerComponent.Instance.WaitFrameAsync();
            }
            if (launchFlowOperation.Error == ReviewErrorCode.NoError)
            {
                Log.Debug("ANDROID Review Success");
            }
            // The flow has finished. The API does not indicate whether the user
            // reviewed or not, or even whether the review dialog was shown. Thus, no
            // matter the result, we continue our app flow.
        }
    }
}
