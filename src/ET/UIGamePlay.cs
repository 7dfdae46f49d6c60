/*
 * Holds the gameplay window's state, which UIManage builds through the UIView attribute when the
 * window opens. It keeps the dice objects, two map components, and the button, insurance, bet,
 * cash and chip panels with their transitions and text fields. It also keeps puzzle components
 * keyed by int, a list of chip values and two flags. The event handlers for the card-table scene
 * reach this state only while the window is open.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

namespace ET
{
    [UIView(WindowId.UIGamePlay)]
    [ComponentOf(typeof(UIWindow))]
    public class UIGamePlay : Entity, IAwake, IDestroy
    {
        public GComponent mPanel;

        public GameObject diceRoot;
        public Transform objDice1;
        public Transform objDice2;

        public MapComponent mMapComponent;
        public MapComponent mMapBigComponent;

        public GButton btnMenu;
        public GButton btnDice;
        public GComponent menuBtnsPanel;
        public GComponent topHeaderPanel;
        public GTextField txtDebris;

        //底部按钮面板
        public GComponent btnsPanel;
        public Transition showBtns;

        //底部保险面板
        public GComponent insuredPanel;
        public Transition showInsured;

        public GComponent betPanel;
        public GTextField txtBitTip;
        public GTextField txtMyBetCash;

        public GComponent cashPanel;

        public GComponent betAmountPanel;
        public GList chipsListView;
        public GTextField txtBetTotalAmount;

        public GTextField txtMyCash;

        public Dictionary<int, PuzzleComponent> puzzleComs = new();

        public List<int> betChips = new List<int>();

        public bool IsOpenSplitBet;
        public bool IsPlayingDice;
    }
}
