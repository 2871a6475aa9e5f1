/*
 * Fills in one row of sweep results. Start reads the reward entry at fightIndex, writes the title,
 * coin and exp labels, and starts a coroutine. The coroutine scales the background in over 0.2 s.
 * It then places up to six reward items, one every 0.2 s, into the rewardItemMount slots.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MoopingUpRewardItem : MonoBehaviour
{
    /// <summary>
    /// 战斗索引
    /// </summary>
    public int fightIndex = 0;

    /// <summary>
    /// 奖励物品
    /// </summary>
    public Transform[] rewardItemMount = new Transform[6];

    /// <summary>
    /// 奖励物品预设
    /// </summary>
    public Object itemPrefab;

    /// <summary>
    /// 扫荡标题
    /// </summary>
    public UILabel titleLb;

    /// <summary>
    /// 多少钱
    /// </summary>
    public UILabel coinLb;

    /// <summary>
    /// 获得多少经验
    /// </summary>
    public UILabel expLb;
    /// <summary>
    /// 用了灰色背景
    /// </summary>
    public GameObject back;

    /// <summary>
    /// 当前战斗奖励
    /// </summary>
    MoopingUpData.MoopingUpRewardData rewardData;

	void Start()
	{
        // fightIndex must be set before Start runs; the result window sets it before it activates
        // the row.
        rewardData = DataManager.Instance.moopingUpData.rewardDatas[fightIndex];
        // The title counts from one, so fightIndex 0 shows as sweep 1.
        titleLb.text = string.Format(GHelper.id2Str(120029), fightIndex + 1);
        coinLb.text = rewardData.coin.ToString();
        expLb.text = rewardData.exp.ToString();
        StartCoroutine(itemAnimation());
	}

    IEnumerator itemAnimation()
    {
        WaitForSeconds wait = new WaitForSeconds(0.2f);
        back.SetActive(true);
        ACManager.Instance.Play(
                "moopingup.scale",
                "zero2one",
                0.2f,
                back.gameObject,
                Vector3.zero,
                Vector3.one,
                ACTween.TweenType.scale,
                true,
                ACTween.PlayMode.Once,
                TimeManager.TimeType.scale_time,
                null);
        yield return wait;
        // Only six mount slots exist, so rewards beyond the sixth are not shown: 8 rewards place 6
        // items.
        int length = rewardData.stageRewards.Count <= 6 ? rewardData.stageRewards.Count : 6;

        for (int i = 0; i < length; ++i)
        {
            GameObject itemGo = Instantiate(itemPrefab) as GameObject;
            StatementItem item = itemGo.GetComponent<StatementItem>();
            SettlementData.ItemInfo itemInfo = rewardData.stageRewards[i];
            item.item = itemInfo;
            item.clip = true;
            // Reward i goes into slot i, reset to that slot's origin and unit scale.
            itemGo.transform.parent = rewardItemMount[i];
            itemGo.transform.localPosition = Vector3.zero;
            itemGo.transform.localScale = Vector3.one;
            yield return wait;
        }
    }
}
