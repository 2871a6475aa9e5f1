/*
 * Shows one task's direction text, expanded condition text, go button and reward slots. Assigning
 * TheTask or Data redraws the panel at once, and the go button sends the player along the task's
 * jump path.
 */
using UnityEngine;
using ElviTix.Common;

public class TaskDetailInfo : MonoBehaviour
{
    public UILabel m_TxtDirection;

    public UILabel m_TxtCondition1;
    public ButtonAgent m_BtnGo1;

    public UILabel m_TxtCondition2;

    public UILabel m_TxtCondition3;

    public RewardItem[] m_Item;

    BaseTask m_BaseTask;
    public BaseTask TheTask
    {
        get { return m_BaseTask; }
        // Setting the task redraws the panel immediately.
        set { m_BaseTask = value; UpdateTaskInfo(); }
    }

    public BaseTask Data { get { return TheTask; } set { TheTask = value; } }

    public void UpdateTaskInfo()
    {
        // With no task, the panel keeps whatever it showed before.
        if (m_BaseTask == null)
        {
            return;
        }

        string desc = MainToolkit.LookUpDictionary(m_BaseTask.TheFileData.TaskDirection);
        m_TxtDirection.text = desc;

        desc = Strings.GetComplateString(m_BaseTask.TheFileData.TaskDescription, '`', '`', TaskDataProvider.VisitorProvider);
        m_TxtCondition1.text = desc;
        // The button shows only for tasks below the complish state that allow a jump, which relies
        // on the order of TaskState.
        m_BtnGo1.gameObject.SetActive(m_BaseTask.TheState < TaskState.complish && m_BaseTask.CanTaskJump);

        for (int i = 0; i < m_Item.Length; ++i)
        {
            // Slots past the reward count are hidden: three slots and two rewards leave slot 2
            // off.
            m_Item[i].gameObject.SetActive((i < m_BaseTask.RewardArray.Length));
            if (m_Item[i].gameObject.activeSelf)
            {
                m_Item[i].TheData = m_BaseTask.RewardArray[i];
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        m_BtnGo1.m_onClick = BtnGo1_Click;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void BtnGo1_Click(GameObject btn)
    {
        ItemPathWindow.LeadPathExecutor leadPathExecutor = m_BaseTask.TaskJumpAction;
        // If the path cannot be followed, a message is shown only when CannotLeadID is nonzero.
        if (leadPathExecutor.CanLead)
        {
            ItemPathWindow.LeadPathExecutor.ExecutePath(leadPathExecutor, WindowActor.JumpType.forward);
        }
        else if (leadPathExecutor.CannotLeadID != 0)
        {
            MsgCenter.ShowMessage(leadPathExecutor.CannotLeadID);
        }
    }
}
