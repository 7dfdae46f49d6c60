/*
 * Handlers that push changes to whichever windows are open: each asks UIManageSystem.Get for a
 * window and does nothing with it when that gives null. A cash change tweens the cash shown on the
 * table and on each open top bar from Start to End, a first purchase hides the hall's offer button
 * and closes the first pay window, and a puzzle change refreshes the gameplay window's puzzle
 * part.
 */
namespace ET
{
    [Event(SceneType.CardTableScene)]
    public class RefreshCashChange_TweenCash : AEvent<UIEvent.RefreshCashChange>
    {
        protected override async ETTask Run(Scene scene, UIEvent.RefreshCashChange args)
        {
            // The table and each open top bar tween the cash from Start to End on their own.
            var wD = UIManageSystem.Get(UIManage.Instance, WindowId.UIGamePlay);
            if (wD != null)
            {
                UIGamePlaySystem.TweenToMyCash(wD.GetComponent<UIGamePlay>(), args.Start, args.End);
            }

            wD = UIManageSystem.Get(UIManage.Instance, WindowId.UIHall);
            if (wD != null)
            {
                // The hall, shop and collect windows each carry a TopUserComponent, so one helper
                // tweens all three.
                TopUserComponentSystem.TweenToCash(wD.GetComponent<UIHall>().mTopUserComponent, args.Start, args.End);
            }

            wD = UIManageSystem.Get(UIManage.Instance, WindowId.UIShop);
            if (wD != null)
            {
                TopUserComponentSystem.TweenToCash(wD.GetComponent<UIShop>().mTopUserComponent, args.Start, args.End);
            }

            wD = UIManageSystem.Get(UIManage.Instance, WindowId.UICollect);
            if (wD != null)
            {
                TopUserComponentSystem.TweenToCash(wD.GetComponent<UICollect>().mTopUserComponent, args.Start, args.End);
            }

            await ETTask.CompletedTask;
        }
    }

    [Event(SceneType.CardTableScene)]
    [FriendOf(typeof(UIHall))]
    public class FirstPaySuccess_HideOffer : AEvent<UIEvent.FirstPaySuccess>
    {
        protected override async ETTask Run(Scene scene, UIEvent.FirstPaySuccess args)
        {
            var wD = UIManageSystem.Get(UIManage.Instance, WindowId.UIHall);
            if (wD != null)
            {
                // The button is hidden only when the hall is open; the first pay window is closed
                // either way.
                wD.GetComponent<UIHall>().btnFirstPay.visible = false;
            }
            UIManageSystem.CloseUI(UIManage.Instance, WindowId.UIFirstPay);
            await ETTask.CompletedTask;
        }
    }

    [Event(SceneType.CardTableScene)]
    public class ChangePuzzleComponent_Refresh : AEvent<UIEvent.ChangePuzzleComponent>
    {
        protected override async ETTask Run(Scene scene, UIEvent.ChangePuzzleComponent args)
        {
            var wD = UIManageSystem.Get(UIManage.Instance, WindowId.UIGamePlay);
            if (wD != null)
            {
                UIGamePlaySystem.ChangePuzzleComponent(wD.GetComponent<UIGamePlay>());
            }
            await ETTask.CompletedTask;
        }
    }
}
