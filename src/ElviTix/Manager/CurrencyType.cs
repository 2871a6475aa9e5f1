namespace ElviTix.Manager
{
    /// <summary>
    /// Currencies a price or a shop is paid in. 1 coin, 2 diamond, 3 guild contribution are player
    /// attributes; the others are held as bag items (see Currency.Currency2ItemId).
    /// </summary>
    public enum CurrencyType
    {
        none = 0,
        None = none,
        coin = 1,
        diamond = 2,
        gang_feat = 3,
        arenaPoint = 4,
        yanHuoBi = 5,
        dragonCoin = 6,
        arenaGod = 7,
        sheli = 8,
        qiangZheBi = 9,
        chuanqiBi = 10,
        wanlingjinghua = 11,
    }
}
