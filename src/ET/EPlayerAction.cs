namespace ET
{
    public enum EPlayerAction
    {
        /// <summary>
        /// Values are implicit (None 0 to CancelBuyInsure 7), so inserting a member renumbers those
        /// after it.
        /// </summary>
        None,       // 无动作
        Surrender,  //投降
        Double,     //双倍下注
        Split,      //分牌
        Hit,        //要牌
        Stand,      //停牌
        BuyInsure,  //购买保险  
        CancelBuyInsure,//取消购买保险  
    }
}
