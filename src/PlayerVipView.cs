/*
 * Shows the VIP panel. Once the stored value reaches the maximum cumulative level it shows a top
 * state; otherwise it shows the current and next level with a progress bar and the amount still
 * needed. Start fills the panel from PlayerManager and subscribes to data changes, OnDestroy
 * unsubscribes, and a VIP or diamond change redraws it through SetVipAndDiam.
 */
using UnityEngine;
using ElviTix.TableUtility;
using ElviTix.Manager;

public class PlayerVipView : AutoBindMono
{
	public UILabel m_CurVipLabel;
    public UILabel m_NeedNumLabel;
    public UISlider m_PrecentSlider;
    public UILabel m_CurPrecentLabel;
    public UILabel m_FullPrecentLabel;
    public GameObject m_NotVipTopNode;
    public GameObject m_IsVipTopNode;
    int m_Diamond;
    int m_CurVipLv;

    void Start()
    {
        // As in RechargeWindow, the recharge total goes first and the vip level second;
        // SetVipAndDiam stores them crosswise.
        SetVipAndDiam(PlayerManager.GetInstance().viptotalpayrmb, PlayerManager.GetInstance().VipLev);
        PlayerManager.GetInstance().DataChangedEvent.Add(new IData.OnDataChanged(OnPlayerChanged));
    }

    void OnDestroy()
    {
        PlayerManager.GetInstance().DataChangedEvent.Remove(new IData.OnDataChanged(OnPlayerChanged));
    }

    private void OnPlayerChanged(int type, object argv)
    {
        if (type == (int)EPlayerAtt.EPlayerAtt_Vip || type == (int)EPlayerAtt.EPlayerAtt_Diamond)
        {
            SetVipAndDiam(PlayerManager.GetInstance().viptotalpayrmb, PlayerManager.GetInstance().VipLev);
        }
    }

    /// <summary>
    /// The first argument lands in m_CurVipLv and the second in m_Diamond, so with the calls in
    /// this class m_Diamond holds the VIP level and m_CurVipLv holds the recharge total.
    /// </summary>
    public void SetVipAndDiam(int vipLv, int diamond)
	{
        this.m_Diamond = diamond;
        this.m_CurVipLv = vipLv;
        // At or above maxForCumulateDimond the top node is shown, the bar is full, the level label
        // shows m_Diamond and the progress labels are hidden.
        if (m_Diamond >= PlayerManager.GetInstance().maxForCumulateDimond)
        {
            m_IsVipTopNode.SetActive(true);
            m_NotVipTopNode.SetActive(false);
            m_PrecentSlider.sliderValue = 1;
            m_CurVipLabel.text = m_Diamond.ToString();
            m_CurPrecentLabel.gameObject.SetActive(false);
            m_FullPrecentLabel.gameObject.SetActive(false);
            m_NeedNumLabel.gameObject.SetActive(false);
        }
        else
        {
            m_IsVipTopNode.SetActive(false);
            m_NotVipTopNode.SetActive(true);

            m_CurPrecentLabel.gameObject.SetActive(true);
            m_FullPrecentLabel.gameObject.SetActive(true);
            m_NeedNumLabel.gameObject.SetActive(true);
            // Inside this branch m_Diamond is already below the maximum, so curVipLv equals
            // m_Diamond and the next level is one higher.
            int curVipLv = Mathf.Min(PlayerManager.GetInstance().maxForCumulateDimond - 1, m_Diamond);
            int nextVipLv = curVipLv + 1;
            VipBase curVipData = TableManager.GetInstance().GetData<VipBase>(curVipLv);
            VipBase nexrVipData = TableManager.GetInstance().GetData<VipBase>(nextVipLv);
            m_CurVipLabel.text = curVipLv.ToString();
            m_CurPrecentLabel.text = nextVipLv.ToString();

            // Progress counts from the current level's Cumulation. With Cumulations 100 and 300
            // and a total of 160, the label reads 60/200 and the slider 0.3; a total below 100
            // shows 0.
            int needVal = Mathf.Max(0, m_CurVipLv - curVipData.Cumulation);
            m_FullPrecentLabel.text = string.Format("{0}/{1}", needVal, nexrVipData.Cumulation - curVipData.Cumulation);
            m_PrecentSlider.sliderValue = Mathf.Clamp01(needVal / (float)(nexrVipData.Cumulation - curVipData.Cumulation));

            // The needed amount is the next level's Cumulation minus the total, e.g. 300 - 160 =
            // 140, passed as the needNum parameter.
            m_NeedNumLabel.text = Strings.DefaultComplateStr(Strings.LookUpDictionary((int)EString.EString_vip_text2),
                new object[] { "needNum", nexrVipData.Cumulation - m_CurVipLv });
        }

        // The Foreground child is hidden when progress is zero.
        GameObject pgBar = ComponentToolkit.FindChildByName(m_PrecentSlider.gameObject, "Foreground");
        pgBar.SetActive(m_PrecentSlider.sliderValue > 0);
	}
}
