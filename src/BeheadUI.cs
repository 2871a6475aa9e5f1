/*
 * Manages a stack of up to eight skill icons with a countdown slider. addItem clones the item
 * template under itemMount and, unless an animation is already running, starts a coroutine that
 * slides each new icon in along x while pushing the earlier ones down. That coroutine runs until
 * progressIndex catches up with itemCount, so icons added in the meantime join the same run.
 * delItem pops the newest icon and slides it back out, and setCDTick drives the slider and flashes
 * every icon when time runs out.
 */
using System;
using System.Collections;
using UnityEngine;

public class BeheadUI : MonoBehaviour
{
	public GameObject skillItemPrefab;
	public UILabel progressLb;
	public UISlider progressSd;
	public BeheadUIItem item;
	public Transform itemMount;
	public float duration;
	public float itemH;
	public float itemW;
	public string posAc4x;
	public string alphaAc4x;
	public string posAc4y;
	public string alphaAc4y;
	private enum State
	{
		Add,
		Del
	};
	private State state;
	private char[] pbContent = new char[]{'0','.','0','0'};
	private float progressTC;
	private int itemCount;
	/// <summary>
	/// Slots fill from index 0 upward: itemCount is the number in use and progressIndex the next
	/// one still to animate in.
	/// </summary>
	private BeheadUIItem[] items = new BeheadUIItem[8];
	private AnimationCurve acPosX;
	private AnimationCurve acAlpha4x;
	private AnimationCurve acPosY;
	private AnimationCurve acAlpha4y;
	private bool animating;
	public BeheadUI ()
	{
	}

	public void showAlert ()
	{
	}

	void OnDisable ()
	{
	}

	void Start ()
	{
		progressLb.gameObject.SetActive(false);
	}
	
	public void OnEnable()
	{
		itemCount = 0;
		progressIndex = 0;
		// Denominator for setCDTick, read again from the system's duration each time the panel is
		// enabled.
		progressTC = BeheadSystem.GetInstance().duration;
		state = State.Add;
		GHelper.destroyChilds(itemMount);
	}
	
	//显示秒数
	public void setCDTick(float remainTick)
	{
		if (remainTick <= 0)
		{
			remainTick = 0;
			flash();
		}
		// Remaining time as a fraction of the full duration, so 3 of 6 seconds gives 0.5.
		progressSd.value = remainTick / progressTC;
	}
	//00.00
	private char[] changeTick(int tick)
	{
		pbContent[0] = (char)(48+tick/1000);
		pbContent[2] = (char)(48+tick%1000/100);
		pbContent[3] = (char)(48+tick%100/10);
		return pbContent;
	}

	//添加一个图标
	public void addItem(bool hero,ElviTix.TableUtility.SkillBase skill_base,string msg,Color col)
	{
		// There are only eight slots, so a ninth icon is dropped.
		if(itemCount>7)
		{
			return;
		}
		// Hiding after a delete runs OnDisable/OnEnable on reactivation, which resets the
		// counters and destroys old children.
		if(state == State.Del)
		{
			gameObject.SetActive(false);
			animating = false;
			gameObject.SetActive(true);
		}
		state = State.Add;
		if(itemCount == 0)
		{
			gameObject.SetActive(true);
			ShowProgressLable(true);
		}
		GameObject item_obj = UnityEngine.Object.Instantiate(item.gameObject) as GameObject;
		item_obj.transform.parent = itemMount;
		item_obj.transform.localPosition = Vector3.zero;
		item_obj.transform.localScale = Vector3.one;
		items[itemCount] = item_obj.GetComponent<BeheadUIItem>();
		var newItem = items[itemCount];
		newItem.hero = hero;
		newItem.skill_base = skill_base;
		newItem.label_text = msg;
		newItem.label_color = col;
		++itemCount;
		//reset progress
		progressSd.value = 1;
		if(!animating && gameObject.activeSelf)
			StartCoroutine(addItem());
	}
	
	IEnumerator addItem()
	{
		animating = true;
		WaitForSeconds waitforsd = new WaitForSeconds (0.01f);
		float time;
		Transform tform;
		Vector3 tpos;
		// Curves are looked up by their configured names at the start of each run.
		acPosX = ACManager.instance.ac(posAc4x);
		acAlpha4x = ACManager.instance.ac(alphaAc4x);
		acPosY = ACManager.instance.ac(posAc4y);
		acAlpha4y = ACManager.instance.ac(alphaAc4y);
		while(animating)
		{
			time = 0;
			var item = items[progressIndex];
			item.gameObject.SetActive(true);
			while(time <= duration)
			{
				time += Time.deltaTime;
				var angle = time/duration;
				//x
				tform = item.transform;
				tpos =  tform.localPosition;
				tpos.y = 0;
				// The x curve is read backwards, so the new icon ends at itemW times the curve's
				// value at 0, while its alpha follows its own curve forward.
				tpos.x = itemW * acPosX.Evaluate(1 - angle);
				tform.localPosition = tpos;
				item.alpha = acAlpha4x.Evaluate(angle);
				//y
				for(int i = 0; i < progressIndex; ++i)
				{
					tform = items[i].transform;
					tpos = tform.localPosition;
					tpos.x = 0;
					// Icon i sits (progressIndex-i-1+c)*itemH below the mount, where c is the y
					// curve value. With progressIndex 2 and c = 1, icon 0 ends two rows down and
					// icon 1 one row down.
					tpos.y = -((progressIndex-i-1)*itemH + itemH * acPosY.Evaluate(angle));
					tform.localPosition = tpos;
					items[i].alpha = acAlpha4y.Evaluate(angle);
				}
				yield return waitforsd;
			}
			if(++progressIndex >= itemCount)
				break;
		}
		animating = false;
	}	

	public void ShowProgressLable(bool val)
	{
		progressSd.gameObject.SetActive(val);
	}
	private int progressIndex;
	public void delItem()
	{
		if(itemCount <= 0)
		{
			return;
		}
		state = State.Del;
		if(gameObject.activeSelf)
			StartCoroutine( delItem(items[--itemCount]));
	}

	IEnumerator delItem(BeheadUIItem item)
	{
		item.showEffect ();
		yield return new WaitForSeconds(0.3f);
		WaitForSeconds waitforsd = new WaitForSeconds (0.01f);
		item.gameObject.SetActive (true);
		acPosX = ACManager.instance.ac(posAc4x);
		acAlpha4x = ACManager.instance.ac(alphaAc4x);
		acPosY = ACManager.instance.ac(posAc4y);
		acAlpha4y = ACManager.instance.ac(alphaAc4y);
		float time = 0,angle;
		Transform tform;
		Vector3 tpos;
		while (time < duration) 
		{
			time += Time.deltaTime;
			angle = time/duration;
			//x
			tform = item.transform;
			tpos =  tform.localPosition;
			// The exit runs the entry curves the other way round: x moves forward along acPosX,
			// and alpha goes from the end of acAlpha4x back to its start.
			tpos.x = itemW * acPosX.Evaluate(angle);
			tform.localPosition = tpos;
			item.alpha = acAlpha4x.Evaluate(1 - angle);
			yield return waitforsd;
		}
		item.gameObject.SetActive (false);
	}

	IEnumerator flashItem()
	{
		var waitforsd = new WaitForSeconds (0.05f);
		// Flashes from the newest icon to the oldest, one every 0.05 seconds.
		for(int i = itemCount - 1; i>=0 ; --i)
		{
			var item = items[i].GetComponent<BeheadUIItem>();
			item.showEffect();
			yield return waitforsd;
		}
	}

	private void flash()
	{
		if(gameObject.activeSelf)
			StartCoroutine(flashItem());
	}
}
