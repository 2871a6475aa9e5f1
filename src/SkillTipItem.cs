/*
 * Pops up an item or skill tip and keeps finished instances in a static free list linked through
 * next. alloc reuses the head of that list or instantiates the template, and showTip fills and
 * plays the tip. recycle runs when the tween ends or the lookup fails; it detaches and deactivates
 * the instance and pushes it back, and clearCach destroys everything pooled.
 */
using UnityEngine;

public class SkillTipItem : MonoBehaviour
{
	public TweenCtrl equipSkillTipTc;
	public UISprite equipSkillTipSp;
	public UILabel equipSkillTipLb;
	private SkillTipItem next;
	private static SkillTipItem remains;

	public SkillTipItem ()
	{
	}

	public static SkillTipItem alloc(GameObject tpl)
	{
		if(remains == null)
		{
			var bar = GameObject.Instantiate(tpl) as GameObject;
			return bar.GetComponent<SkillTipItem>();
		}
		else
		{
			var item = remains;
			remains = remains.next;
			// Cleared so that a reused item carries no link back into the pool.
			item.next = null;
			return item;
		}
	}

	public static void clearCach()
	{
		while(remains != null)
		{
			SkillTipItem item = remains;
			remains = remains.next;
			item.next = null;
			GameObject.Destroy(item.gameObject);
		}
	}
	
	public void Start()
	{
		equipSkillTipTc.cb = onTweenOver;
	}

	public void showTip(int what, int arg)
	{
		gameObject.SetActive (true);
		// A what of 0 looks arg up in the item table and 1 in the skill table; any other value, or
		// a missing row, recycles the tip at once.
		switch (what)
		{
		case 0:
			var itmBase = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.ItemBase>(arg);
			if(itmBase == null)
				break;
			GHelper.setSprite(equipSkillTipSp,itmBase.icon);
			if(itmBase._mSkillTriggerID[0] != 0)
				equipSkillTipLb.text = GHelper.id2Str(itmBase._mSkillTriggerID[0]);
			equipSkillTipTc.Play(TweenCtrl.PlayMode.Forward);
			return;
		case 1:
			var skillCfg = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.SkillBase>(arg);
			if(skillCfg == null)
				break;
			GHelper.setSprite(equipSkillTipSp,skillCfg.iconNum);
			equipSkillTipLb.text = GHelper.id2Str(skillCfg.nameId);
			equipSkillTipTc.Play(TweenCtrl.PlayMode.Forward);
			return;
		default:
			break;
		}
		recycle ();
	}

	private void onTweenOver(TweenCtrl.PlayMode mode, bool forward)
	{
		recycle ();
	}

	private void recycle()
	{
		transform.parent = null;
		gameObject.SetActive (false);
		if(remains == null)
			remains = this;
		else{
			next = remains;
			remains = this;
		}
	}
}
