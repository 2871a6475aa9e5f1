/*
 * Grid row for one server kill record: SetInfo keeps the record and writes its description and
 * wealth into the two labels.
 */
using UnityEngine;
using com.elvitix.mo.message;

public class EnemyKillInfoItem : GridItem
{
    /// <summary>
    /// 惩罚描述
    /// </summary>
    public UILabel whyText;
    /// <summary>
    /// 惩罚分
    /// </summary>
    public UILabel wealthText;

    /// <summary>
    /// 存放服务器数据
    /// </summary>
    public killInfo killInfo;

    public void SetInfo(killInfo killInfo)
    {
        this.killInfo = killInfo;
        whyText.text = killInfo.description;
        wealthText.text = killInfo.wealth.ToString();
    }
}
