/*
 * Grid row showing one kill record; SetInfo keeps the record in data and fills the name and level
 * labels.
 */
using UnityEngine;
using com.game.data;
using com.game.Public.Message;
using com.game.manager;
using ElviTix.Common;
using Module.Log;


public class UsKillInfoItem : GridItem{
	public UILabel labelName;
	public UILabel labelLv;
		
	
	public com.elvitix.mo.message.killInfo data;
	public void SetInfo(com.elvitix.mo.message.killInfo inData)
	{
		data = inData;
		labelName.text = data.name;
		labelLv.text = inData.lv.ToString();
	}	
}
