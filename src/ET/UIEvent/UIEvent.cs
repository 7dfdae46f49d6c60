/*
 * Plain value types that carry UI event data such as cash and dice changes, button panel state,
 * bets and player actions. ShowBetPanel and the other empty structs have no fields, so only their
 * type carries meaning.
 */
using QFramework;

namespace ET.UIEvent
{
    public struct RefreshCashChange
    {
        public int Start;
        public int End;
    }
    
    public struct RefreshUITopDiceChange
    {
        public int Start;
        public int End;
    }
    
    public struct ShowHideBetTotalAmount
    {
        public bool IsShow;
    }

    public struct ShowHideGameBtnsPanel
    {
        public bool IsShow;
        public bool IsUseDouble;
        public bool IsUseSplit;
        public int HandTotalValue;
    }
    
    public struct ShowHideBuyInsured
    {
        public bool IsShow;
        public int BuyInsuredChipNum;
    }
    
    public struct PlayerActionSend
    {
        public EPlayerAction playerAction;
        public int insurance;
    }
    
    public struct PlayerBetChip
    {
        public int[] chips;
        public bool IsSplit;
    }

    public struct RefreshDiceProgressChange
    {
        public int num;
    }

    public struct RefreshPurchaseInProgress
    {
        public bool purchaseInProgress;
    }

    /// <summary>
    /// Has no fields; any instance means the same thing.
    /// </summary>
    public struct ShowBetPanel
    {
    }

    public struct FirstPaySuccess
    {
    }

    public struct ChangePuzzleComponent
    {
    }

    public struct RefreshPuzzleComponent
    {
    }

}
