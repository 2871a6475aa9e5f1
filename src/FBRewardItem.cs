/*
 * Shows a star-reward badge for one task chosen from ids in the parent object's name, taking the
 * first completed task or else the first in-progress one, and hides itself when neither exists. A
 * completed task shows the mark and a looping icon waggle. The label shows the task's two demand
 * values. Clicks store the task id under "FocusAch" and open "ChanllengeWindow", with a one-time
 * guide dialog first for in-progress tasks that carry a guide string.
 */
using UnityEngine;
using System.Collections;
using com.elvitix.core.expression;
using com.game.Public.Message;
using com.game.CStruct;
using com.game.data;

public class FBRewardItem : MonoBehaviour
{
	public GameObject mark;
	public UISprite icon;
	public UILabel starLb;
	public ButtonAgent reward;

	int[] TaskId;
	int TaskNeedId;
	BaseTask baseTask;
	int tickTriggerTimes = 0;

	void Start()
	{
		TaskNeedId = 0;
		
		TaskId = GHelper.toIntArray (transform.parent.name);
		
		for (int i = 0; i < TaskId.Length; i++)
		{
			// After a break, baseTask holds the chosen task that the later steps and onBtClick
			// read.
			baseTask = TaskManager.Instance.FindTaskByID(TaskId[i]);
			if(baseTask.state == TaskState.complish)
			{
				TaskNeedId = TaskId[i];
				break;
			}
		}
		
		if(TaskNeedId == 0)
		{
			for (int i = 0; i < TaskId.Length; i++)
			{
				baseTask = TaskManager.Instance.FindTaskByID(TaskId[i]);
				if(baseTask.state == TaskState.doing)
				{
					TaskNeedId = TaskId[i];
					break;
				}
			}
		}
		
		gameObject.SetActive(TaskNeedId!=0);
		if(TaskNeedId != 0)
		{
			// 完成
			if(baseTask.state == TaskState.complish)
			{
				mark.SetActive(true);
				
				StartCoroutine(waggleAnimation());
			}
			else
			{
				mark.SetActive(false);
			}

			reward.click = onBtClick;
            ACManager.Instance.PlayForward("mission.scale", 0.5f, gameObject, Vector3.zero, Vector3.one);

			// 星级
			EpsTree[] epsTrees = baseTask.rawData.stTaskClmDemand;
			string starStr = string.Format("{0}/{1}", (int)epsTrees[0].nValue, (int)epsTrees[1].nValue);

			starLb.text = starStr;

		}
	}

	/// <summary>
	/// Coroutines stop when the object is deactivated, so re-enabling resets the tilt and restarts
	/// the waggle for a completed task.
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
			
			// The first qualifying in-progress click raises tickTriggerTimes to 1 and shows the
			// guide. Any later click exceeds 1 and jumps directly. A null or short string skips
			// the counter.
			if( string.IsNullOrEmpty(str) || str.Length<2 || ++tickTriggerTimes>1)
			{
				UIStat.Instance.SetValue<int>("FocusAch", TaskNeedId);
				WindowActor.Instance.JumpToWindow("ChanllengeWindow", WindowActor.JumpType.forward);
			}
			else
			{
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
	/// Waits 1 s, then swings the icon around z by the curve value times 20 degrees every 0.02 s
	/// for about one second. It then resets, waits 1 s and starts a new copy of itself, so it loops
	/// until the object is deactivated.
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
