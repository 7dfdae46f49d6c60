/*
 * Event handlers for the card-table scene that pass UI events on to whichever windows are open.
 * Each lookup goes through UIManage.Get, which returns null for a window that isn't open, and the
 * matching static system method is then called. Most handlers skip that call when the window is
 * absent. The dice progress handler also writes the user's dice progress and dice count in
 * UserData, and it splits a gain that crosses 100 into full bars.
 */
using System;
using QFramework;
using UnityEngine;

namespace ET
{
    [Event(SceneType.CardTableScene)]
    public class RefreshDiceProgressChange_TweenDiceProgress : AEvent<UIEvent.RefreshDiceProgressChange>
    {
        /// <summary>
        /// Runs the gain as a loop of bar fills, so the animation stops at 100, resets and carries
        /// on. Each pass awaits its tween before the stored values change, so the next tween starts
        /// from the updated progress.
        /// </summary>
        protected override async ETTask Run(Scene scene, UIEvent.RefreshDiceProgressChange args)
        {
            // Stays null when the gameplay window isn't open; the loop below still runs and still
            // updates UserData.
            UIGamePlay uiGamePlay = null;
            var wD = UIManageSystem.Get(UIManage.Instance, WindowId.UIGamePlay);
            if (wD != null)
            {
                uiGamePlay = wD.GetComponent<UIGamePlay>();
            }
            int addnum = args.num;
            // A gain of zero or less skips the loop and leaves progress and dice unchanged.
            while (addnum > 0)
            {
                // tNum is the room left in the bar. Example: progress 70 and num 50 give tNum 30.
                // The first pass tweens 70 to 100, sets progress to 0, adds one dice and leaves
                // 20. The second pass has tNum 100 and tweens 0 to 20.
                int tNum = 100 - UserData.Instance.userInfo.dice_prog;
                // A gain that exactly fills the bar takes this branch, so progress ends at 0 with
                // one more dice rather than at 100.
                if (addnum >= tNum)
                {
                    await UIGamePlaySystem.TweenToDiceProg(uiGamePlay, UserData.Instance.userInfo.dice_prog, 100);
                    UserData.Instance.userInfo.dice_prog = 0;
                    UserData.Instance.userInfo.dice++;
                    UIGamePlaySystem.RefreshDice(uiGamePlay);
                    addnum -= tNum;
                }
                else
                {
                    await UIGamePlaySystem.TweenToDiceProg(uiGamePlay, UserData.Instance.userInfo.dice_prog, UserData.Instance.userInfo.dice_prog + addnum);
                    UserData.Instance.userInfo.dice_prog += addnum;
                    addnum = 0;
                }
            }

            await ETTask.CompletedTask;
        }
    }

    [Event(SceneType.CardTableScene)]
    public class RefreshPurchaseInProgress_ShowHideWaiting : AEvent<UIEvent.RefreshPurchaseInProgress>
    {
        /// <summary>
        /// Shows the waiting window while a purchase is in progress and closes it otherwise. ShowUI
        /// ignores a window that is already open and CloseUI ignores one that isn't, so repeated
        /// events change nothing further.
        /// </summary>
        protected override async ETTask Run(Scene scene, UIEvent.RefreshPurchaseInProgress args)
        {
            if (args.purchaseInProgress)
            {
                UIManageSystem.ShowUI(UIManage.Instance, WindowId.UIWaiting);
            }
            else
            {
                UIManageSystem.CloseUI(UIManage.Instance, WindowId.UIWaiting);
            }

            await ETTask.CompletedTask;
        }
    }

    [Event(SceneType.CardTableScene)]
    public class RefreshPuzzleComponent_RefreshPuzzles : AEvent<UIEvent.RefreshPuzzleComponent>
    {
        protected override async ETTask Run(Scene scene, UIEvent.RefreshPuzzleComponent args)
        {
            var wD = UIManageSystem.Get(UIManage.Instance, WindowId.UIGamePlay);
            if (wD != null)
            {
                UIGamePlaySystem.RefreshPuzzleComponent(wD.GetComponent<UIGamePlay>());
            }

            // Runs whether or not the gameplay window is open, and after the puzzle refresh when
            // it is.
            UserDataSystem.NextGroupCollectingAtlas(UserData.Instance);

            await ETTask.CompletedTask;
        }
    }

    [Event(SceneType.CardTableScene)]
    public class RefreshUITopDiceChange_TweenTopDice : AEvent<UIEvent.RefreshUITopDiceChange>
    {
        /// <summary>
        /// Sends the same start and end values to the top user bar of each hall, shop and collect
        /// window that is open at the time; closed windows are skipped.
        /// </summary>
        protected override async ETTask Run(Scene scene, UIEvent.RefreshUITopDiceChange args)
        {
            var wD = UIManageSystem.Get(UIManage.Instance, WindowId.UIHall);
            if (wD != null)
            {
                TopUserComponentSystem.TweenToDice(wD.GetComponent<UIHall>().mTopUserComponent, args.Start, args.End);
            }

            wD = UIManageSystem.Get(UIManage.Instance, WindowId.UIShop);
            if (wD != null)
            {
                TopUserComponentSystem.TweenToDice(wD.GetComponent<UIShop>().mTopUserComponent, args.Start, args.End);
            }

            wD = UIManageSystem.Get(UIManage.Instance, WindowId.UICollect);
            if (wD != null)
            {
                TopUserComponentSystem.TweenToDice(wD.GetComponent<UICollect>().mTopUserComponent, args.Start, args.End);
            }
            
            await ETTask.CompletedTask;
        }
    }

    [Event(SceneType.CardTableScene)]
    public class ShowBetPanel_ShowGamePlayBetPanel : AEvent<UIEvent.ShowBetPanel>
    {
        /// <summary>
        /// Shows the bet panel only while the gameplay window is open.
        /// </summary>
        protected override async ETTask Run(Scene scene, UIEvent.ShowBetPanel args)
        {
            var wD = UIManageSystem.Get(UIManage.Instance, WindowId.UIGamePlay);
            if (wD != null)
            {
                UIGamePlaySystem.ShowBetPanel(wD.GetComponent<UIGamePlay>());
            }
            
            await ETTask.CompletedTask;
        }
    }

    [Event(SceneType.CardTableScene)]
    public class ShowHideBetTotalAmount_ShowHideMyBetCash : AEvent<UIEvent.ShowHideBetTotalAmount>
    {
        protected override async ETTask Run(Scene scene, UIEvent.ShowHideBetTotalAmount args)
        {
            var wD = UIManageSystem.Get(UIManage.Instance, WindowId.UIGamePlay);
            if (wD != null)
            {
                // The bet on the table is shown only if the gameplay window is open.
                UIGamePlaySystem.ShowHideMyBetCash(wD.GetComponent<UIGamePlay>(), args.IsShow);
            }

            await ETTask.CompletedTask;
        }
    }

    [Event(SceneType.CardTableScene)]
    public class ShowHideBuyInsured_ShowInsuredPanel : AEvent<UIEvent.ShowHideBuyInsured>
    {
        /// <summary>
        /// Handles only showing: an event with IsShow false changes nothing here, and the chip
        /// count is passed on only when showing.
        /// </summary>
        protected override async ETTask Run(Scene scene, UIEvent.ShowHideBuyInsured args)
        {
            var wD = UIManageSystem.Get(UIManage.Instance, WindowId.UIGamePlay);
            if (wD != null)
            {
                var gamePlay = wD.GetComponent<UIGamePlay>();
                if (gamePlay != null)
                {
                    if (args.IsShow)
                    {
                        UIGamePlaySystem.ShowInsuredPanel(gamePlay, args.BuyInsuredChipNum);
                    }
                }
            }
            
            await ETTask.CompletedTask;
        }
    }


    [Event(SceneType.CardTableScene)]
    public class ShowHideGameBtnsPanel_ShowHideGameBtns : AEvent<UIEvent.ShowHideGameBtnsPanel>
    {
        protected override async ETTask Run(Scene scene, UIEvent.ShowHideGameBtnsPanel args)
        {
            var wD = UIManageSystem.Get(UIManage.Instance, WindowId.UIGamePlay);
            if (wD != null)
            {
                Log.Debug("ShowHideGameBtnsPanel" + args.IsShow);
                var gamePlay = wD.GetComponent<UIGamePlay>();
                // A hand total of exactly 21 overrides IsShow. The buttons are hidden, the handler
                // waits 500 ms and then stands for the player through CardTable, and it returns
                // without the show or hide step.
                if (args.HandTotalValue == 21)
                {
                    UIGamePlaySystem.HideGameBtnsPanel(gamePlay);
                    await TimerComponent.Instance.WaitAsync(500);
                    
                    await CardTableSystem.coPlayerStand(CardTable.Instance);
                    return;
                }
                if (args.IsShow)
                {
                    // The double and split options reach the panel only on the show path.
                    UIGamePlaySystem.ShowGameBtnsPanel(gamePlay, args.IsUseDouble, args.IsUseSplit);
                }
                else
                {
                    UIGamePlaySystem.HideGameBtnsPanel(gamePlay);
                }
            }
            
            await ETTask.CompletedTask;
        }
    }
}
