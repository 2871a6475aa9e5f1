/*
 * Presents the currently completed tasks with their combined rewards and lets the player claim
 * them. Start gathers icon sprites from the children of m_AchIcons and calls OnReplayOver.
 * OnReplayOver reads the completed group from TaskManager, leaves when that group is missing or
 * empty, and otherwise fills the icons, the description text and the reward grid. ShowTaskRewards
 * then reveals rewards one at a time with an effect and a shake while input is blocked. Each claim
 * result calls OnReplayOver again, so the window is rebuilt from the completed group as it then
 * stands.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ElviTix.TableUtility;
using ElviTix;
using com.elvitix.mo.message;

public class TaskRewardWindow : WindowActor
{
    public const string WindowName = "TaskRewardWindow";
    public GameObject m_AchIcons;
    public ButtonAgent m_BtnClose;
    public UILabel m_TxtDetail;
    public ButtonAgent m_Btnget;
    public GridSupport m_AchGetGrid;
    BaseTask[] m_HadCompleteTasks;
    Effect m_IconsEffect;
    Effect[] m_AchEffects;
    UISprite[] m_AchIconArray;
    int m_MaxIcons;

    public float m_TaskIconSize = 70f;

    List<TaskReward> m_CurrReward = new List<TaskReward>();

    // Use this for initialization
    protected override void Start()
    {    
        // Icon slots come from the children of m_AchIcons, so their count caps how many tasks are
        // shown at once.
        m_AchIconArray = new UISprite[m_AchIcons.transform.childCount];       
        for (int i = 0; i < m_AchIconArray.Length; ++i)
        {
            m_AchIconArray[i] = m_AchIcons.transform.GetChild(i).GetComponent<UISprite>();
        }

        m_BtnClose.m_onClick = BtnClose_Click;
        m_Btnget.m_onClick = Btnget_Click;
        m_MaxIcons = m_AchIconArray.Length;

        OnReplayOver();
    }   
    
    protected override void Update()
    {
        base.Update();
    }
    
    protected override void OnDestroy()
    {
        // Closes the RewardInfoWindow together with this one.
        WindowManager.GetInstance().closeWindow("RewardInfoWindow");        
        
        base.OnDestroy();
    }    
    
    void ClearEffect()
    {
        // Running effects are stopped and nulled so that a rebuild does not leave old effects
        // playing.
        if (m_IconsEffect != null)
        {
            m_IconsEffect.stop();
            m_IconsEffect = null;
        }
        if (m_AchEffects != null)
        {
            for (int i = 0; i < m_AchEffects.Length; ++i)
            {
                if (m_AchEffects[i] != null)
                    m_AchEffects[i].stop();
            }
            m_AchEffects = null;
        }
    }
    
    protected void OnReplayOver()
    {
        ClearEffect();
        
        // A missing or empty completed group jumps back and leaves the window.
        if (!TaskManager.GetInstance().TaskStateGroup.ContainsKey(TaskState.complish))
        {
            WindowActor.Instance.JumpToWindow(null, WindowActor.JumpType.forback);
            return;
        }
        
        List<BaseTask> complishList = TaskManager.GetInstance().TaskStateGroup[TaskState.complish];
        if (complishList.Count == 0)
        {
            WindowActor.Instance.JumpToWindow(null, WindowActor.JumpType.forback);
            return;
        }
        
        // At most one task per icon: 5 icons and 8 completed tasks keep the first 5.
        int length = Mathf.Min(m_MaxIcons, complishList.Count);
        
        m_HadCompleteTasks = new BaseTask[length];
        for (int i = 0; i < m_HadCompleteTasks.Length; ++i)
        {
            m_HadCompleteTasks[i] = complishList[i];
        }

        // The rewards of the shown tasks are collected into one list.
        m_CurrReward = TaskReward.CollectReward(m_HadCompleteTasks);
        LoadTaskInfo();
    }
    
    void LoadTaskInfo()
    {
        for (int i = 0; i < m_MaxIcons; ++i)
        {
            m_AchIconArray[i].gameObject.SetActive((i < m_HadCompleteTasks.Length));
            if (m_AchIconArray[i].gameObject.activeSelf)
            {
                GHelper.setSprite(m_AchIconArray[i], m_HadCompleteTasks[i].TheFileData.TaskIcon);
                // The x position is derived from the icon size, the visible count and the index,
                // so the layout depends on how many icons show.
                float x = MainToolkit.RangeValue(m_TaskIconSize, m_HadCompleteTasks.Length, i);
                Vector3 v3 = m_AchIconArray[i].transform.localPosition;
                v3.x = x;
                m_AchIconArray[i].transform.localPosition = v3;
            }
        }
               
        m_IconsEffect = EffectManager.GetInstance().play(1029, null, m_AchIcons);
        
        m_TxtDetail.text = DetailContext();
        
       
        
        // Grid items are disabled and then reused by reward type name; a new item is added only
        // when none is free.
        m_AchGetGrid.DisableAllGridItem();
        
        for (int i = 0; i < m_CurrReward.Count; ++i)
        {
            TaskReward reward = m_CurrReward[i];
            
            string itemName = MainToolkit.NameAs(reward.type);
            
            GridItem gridItem = m_AchGetGrid.EnableAnyGridItem(itemName);
            if (!gridItem)
                gridItem = m_AchGetGrid.AddItem(itemName);
            
            RewardItem data = gridItem.GetComponent<RewardItem>();
            if (data)
            {
                data.TheData = reward;
            }
            
            // Each reward starts hidden so that ShowTaskRewards can reveal it in turn.
            data.m_Rwarditem.gameObject.SetActive(false);
        }
        
        m_AchGetGrid.Reposition(true, false);
        
        StartCoroutine(ShowTaskRewards());
    }
    
    IEnumerator ShowTaskRewards()
    {
		// Input stays blocked for the whole reveal, about 0.5 s per shown reward, so four rewards
		// block input for about 2 s.
		GRoot.Instance.m_EnableRecvInput = false;
        
        for (int i = 0; i < m_CurrReward.Count; ++i)
        {
            TaskReward one = m_CurrReward[i];
            
            var rewardItem = m_AchGetGrid.GetActiveComponent<RewardItem>(i);
            // Index i relies on the active grid items keeping the order set in LoadTaskInfo.
            // Missing items are skipped without the wait.
            if (!rewardItem)
                continue;
            
            EffectManager.GetInstance().play(EffectID(one), null, rewardItem.gameObject);

            //if One show at right postion
            if (i >= 6)
            {
                // From the seventh reward on, the grid springs toward item i with an offset of 23.
                m_AchGetGrid.SpringItemToRight(i, 23f);
            }
            
            yield return new WaitForSeconds(0.2f);
            
            rewardItem.m_Rwarditem.gameObject.SetActive(true);
            
            // The shake amplitude is 8% of the screen width and height, so 1920x1080 gives 153.6
            // and 86.4, mapped through this object's local-to-world matrix.
            Vector3 allScreanShakeV3 = new Vector3(Screen.width * 0.08f, Screen.height * 0.08f, 0);
            allScreanShakeV3 = this.gameObject.transform.localToWorldMatrix.MultiplyPoint(allScreanShakeV3);
            iTween.ShakePosition(this.gameObject, allScreanShakeV3, 0.4f);
            
            yield return new WaitForSeconds(0.3f);
        }
        
        GRoot.Instance.m_EnableRecvInput = true;
    }
    
    int EffectID(TaskReward reward)
    {
        // Item rewards choose by table quality: 3 or below gives 1008 and anything higher gives
        // 1009. A missing table row gives 0.
        if (reward.type == TaskReward.RewardType.item)
        {
            ItemBase itemBase =
                TableManager.GetInstance().GetDataByKey(
                    typeof(ItemBase), reward.id) as ItemBase;
            if (itemBase == null)
                return 0;
            
            return (itemBase.quality <= 3) ? 1008 : 1009;
        }
        
        // Non-item rewards give 1009 for the diamond or ach attributes and 1008 otherwise.
        if (reward.attType == PlayerAttType.player_diamond
		    || reward.attType == PlayerAttType.player_ach)
			return 1009;
		
		return 1008;
    }
    
    void BtnClose_Click(GameObject btn)
    {
        UIStat.AddFlag(8192ul);
        WindowActor.Instance.JumpToWindow(null, WindowActor.JumpType.forback);
    }
    
    string DetailContext()
    {
        string content = string.Empty;
        
        for (int i = 0; i < m_HadCompleteTasks.Length; ++i)
        {
            if (i > 0)
            {
                // Entries are separated by a blank line.
                content += "\n\n";
            }          
            
            BaseTask one = m_HadCompleteTasks[i];
            
            // A TaskVisitor named task is declared before each expansion so that the
            // backtick-delimited placeholders resolve against this task.
            TaskDataProvider.VisitorProvider.DeclareCustom(new TaskVisitor("task", one));
            
            string strDesriction = Strings.GetComplateString(one.TheFileData.Description, '`', '`', TaskDataProvider.VisitorProvider);
            content += strDesriction;
            
            string strComplate = Strings.GetComplateString(one.TheFileData.ComplateTip, '`', '`', TaskDataProvider.VisitorProvider);
        }        
        
        return content;
    }
    
    void Btnget_Click(GameObject btn)
    {
        // The claim covers exactly the tasks currently shown, and OnTaskRewardRet receives the
        // reply.
        TaskManager.GetInstance().GetTaskReward(new MainToolkit.RecieveNetMsgBrodcast(OnTaskRewardRet), m_HadCompleteTasks);
    }



    void OnTaskRewardRet(int ret, object data)
    {        
        // The result code and data are ignored; the window is simply rebuilt from the completed
        // group as it now stands.
        OnReplayOver();
    }
}
