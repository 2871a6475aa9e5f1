namespace com.elvitix.mo.message
{
    /// <summary>
    /// What a promotion's reward is: shop goods, or a player attribute (PlayerAttType id).
    /// </summary>
    public enum EPromotionReward
    {
        EPromotionReward_Goods = 1,
        EPromotionReward_PlayerAtt = 2,
    }
}
