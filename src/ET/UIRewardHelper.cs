/*
 * Opens the reward window with coin and dice amounts, wrapped as a RewardShowData inside
 * ShowWindowData.
 */
namespace ET
{
    public static class UIRewardHelper
    {
        public static void ShowUIReward(int coin,int dice)
        {
            RewardShowData rewardShowData = new RewardShowData();
            rewardShowData.coin = coin;
            rewardShowData.dice = dice;
            ShowWindowData showWindowData = new ShowWindowData();
            showWindowData.data = rewardShowData;
            // If the reward window is already open, ShowUI returns early and these amounts are
            // dropped.
            UIManageSystem.ShowUI(UIManage.Instance, WindowId.UIReward, showWindowData);
        }
    }
}
