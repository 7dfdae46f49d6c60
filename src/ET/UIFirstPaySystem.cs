/*
 * Sets up the first-purchase offer window. The awake system calls InitUI, which makes the close
 * button and the background both close the window. InitUI also loads the EffectFirstOff prefab and
 * shows a copy in the holder. The coin and dice texts are filled from shop row 40001, and clicking
 * Buy sends that row's product to the purchase component.
 */
using System;
using FairyGUI;
using UnityEngine;

namespace ET
{
    [ObjectSystem]
    public class UIFirstPayAwakeSystem : AwakeSystem<UIFirstPay>
    {
        protected override void Awake(UIFirstPay self)
        {
            self.InitUI();
        }
    }

    [FriendOf(typeof(UIWindow))]
    [FriendOf(typeof(UIFirstPay))]
    public static class UIFirstPaySystem
    {
        /// <summary>
        /// 初始化UI
        /// </summary>
        /// <param name="self"></param>
        public static void InitUI(this UIFirstPay self)
        {
            UIWindow m_Parent = (self.Parent as UIWindow);
            self.mPanel = m_Parent.mPanel;
            self.btnClose = self.mPanel.GetChild("btnClose").asButton;
            self.btnClose.onClick.Set(()=>{
                UIManageSystem.CloseUI(UIManage.Instance, WindowId.UIFirstPay);
            });
            // The background child closes the window too, so a tap on it dismisses the offer.
            var bgBtn = self.mPanel.GetChild("bg");
            bgBtn.onClick.Set(()=>{
                UIManageSystem.CloseUI(UIManage.Instance, WindowId.UIFirstPay);
            });
            var holder = self.mPanel.GetChild("holder").asGraph;
            DataMgr.LoadGameObject<GameObject>("EffectFirstOff", (go)=>{
                var wrap = new GoWrapper(UnityEngine.Object.Instantiate(go));
                holder.SetNativeObject(wrap);
            }, false);
            var txt_coin = self.mPanel.GetChild("txt_coin").asTextField;
            var txt_dice = self.mPanel.GetChild("txt_dice").asTextField;
            var txt_off = self.mPanel.GetChild("txt_off").asTextField;
            var txt_price = self.mPanel.GetChild("txt_price").asTextField;
            var firstConfig = DataMgr.tables.TbShopConfig.GetOrDefault(40001);
            // "N0" groups digits; e.g. 50000 shows as "50,000" under an English culture.
            txt_coin.text = string.Format("{0:N0}", firstConfig.product_num);
            txt_dice.text = string.Format("{0}", firstConfig.product_dice);
            var btnBuy = self.mPanel.GetChild("btnBuy").asButton;
            btnBuy.onClick.Set(()=>{
                // The product id is built from the row id, giving "shopid_40001" for this row.
                IAPComponent.Instance.PurchaseButtonClick(string.Format("shopid_{0}", firstConfig.id));
            });
        }
    }
}
