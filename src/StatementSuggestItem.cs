/*
 * A settlement suggestion tile. Its GameObject name, parsed as an integer, picks what it shows and
 * where a click leads. Indexes 0 and 2 set a target window and show their text and icon. Index 1
 * shows only when a web path exists for the current dungeon, and any other index hides the parent.
 */
using UnityEngine;
using System;
using ElviTix.TableUtility;

public class StatementSuggestItem : MonoBehaviour {
	
	public UISprite icon;
	public UILabel title;
	public UILabel content;
	
	private string goWindowName;
	private int itemIndex;
	
	// Use this for initialization
	void Start () {
		
		UIEventListener.Get(gameObject).onClick = onClick;
		
		// Int32.Parse throws if the name is not an integer.
		itemIndex = Int32.Parse(this.name);
		
		switch(itemIndex)
		{
		case 0:
			goWindowName = "DrawWindow";
			ConstDefinition constDraw = (ConstDefinition)TableManager.GetInstance().GetDataByKey(typeof(ConstDefinition), 3008);
			title.text = GHelper.id2Str(240075);
			content.text = GHelper.id2Str(240076);
			GHelper.setSprite(icon, constDraw.picName);
			
			break;
		case 1:
			// Index 1 sets no goWindowName; its click is handled by the web path instead.
			WebPath webPurify = ItemPathWindow.FindWebPath(ItemPathWindow.WebAction.fb, (int)DataManager.DungeonInfo.dungeonId);
			if (webPurify != null)
			{
				ConstDefinition platConst = (ConstDefinition)TableManager.GetInstance().GetDataByKey(typeof(ConstDefinition), 58);
				title.text = GHelper.id2Str(240085);
				content.text = GHelper.id2Str(240086);
				GHelper.setSprite(icon, platConst.picName);
				
				EffectManager.GetInstance().play(1083, null, icon.gameObject, null, null, EffectPort.PORT_UI);
			}
			else
			{
				// Hiding the parent, not this tile, removes the whole slot.
				this.transform.parent.gameObject.SetActive(false);
			}
			
			break;
		case 2:
			goWindowName = "ChanllengeWindow";
			ConstDefinition constChanllenge = (ConstDefinition)TableManager.GetInstance().GetDataByKey(typeof(ConstDefinition), 3009);
			title.text = GHelper.id2Str(240081);
			content.text = GHelper.id2Str(240082);
			GHelper.setSprite(icon, constChanllenge.picName);
			
			break;
		default:
			this.transform.parent.gameObject.SetActive(false);
			break;
		}
	}
	
	void onClick(GameObject import)
	{
		switch(itemIndex)
		{
		case 1:
			WebPath webPurify = ItemPathWindow.FindWebPath(ItemPathWindow.WebAction.fb, (int)DataManager.DungeonInfo.dungeonId);
			if(!ItemPathWindow.ShowWeb(webPurify)){
				// If ShowWeb returns false, the RaidersWindow opens instead.
				WindowManager.GetInstance().showWindow("RaidersWindow", true, "CT");
			}
			break;
		default:
			// Every other index leaves the settlement: recent windows are cleared, a ShowWindow
			// notice carries goWindowName, StatementWindow closes and the Main scene loads.
			WindowActor.GetInstance().ForceClearRecentWindows();
			DataManager.Instance.notifyData.addNotify(NotifyData.NotifyType.ShowWindow, goWindowName);
			WindowManager.GetInstance().closeWindow("StatementWindow");
			SceneManager.GetInstance().loadScene("Main", null, true);
			break;
		}
	}
}
