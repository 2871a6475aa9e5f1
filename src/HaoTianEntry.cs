/*
 * Button entry that opens either the Haotian page of the activity window or store 19. The activity
 * page is chosen only when m_AlwaysForStore is off and the group's first child is a HaoTianTower
 * in the doing state; otherwise the store opens.
 */
using UnityEngine;

/// <summary>
/// @purpose:浩天通天塔商店入口
/// </summary>
public class HaoTianEntry : MonoBehaviour
{
    public bool m_AlwaysForStore = false;
	public ButtonAgent m_Button;
    
	void Start () 
	{
        if (m_Button)
        {
            m_Button.onClick = OnBtnClick;
        }
	}

    void OnBtnClick(GameObject go)
    {
        // Any exception from the group lookup or the navigation is logged instead of leaving the
        // click handler.
        try
        {
            HaoTianTower tower = OperateActivityManager.SingleInstance.FindGroup((int)TOperateActivity.Type.Haotian).ChildAt(0) as HaoTianTower;
            if (!m_AlwaysForStore && tower != null && tower.stateOfCurRole == TaskState.doing)
            {
                WindowActor.CurrentWindowManager.SendMessage("ActivityWindow", ((int)TOperateActivity.Type.Haotian).ToString(), false);
                WindowActor.CurrentWindowManager.RedirectToWindow("ActivityWindow", WindowActor.JumpType.forward);
            }
            else
            {
                ElviTix.Store.GameStore.OpenStore(19, WindowActor.JumpType.forward, 0);
            }
        }
        catch (System.Exception e)
        {
            LogHelper.LogError(e.ToString());
        }
        

    }
}
