/*
 * Lists each UI window. Invaild is set to 0, so the others count up from 1 in the order listed.
 */
namespace ET
{
    public enum WindowId
    {
        Invaild = 0,
        UILoading,
        UILogin,
        UIHall,
        UIAgreement,
        UIShop,
        UIUserInfo,
        UIFirstPay,
        UISetting,
        UISign,
        UIHandbook,
        UIGamePlay,
        UICollect,
        UIMail,
        UIGameRule,
        UIViewImage,
        UIMapEvent,
        UIMapAtlas,
        UIMapCoin,
        UIGuide,
        UIReward,
        UIWaiting
    }
}
