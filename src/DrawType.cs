namespace com.elvitix.mo.message
{
    /// <summary>
    /// 抽卡方式 of CSDraw.
    /// </summary>
    public enum DrawType
    {
        coin = 1,
        diamond,
        free_coin,
        free_diamond,
    }
}
