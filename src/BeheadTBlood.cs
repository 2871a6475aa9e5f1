/*
 * Shows how much of a bound actor's HP has been lost since the bar was enabled, and starts a
 * colour alert once that reaches 80% of maxHP. setTargetT must be called before the object is
 * enabled, because OnEnable subscribes to the actor's data changes only when a target is bound.
 * OnDisable unsubscribes and clears the binding.
 */
using System;
using UnityEngine;

public class BeheadTBlood : MonoBehaviour
{
	public UILabel hpLb;
	public UISlider hpSd;
	public UISprite icon;
	public UILabel nameLb;
	public UISprite mark;
	public TweenColor tweenColor;
	public BeheadUI beheadUI;
	private ActorDummy bind;
	private bool hasAlert;
	private float _maxHP;
	private float maxTCHp;

	public BeheadTBlood ()
	{
	}

	public float maxHP{
		get{return _maxHP;}
		set{_maxHP=value;}
	}

	void Update()
	{
		if(!hasAlert)return;
		nameLb.color = tweenColor.value;
	}

	void OnEnable()
	{
		if(null!=bind)
		{
			nameLb.text = bind.actorData.mStrName;
			GHelper.setSprite(icon,bind.actorData.mModelData.PIC_);
			// HP at enable time is the baseline that later damage is measured from.
			maxTCHp = (float)bind.actorData.GetHp();
			bind.actorData.onDataChanged+= onDataChanged;
			hpSd.value = 0;
			hpLb.text = "0%";
		}
	}

	void OnDisable()
	{
		if(bind!=null)
			bind.actorData.onDataChanged-= onDataChanged;
		nameLb.color = tweenColor.value;
		hpLb.color = tweenColor.value;
		tweenColor.enabled = false;
		hasAlert = false;
		bind = null;
	}

	public void setTargetT(ActorDummy a)
	{
		bind = a;
		hpSd.foreGround.color = !bind.IsMonster()?Color.red:Color.white;
	}

	private void onDataChanged(int i, System.Object n = null)
	{
		if(bind == null)return;
		// The fill is damage over maxHP: a baseline of 1000, current HP of 600 and maxHP of 500
		// give 400/500 = 0.8, which triggers the alert.
		var result = maxTCHp-(float)bind.actorData.GetHp();
		hpSd.value = _maxHP>0?result/_maxHP:0;
		hpLb.text = Mathf.RoundToInt(result/_maxHP*100).ToString()+"%";
		if(hpSd.value >= 0.8f)
			showAlert ();
	}

	void showAlert ()
	{
		if(hasAlert)return;
		hasAlert = true;
		tweenColor.enabled = true;
		tweenColor.ResetToBeginning();
		tweenColor.PlayForward();		
		beheadUI.showAlert ();
	}
	
	public void showMark(float x)
	{
		var vs = hpSd.foreGround.corners;
		var p = mark.transform.localPosition;
		p.x = x * (vs[3].x-vs[0].x);
		mark.transform.localPosition = p;
	}
}
