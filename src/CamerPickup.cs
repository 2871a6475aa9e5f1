/*
 * Turns left-button and touch input into scene actions each frame. A press raycasts from the main
 * camera against layers 11 and 12 and reports the hit object as an actor click. Holding the button
 * picks up drop items hit on layer 9. A trail object follows the pointer from press to release.
 * Input over an NGUI widget, multi-touch and the arena camp-war case skip all of this.
 */
using UnityEngine;

public class CamerPickup : MonoBehaviour {
	
	Camera mSceneCamera;
	Camera mUICamera;
	
	GameObject touchTrack;
	void Awake() 
	{
		mSceneCamera = Camera.main;
		mUICamera = NGUITools.FindCameraForLayer(5);
		
		touchTrack = ResManager.Instance.loadSync ("Battle/TouchTrack", ResManager.ResideType.None);
		touchTrack.SetActive(false);
	}
		
	void Update()
	{
		if (UICamera.hoveredObject != null ||  Input.touchCount > 1)
			return;
		
		if (ArenaProcessManager.Instance.m_isArenaScene && GGameLogic.LevelType == LevelTpye.CampWar) {
			return;
		}
		
		if (Input.GetMouseButtonDown(0) && null != mSceneCamera)
		{
			Ray ray = mSceneCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			LayerMask lmask = 1 << 11 | 1 << 12;
			if (Physics.Raycast(ray, out hit, Mathf.Infinity, lmask))
			{
				
				GameObject hitObj = hit.collider.gameObject;
				if (null != hitObj)
				{
					BattleSceneManager.GetInstance().OnActorClick(hitObj);
				}
			}
			
			touchTrack.SetActive(true);
		}

		
		if (Input.GetMouseButtonUp(0)){
			// 释放鼠标取消轨迹特效显示
			touchTrack.SetActive(false);
		}
		
		//拾取掉落物
		if (Input.GetMouseButton(0) && null != mSceneCamera)
		{
			if(DropManager.Instance.Drops.Count != 0)
			{
				Ray ray = mSceneCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				LayerMask lmask = 1 << 9;
				
				if (Physics.Raycast(ray, out hit, Mathf.Infinity, lmask.value))
				{
					GameObject hitObj = hit.collider.gameObject;
					if (hitObj != null) 
					{
						DropManager.Instance.pickup(hitObj.GetComponent<DropItem>());
					}
				}
			}
			// 非战斗中隐藏效果
			if(Time.timeScale != 0)
			{
				//设置鼠标轨迹
				Vector3 pos = mUICamera.ScreenToWorldPoint(Input.mousePosition);
				// The trail is placed with the UI camera rather than the scene camera, and z is
				// pinned to 1.
				pos.z = 1;
				touchTrack.transform.position = pos;
			}
		}
	}
}
