/*
 * A tile in the upgrade suggestion list shown from the settlement screen. Its GameObject name,
 * parsed as an integer from 0 to 6, chooses the target window, two text ids and the
 * ConstDefinition row for the icon in Start. OnItemClick uses the same value to prepare the target
 * window's state. It then queues a ShowWindow notice for that window and leaves battle through
 * StatementWindow.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ElviTix.TableUtility;
public class UpListItem : GridItem {

	public UISprite icon;
	public UILabel contentLabel;
    public UILabel btName;

	private int itemIndex;
	private string goWindowName;
	private int itemType;
	private List<int> scrollIndexList = new List<int>();
	
	void Start () {
		
		UIEventListener.Get(gameObject).onClick = OnItemClick;
		// Int32.Parse throws on a name that is not an integer; values outside 0 to 6 set nothing
		// and leave goWindowName null.
		itemType = Int32.Parse(this.name);
		switch(itemType)
		{
		// Cases 0 and 1 both go to HeroListWindow with icon row 3022. Cases 2 to 5 share
		// UpGradeWindow and row 3016 and differ only in their texts.
		case 0:
			goWindowName = "HeroListWindow";
			contentLabel.text = GHelper.id2Str(240566);
            btName.text = GHelper.id2Str(240573);
			ConstDefinition constStarUp = (ConstDefinition)TableManager.GetInstance().GetDataByKey(typeof(ConstDefinition), 3022);
			GHelper.setSprite(icon, constStarUp.picName);
			break;
		case 1:
			goWindowName = "HeroListWindow";
			contentLabel.text = GHelper.id2Str(240567);
            btName.text = GHelper.id2Str(240574);
			ConstDefinition constEvoUp = (ConstDefinition)TableManager.GetInstance().GetDataByKey(typeof(ConstDefinition), 3022);
			GHelper.setSprite(icon, constEvoUp.picName);
			break;
		case 2:
			goWindowName = "UpGradeWindow";
			contentLabel.text = GHelper.id2Str(240568);
            btName.text = GHelper.id2Str(240575);
			ConstDefinition constTypeUp1 = (ConstDefinition)TableManager.GetInstance().GetDataByKey(typeof(ConstDefinition), 3016);
			GHelper.setSprite(icon, constTypeUp1.picName);
			break;
		case 3:
			goWindowName = "UpGradeWindow";
			contentLabel.text = GHelper.id2Str(240569);
            btName.text = GHelper.id2Str(240576);
			ConstDefinition constTypeUp2 = (ConstDefinition)TableManager.GetInstance().GetDataByKey(typeof(ConstDefinition), 3016);
			GHelper.setSprite(icon, constTypeUp2.picName);
			break;
		case 4:
			goWindowName = "UpGradeWindow";
			contentLabel.text = GHelper.id2Str(240570);
            btName.text = GHelper.id2Str(240577);
			ConstDefinition constTypeUp3 = (ConstDefinition)TableManager.GetInstance().GetDataByKey(typeof(ConstDefinition), 3016);
			GHelper.setSprite(icon, constTypeUp3.picName);
			break;
		case 5:
			goWindowName = "UpGradeWindow";
			contentLabel.text = GHelper.id2Str(240571);
            btName.text = GHelper.id2Str(240578);
			ConstDefinition constTypeUp4 = (ConstDefinition)TableManager.GetInstance().GetDataByKey(typeof(ConstDefinition), 3016);
			GHelper.setSprite(icon, constTypeUp4.picName);
			break;
		case 6:
			goWindowName = "ArtifactWindow";
			contentLabel.text = GHelper.id2Str(240572);
            btName.text = GHelper.id2Str(240579);
			ConstDefinition constArtifactUp = (ConstDefinition)TableManager.GetInstance().GetDataByKey(typeof(ConstDefinition), 3023);
			GHelper.setSprite(icon, constArtifactUp.picName);
			break;
		default:
			break;
		}
	}

	
	void OnItemClick(GameObject import)
	{
		switch(itemType)
		{
		case 0:
			// Sets a static filter on HeroListWindow before that window is shown.
			HeroListWindow.SetStarHeroFilter();
			break;
		case 1:
			HeroListWindow.SetEVOFilter();
			break;
		case 2:
			// Cases 2 to 5 clear the bag's EQUIPINFO value, name StatementWindow as
			// UpGradeWindow's parent and store a different string id under ACTIONTYPE_NAME.
			DataManager.BagInfo.RemoveValue<BagData.Item>("EQUIPINFO");
			UpGradeWindow.ParentWindowName = "StatementWindow";
			UIStat.GetInstance().SetValue("ACTIONTYPE_NAME", 240068);
			break;
		case 3:
			DataManager.BagInfo.RemoveValue<BagData.Item>("EQUIPINFO");
			UpGradeWindow.ParentWindowName = "StatementWindow";
			UIStat.GetInstance().SetValue("ACTIONTYPE_NAME", 240539);
			break;
		case 4:
			DataManager.BagInfo.RemoveValue<BagData.Item>("EQUIPINFO");
			UpGradeWindow.ParentWindowName = "StatementWindow";
			UIStat.GetInstance().SetValue("ACTIONTYPE_NAME", 120571);
			break;
		case 5:
			DataManager.BagInfo.RemoveValue<BagData.Item>("EQUIPINFO");
			UpGradeWindow.ParentWindowName = "StatementWindow";
			UIStat.GetInstance().SetValue("ACTIONTYPE_NAME", 240571);
			break;
		case 6:
			// Case 6 needs no preparation, so ArtifactWindow is reached only through the notice
			// below.
			break;
		}
		// Every case ends here, so the notice is queued before the exit starts.
		WindowActor.GetInstance().ForceClearRecentWindows();
		DataManager.Instance.notifyData.addNotify(NotifyData.NotifyType.ShowWindow, goWindowName);
		StatementWindow window = WindowManager.GetInstance().findWindow("StatementWindow") as StatementWindow;
		// The settlement window's onExitBattle performs the exit itself, once the notice above is
		// queued.
		window.onExitBattle(null);
	}
}
