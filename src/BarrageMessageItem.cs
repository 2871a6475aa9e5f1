/*
 * Scrolls a chat message across the screen. Start places the item at the right edge of the design
 * width at a random height within plus or minus yrand. A coroutine then moves it left by speed per
 * tick and destroys it once offset passes the design width plus gxq.
 */
using UnityEngine;
using System;
using System.Collections;
using static ChatData;

public class BarrageMessageItem : MessageItem
{
	public float speed;
	public float yrand;
	private float offset;

	public BarrageMessageItem ()
	{
	}

	void Start ()
	{
		var p = transform;
		p.localScale = Vector3.one;
		p.localPosition = new Vector3 (UILayout.DesignWidth / 2, GRandom.rand (-yrand, yrand), 0);
		StartCoroutine (moveAnim ());
	}

	public override void init ()
	{
		mount = transform;
		string[] sub_list = mMessage.content.Split (new string[]{"§"}, System.StringSplitOptions.RemoveEmptyEntries);
		if(sub_list.Length<1)
			return;
		int type = 0;
		if(!string.IsNullOrEmpty(mMessage.name))
			addItem(ChatData.ElementType.Text,mMessage.name+":");
		foreach(string sub in sub_list)
		{
			// Each segment's leading digit character minus '0' (48) is the element type, so
			// "2hello" gives type 2 and text "hello".
			type = sub[0]-48;
			addItem((ChatData.ElementType)type,sub.Substring(1));
		}
	}

	IEnumerator moveAnim()
	{
		var p= transform;
		WaitForSeconds wait = new WaitForSeconds(0.01f);
		Vector3 pos;
		while(offset<UILayout.DesignWidth+gxq)
		{
			pos = p.localPosition;
			pos.x-=speed;
			offset += speed;
			p.localPosition = pos;
			yield return wait;
		}
		Destroy(gameObject);
	}
}
