/*
 * Builds the biography map's story points and keeps the biography panel's point counter and
 * countdown label current. Awake clones an item prefab under each remaining child of up_layer and
 * registers this map on the current panel. Start then waits two frames before showing the
 * protagonist and opening the current entry's item, and Update redraws the countdown every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BiographyMap : MonoBehaviour
{
	public Transform up_layer;
	public Transform mProtagonistObj;
	public Transform mModelObj;
	public Transform mShadowObj;
	
	public Transform [] points;
	
	private List<BiographyItem> mItems = new List<BiographyItem>();
	// The story points as the biography window walks them (index 0 is up_layer itself).
	public Transform[] items { get { return points; } }
	
	private void Awake()
	{
		// GetComponentsInChildren includes up_layer itself, so points[0] is the layer root. The
		// protagonist, model and shadow transforms are skipped below, so only the other children
		// get an item.
		points = up_layer.GetComponentsInChildren<Transform>();
		
		GameObject prefab = ResManager.Instance.loadAssetSync(UILayout.BasePath + "UI_BiographyItem", ResManager.ResideType.None) as GameObject;
		
		for(int i = 0; i < points.Length; i++)
		{
			if(points[i] != up_layer && points[i] != mProtagonistObj && points[i] != mModelObj && points[i] != mShadowObj)
			{
				GameObject obj = Instantiate(prefab) as GameObject;
				obj.transform.parent = points[i];
				obj.transform.localPosition = Vector3.zero;
				mItems.Add(obj.GetComponent<BiographyItem>());
			}
		}
		BiographyManager.GetInstance().mCurrentPanel.mmPBiographymap = this;
	}
	
	/// <summary>
	/// Each yield waits one frame, so the panel's own setup finishes before the protagonist and
	/// item are shown.
	/// </summary>
	IEnumerator Start()
	{	
		yield return null;
		
		BiographyManager.GetInstance().mCurrentPanel.ShowProtagonist();
		
		yield return null;
		
		com.elvitix.mo.message.BiographyState state = BiographyManager.GetInstance().GetStateById(BiographyManager.GetInstance().mCurrentEntry.curCFlagID);

		// An in-progress entry opens its item in Event state; any other state opens it in None.
		if(state == com.elvitix.mo.message.BiographyState.ING)
		{
			BiographyManager.GetInstance().mCurrentPanel.SetBiographyItem(BiographyManager.GetInstance().mCurrentEntry.curCFlagID, false, BiographyManager.State.Event);
		}
		else
		{
			BiographyManager.GetInstance().mCurrentPanel.SetBiographyItem(BiographyManager.GetInstance().mCurrentEntry.curCFlagID, false, BiographyManager.State.None);
		}
		
		LayeredViewport t = BiographyManager.GetInstance().mCurrentPanel.layeredViewport.GetComponent<LayeredViewport>();
		if (t != null)
		{
			t.ReceiveChildrenDrag();
		}
	}

	private void Update()
	{
		// Below the maximum the label shows mm:ss until the next point: 125.7 seconds gives 125/60
		// = 2 and 125%60 = 5, so "02:05". At or above the maximum a fixed dictionary text replaces
		// it.
		if (PlayerManager.GetInstance().mLeftBiographyCount < MainToolkit.ConstInteger(299))
		{
			float time = BiographyPointTick.RemainTime;
			BiographyManager.GetInstance().mCurrentPanel.m_reply_time.text = string.Format("{0:00}:{1:00}{2}", (int)time / 60, (int)time % 60, MainToolkit.LookUpDictionary(120918));
		}
		else
		{
			BiographyManager.GetInstance().mCurrentPanel.m_reply_time.text = string.Format(MainToolkit.LookUpDictionary(120919));
		}
	}
	
	public void Refresh()
	{
		for (int i = 0; i < mItems.Count; i++)
		{
			// The offset of one skips points[0], the up_layer root, and only items whose itemId is
			// set are refreshed.
			BiographyItem item = points[i + 1].GetComponentInChildren<BiographyItem>();
			if (item != null && item.itemId != 0)
			{
				mItems[i].RefreshItem();
			}
		}
	}

	public void RefreshPoint()
	{
		if (PlayerManager.GetInstance() != null)
		{
			int point = PlayerManager.GetInstance().mLeftBiographyCount;
			// A negative point count is shown as 0 so the label never reads below zero.
			BiographyManager.GetInstance().mCurrentPanel.m_step_num.text = string.Format("{0}/{1}", point >= 0 ? point : 0, MainToolkit.ConstInteger(299));
		}
	}
}
