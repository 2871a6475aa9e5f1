/*
 * Shows a challenge-task badge whose candidate task ids come from the parent object's name. Start
 * picks one task, preferring the first completed one over the first in-progress one, and hides the
 * badge when neither exists. It then sets the mark, frame and main sprites from that task's data
 * and wires the button. A click on a completed task, or a repeated click on an in-progress one,
 * stores the task id under "FocusAch" and opens "ChanllengeWindow". While the task is completed, a
 * looping coroutine keeps waggling the icon.
 */
using UnityEngine;
using System.Collections;
using com.game.Public.Message;
using com.game.CStruct;
using com.game.data;

public class FBMissionItem : MonoBehaviour
{
	public ButtonAgent bt;
	public UISprite icon;
	public UISprite mark;
	public UISprite frame;
	public UISprite main;
	
	/// <summary>
	/// Parsed from the parent's name; TaskNeedId stays 0 when no listed task is completed or in
	/// progress.
	/// </summary>
	int[] TaskId;
	int TaskNeedId;
	BaseTask baseTask;
	int tickTriggerTimes = 0;

	void Start()
	{
		TaskNeedId = 0;
		
		TaskId = GHelper.toIntArray (transform.parent.name);
		
		for (int i=0; i<TaskId.Length; i++)
		{
			// baseTask is overwritten on every pass, so after a successful break it holds the
			// chosen task that the rest of Start and the click handler rely on.
			baseTask = TaskManager.Instance.FindTaskByID(TaskId[i]);
			if(baseTask.state == TaskState.complish)
			{
				TaskNeedId = TaskId[i];
				break;
			}
		}
		
		if(TaskNeedId == 0)
		{
			for (int i=0; i<TaskId.Length; i++)
			{
				baseTask = TaskManager.Instance.FindTaskByID(TaskId[i]);
				if(baseTask.state == TaskState.doing)
				{
					TaskNeedId = TaskId[i];
					break;
				}
			}
		}
		
		// With no chosen task the object is deactivated and no button handler is attached.
		gameObject.SetActive(TaskNeedId!=0);
		if(TaskNeedId != 0)
		{
			// 完成
			if(baseTask.state == TaskState.complish )
			{
				mark.spriteName = "FB_MissionQU";
				
				StartCoroutine(waggleAnimation());
			}
			else
			{
				mark.spriteName = "FB_MissionEX";
			}

			// The difficulty is divided by 10000 before picking the frame, so for example an
			// nDifficulty of 30000 picks the box for level 3.
			frame.spriteName = Formatter.ReflectLevelBoxSpr(baseTask.mRawData.nDifficulty / 10000);

            Vector3 iconScale = Vector3.one;
            // Resource types 2 and 3 also enlarge the final scale to 1.4; any type other than 1 to
            // 3 hides the main sprite.
            switch (baseTask.mRawData.nResByType)
            {
                case 1:
                    main.spriteName = "FB_MainMission";
                    break;
                case 2:
                    main.spriteName = "FB_MainZhang";
                    iconScale = new Vector3(1.4f, 1.4f, 1f);
                    break;
                case 3:
                    main.spriteName = "FB_DiamIcon";
                    iconScale = new Vector3(1.4f, 1.4f, 1f);
                    break;
                default:
                    main.gameObject.SetActive(false);
                    break;
            }
			GHelper.setSprite(icon, baseTask.mRawData.szItembase);
			bt.click = onBtClick;

			// Plays the "mission.scale" curve on this object for 0.5 from Vector3.zero to the
			// chosen iconScale.
			ACManager.Instance.PlayForward("mission.scale", 0.5f, gameObject, Vector3.zero, iconScale);
		}
	}

    /// <summary>
    /// Resets the icon tilt and restarts the waggle, because Unity stops a GameObject's coroutines
    /// when it is deactivated.
    /// </summary>
    void OnEnable()
    {
		icon.transform.localRotation = Quaternion.identity;
		if (TaskNeedId != 0 && baseTask.state == TaskState.complish)
		{
			StartCoroutine(waggleAnimation());
		}
    }

	void onBtClick(GameObject go)
	{
		if(baseTask.state == TaskState.complish)
		{
			UIStat.Instance.SetValue<int>("FocusAch", TaskNeedId);
			WindowActor.Instance.JumpToWindow("ChanllengeWindow", WindowActor.JumpType.forward);
		}
		else if(baseTask.state == TaskState.doing)
		{
			string str = baseTask.mRawData.sztargetri;
			
			// The first in-progress click with a guide string of two or more characters raises
			// tickTriggerTimes to 1 and runs the guide; the second raises it to 2 and jumps
			// straight away. With a null or short string the counter is not touched, because the
			// check stops early.
			if( string.IsNullOrEmpty(str) || str.Length<2 || ++tickTriggerTimes>1)
			{
				UIStat.Instance.SetValue<int>("FocusAch", TaskNeedId);
				WindowActor.Instance.JumpToWindow("ChanllengeWindow", WindowActor.JumpType.forward);
			}
			else
			{
				// onTalkFinished does the same focus-and-jump once the guide ends.
				SitcomSystem.Instance.GuideTrigger(str, onTalkFinished);
			}
		}
	}
	
	void onTalkFinished()
	{
        UIStat.Instance.SetValue<int>("FocusAch", TaskNeedId);
        WindowActor.Instance.JumpToWindow("ChanllengeWindow", WindowActor.JumpType.forward);
	}
	
	/// <summary>
	/// After a 1 s pause, tilts the icon around z by the curve value times 20 degrees, stepping
	/// every 0.02 s for about 1 s of Time.time. It then resets the rotation, waits 1 s and starts
	/// itself again, giving a cycle of roughly 3 s.
	/// </summary>
	IEnumerator waggleAnimation()
	{	
		float maxAnimTime = 1f;
		float curAnimTime = 0f;
		AnimationCurve curve = ACManager.Instance.ac("mission.waggle");
		WaitForSeconds intervalTime = new WaitForSeconds(0.02f);
		
		yield return new WaitForSeconds(1f);
		float start = Time.time;
		
		while(curAnimTime < maxAnimTime)
		{
			icon.transform.localRotation = Quaternion.Euler(0f, 0f, curve.Evaluate(curAnimTime / maxAnimTime) * 20);
			
			yield return intervalTime;
			
			curAnimTime = Time.time - start;
		}
		
		icon.transform.localRotation = Quaternion.identity;
		
		yield return new WaitForSeconds(1f);

		StartCoroutine(waggleAnimation());
	}
}
