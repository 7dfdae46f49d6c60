/*
 * View state of the waiting window: its panel and a cancellation token, with a destroy hook as
 * well as awake.
 */
using FairyGUI;

namespace ET
{
    [UIView(WindowId.UIWaiting)]
    [ComponentOf(typeof(UIWindow))]
    public class UIWaiting : Entity, IAwake, IDestroy
    {
        public GComponent mPanel;
        public ETCancellationToken CancellationToken;
    }
}
