/*
 * Links each item button to a reward of activity 9: clicking an item stores the matching reward in
 * RewardInfoWindow.Reward and opens that window.
 */
using UnityEngine;


public class TowerHelpWindow : WindowActor
{
	public const string NAME = "TowerHelp";
	public override string qmi => NAME;
    public ButtonAgent[] m_Items;

    private ActivityObject m_Activity;
	protected override void Start()
	{
		base.Start();

        m_Activity = ActivityManager.Instance.FindActivity(9);

        if (m_Items != null)
        {
            for (int i = 0; i < m_Items.Length; i++)
            {
                if (m_Items[i])
                    m_Items[i].onClick = Item_Click;
            }
        }
    }

    private void Item_Click(GameObject go)
    {
        if (m_Items == null || m_Activity == null)
            return;

        // With no break, the last button matching the clicked object wins; items without a
        // matching reward entry do nothing.
        int index = -1;
        for (int i = 0; i < m_Items.Length; i++)
        {
            if (m_Items[i] && m_Items[i].gameObject == go)
            {
                index = i;
            }
        }

        if (index < 0 || index >= m_Activity.Rewards.Length)
        {
            return;
        }
        RewardInfoWindow.Reward = m_Activity.Rewards[index];
        WindowActor.wndMgr.JumpToWindow("RewardInfoWindow", WindowActor.JumpType.forward, null, go);
    }

}
