/*
 * Opens and closes the guide window through UIManage.
 */
using System;

namespace ET
{
    public static class UIGuideHelper
    {
        public static void ShowUIGuide()
        {
            // Fire-and-forget: the window opens after a 10 ms timer wait, so it doesn't exist yet
            // when this method returns.
            coShowUIGuide().Coroutine();
        }
        
        private static async ETTask coShowUIGuide()
        {
            await TimerComponent.Instance.WaitAsync(10);
            UIManageSystem.ShowUI(UIManage.Instance, WindowId.UIGuide);
        }

        public static void CloseUIGuide()
        {
            UIManageSystem.CloseUI(UIManage.Instance,WindowId.UIGuide);
        }
    }
}
