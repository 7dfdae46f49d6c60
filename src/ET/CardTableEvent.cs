/*
 * Card table scene handlers: entering adds CardTable and DeckComponent, shows the gameplay window
 * and starts a game on CardTable.Instance, and leaving waits for ExitGame before removing both
 * components and switching windows. Bet and player action events from the UI are passed on to
 * CardTableSystem for CardTable.Instance. The guide is checked at both ends, closed on entry at
 * step 101 and shown on exit at step 112.
 */
namespace ET
{
    [Event(SceneType.CardTableScene)]
    public class EnterGameScene_OpenTable : AEvent<EventCMD.EnterGameScene>
    {
        protected override async ETTask Run(Scene scene, EventCMD.EnterGameScene args)
        {
            // Closing the guide of step 101 moves it to 102, which the gameplay window shows.
            if (UserData.Instance.GetGuideId() == 101)
            {
                UIGuideHelper.CloseUIGuide();
            }
            scene.AddComponent<CardTable>();
            scene.AddComponent<DeckComponent>();
            UIManageSystem.ShowUI(UIManage.Instance, WindowId.UIGamePlay);
            CardTableSystem.StartGame(CardTable.Instance);
            await ETTask.CompletedTask;
        }
    }

    [Event(SceneType.CardTableScene)]
    public class ExitGameScene_LeaveTable : AEvent<EventCMD.ExitGameScene>
    {
        protected override async ETTask Run(Scene scene, EventCMD.ExitGameScene args)
        {
            // ExitGame is awaited first so it finishes while the table and deck components are
            // still attached.
            await CardTableSystem.ExitGame(CardTable.Instance);
            scene.RemoveComponent<CardTable>();
            scene.RemoveComponent<DeckComponent>();
            UIManageSystem.CloseUI(UIManage.Instance, WindowId.UIGamePlay);
            // Invaild means no window was asked for, so the hall is opened instead.
            UIManageSystem.ShowUI(UIManage.Instance, args.windowId == WindowId.Invaild ? WindowId.UIHall : args.windowId);
            // Guide step 112 points at the collect tab of the hall.
            if (UserData.Instance.GetGuideId() == 112)
            {
                UIGuideHelper.ShowUIGuide();
            }
        }
    }

    [Event(SceneType.CardTableScene)]
    public class PlayerBetChip_Bet : AEvent<UIEvent.PlayerBetChip>
    {
        protected override async ETTask Run(Scene scene, UIEvent.PlayerBetChip args)
        {
            // A split hand's bet goes through its own method; every other bet goes to
            // PlayerBetChip.
            if (args.IsSplit)
            {
                await CardTableSystem.PlayerBetChipSplit(CardTable.Instance, args.chips);
            }
            else
            {
                await CardTableSystem.PlayerBetChip(CardTable.Instance, args.chips);
            }
        }
    }

    [Event(SceneType.CardTableScene)]
    public class PlayerActionSend_Play : AEvent<UIEvent.PlayerActionSend>
    {
        protected override async ETTask Run(Scene scene, UIEvent.PlayerActionSend args)
        {
            // Any action not listed here is ignored.
            switch (args.playerAction)
            {
                case EPlayerAction.Hit:
                    await CardTableSystem.coPlayerHitCard(CardTable.Instance);
                    break;
                case EPlayerAction.Stand:
                    await CardTableSystem.coPlayerStand(CardTable.Instance);
                    break;
                case EPlayerAction.Double:
                    await CardTableSystem.coPlayerDouble(CardTable.Instance);
                    break;
                case EPlayerAction.Surrender:
                    await CardTableSystem.coPlayerSurrender(CardTable.Instance);
                    break;
                case EPlayerAction.BuyInsure:
                    // Buying passes the amount from the event; cancelling passes false and no
                    // amount, leaving the method's default.
                    await CardTableSystem.coPlayerBuyInsurance(CardTable.Instance, true, args.insurance);
                    break;
                case EPlayerAction.CancelBuyInsure:
                    await CardTableSystem.coPlayerBuyInsurance(CardTable.Instance, false);
                    break;
            }
        }
    }
}
