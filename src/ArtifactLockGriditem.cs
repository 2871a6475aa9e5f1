/*
 * Fills a placeholder grid cell from a "stringId|spriteName" string. A first part that is not an
 * int is logged and rethrown, and a second part must be present.
 */
using UnityEngine;
using System;


public class ArtifactLockGriditem : GridItem
{

	// Use this for initialization
	void Start ()
	{
	
	}

	public void Init(string str)
	{
		string[] arr = str.Split ('|');
		int stringId = 0;
		try {
			stringId = Int32.Parse(arr[0]);
		} catch (Exception) {
			LogManager.GetInstance().LogError("错误: 字符串不是有效int");
			throw;
		}
		name.text = Strings.LookUpDictionary(stringId);
		GHelper.setSprite(lockPic, arr[1]);
	}

	public UILabel name;
	public UISprite lockPic;
}
