/*
 * Shows one guide step over the current screen. The step's config is looked up by the player's
 * guide id, its tip types out character by character, and a hand is placed on the step's marker.
 * Awake builds the window and Destroy advances the guide id, so closing the window moves the
 * player one step on.
 */
using System;
using FairyGUI;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;

namespace ET
{
    [ObjectSystem]
    public class UIGuideAwakeSystem : AwakeSystem<UIGuide>
    {
        protected override void Awake(UIGuide self)
        {
            UIGuideSystem.InitUI(self);
        }
    }

    [ObjectSystem]
    public class UIGuideDestroySystem : DestroySystem<UIGuide>
    {
        protected override void Destroy(UIGuide self)
        {
            UIGuideSystem.Destroy(self);
        }
    }
    
    [FriendOf(typeof(UIWindow))]
    [FriendOf(typeof(UIGuide))]
    public static class UIGuideSystem
    {
        /// <summary>
        /// The guide shows the step the player is at: its tip, and its hand over the marker
        /// pos{step}. The hands sit in the mask, so they move with it.
        /// </summary>
        public static void InitUI(this UIGuide self)
        {
            UIWindow uiWindow = (self.Parent as UIWindow);
            self.mPanel = uiWindow.mPanel;
            int guideId = UserDataSystem.GetGuideId(UserData.Instance);
            self.guideConfig = DataMgr.tables.TbGuideConfig.Get(guideId);

            self.guide = self.mPanel.GetChild("guide").asCom;
            self.mask = self.guide.GetChild("mask");
            self.handL = self.mask.asCom.GetChild("handL");
            self.handR = self.mask.asCom.GetChild("handR");
            self.tipCom = self.mPanel.GetChild("tipCom").asCom;
            self.npc = self.tipCom.GetChild("npc");
            self.txtTip = self.tipCom.GetChild("txtTip").asTextField;

            self.ShowTips();
            self.ShowHand(guideId).Coroutine();
            self.mPanel.GetChild("bg").onClick.Set(() => { self.OnClickBg(); });
        }
        
        public static async ETTask ShowHand(this UIGuide self, int guideId)
        {
            // EHand.NONE leaves both hands at their current visibility.
            if (self.guideConfig.hand == EHand.LEFT)
            {
                self.handL.visible = true;
                self.handR.visible = false;
            }
            else if (self.guideConfig.hand == EHand.RIGHT)
            {
                self.handL.visible = false;
                self.handR.visible = true;
            }

            // The mask is parked far to the left for one frame, then moved onto the marker; if the
            // marker is missing, it stays parked off screen.
            Vector2 v2 = new Vector2(-5000, 0);
            self.mask.SetXY(v2.x, v2.y);
            await TimerComponent.Instance.WaitFrameAsync();
            if (self.guideConfig.hand != EHand.NONE)
            {
                int off = 0;
                if (self.guideConfig.hand_top == 1)
                {
                    // A hand_top step is lowered by 80 on tall screens: 1080 by 2340 gives 2.17,
                    // above 1.78, while 1080 by 1920 gives 1.78 and is not lowered.
                    float rate = (float)Screen.height / Screen.width;
                    if (rate > 1.78f)
                    {
                        off = 80;
                    }
                }
                // The marker is looked up by id, e.g. step 105 uses pos105.
                var target = self.mPanel.GetChild($"pos{guideId}");
                if(target !=null)
                {
                    v2 = target.xy;
                    self.mask.SetXY(v2.x, v2.y + off);
                }
            } 
        }

        public static void ShowTips(this UIGuide self)
        {
            var text = self.guideConfig.tips;
            if (string.IsNullOrEmpty(text))
            {
                self.tipCom.visible = false;
            }
            else
            {
                float x = self.tipCom.x;
                // tip_y is added to the tip's current position rather than replacing it.
                float y = self.tipCom.y + self.guideConfig.tip_y;
                self.tipCom.SetXY(x, y);
                self.txtTip.text = text;
                //打印机
                self.typingEffect = new TypingEffect(self.txtTip);
                self.typingEffect.Start();
                self.typingEffect.PrintAll(0.03f);
            }
            
            // Step 111 swaps the npc for the Spine10010 animation, hosted in the altas graph
            // through a GoWrapper.
            if (UserDataSystem.GetGuideId(UserData.Instance) == 111)
            {
                self.npc.visible = false;
                var holder = self.mPanel.GetChild("altas").asGraph;
                var go = DataMgr.LoadGameObject<GameObject>("Spine10010");
                if (go != null)
                {
                    var wrapper = new GoWrapper(GameObject.Instantiate(go));
                    holder.SetNativeObject(wrapper);
                }
            }
        }
        
        /// <summary>
        /// Only steps without a hand close from a background tap. Each tap calls Print, and the
        /// window closes once Print returns false, or at once when no typing effect exists. Steps
        /// with a hand wait for game code to close them.
        /// </summary>
        private static void OnClickBg(this UIGuide self)
        {
            if (self.guideConfig.hand == EHand.NONE)
            {
                if (self.typingEffect != null)
                {
                    if (!self.typingEffect.Print())
                    {
                        UIManageSystem.CloseUI(UIManage.Instance,WindowId.UIGuide);
                    }
                }
                else
                {
                    UIManageSystem.CloseUI(UIManage.Instance,WindowId.UIGuide);
                }
            }
        }
        

        /// <summary>
        /// Every destroy advances the guide id, however the window was closed, and any running
        /// typing effect is cancelled.
        /// </summary>
        public static void Destroy(this UIGuide self)
        {
            Log.Debug($"UIGuide Destroy {self.guideConfig.id}");
            UserDataSystem.NextStepGuideId(UserData.Instance);
            //关闭打印机
            if (self.typingEffect != null)
            {
                self.typingEffect.Cancel();
                self.typingEffect = null;
            }
        }
    }
}
