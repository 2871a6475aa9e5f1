/*
 * Plays one star's reveal. showStar can replace the EffectText description, and when fire is true
 * it starts a coroutine. That coroutine sweeps flash across the label while raising effecText.val
 * from 0 to 1, then shows the light and seal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StatementStar : MonoBehaviour {
	
	public UILabel text;
	public EffectText effecText;
	public GameObject flash;
	public GameObject mLight;
	public GameObject seal;
	public GameObject star;
	
	public void showStar(bool fire) {
		showStar(fire, null);
	}

	public void showStar(bool fire, string md) {
		if (md != null)
		{
			this.effecText.mdescription = md;
		}
		if (fire == true) {
			StartCoroutine(starAnimation());
		}
	}
	
	IEnumerator starAnimation() {
		flash.SetActive(true);
		WaitForSeconds wait = new WaitForSeconds(0.01f);
		
		star.SetActive(true);
		WindowManager.GetInstance().shake(new Vector3(0.03f, 0.03f, 0), 0.5f, 0.2f);
		
		Transform tran = flash.transform;
		Vector3 pos = tran.localPosition;
		float xp = pos.x;
		// The sweep distance is the x of the label's fourth local corner.
		float xCount = text.localCorners[3].x;
		
		
		float len = 1;
		float count = 0;
		
		float t;
		AudioSystem.GetInstance().play(163);
		// Progress is Time.deltaTime summed against a len of 1. t is taken before the add, so the
		// last pass stays below 1, and the lines after the loop snap everything to the end.
		while (count < len) {
			t = count / len;
			count += Time.deltaTime;
			effecText.val = t;
			pos.x = xp + t * xCount;
			tran.localPosition = pos;
			yield return wait;
		}
		effecText.val = 1;
		pos.x = xp + xCount;
		tran.localPosition = pos;
		mLight.transform.localPosition = pos;
		mLight.SetActive(true);
		flash.SetActive(false);
		seal.SetActive(true);
	}
}
