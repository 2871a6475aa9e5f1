/*
 * Fills one reward slot. Init looks up the item row by id, sets the icon and a frame sprite chosen
 * by the item's quality, then stores id and count. SetState shows the mask and records the state.
 */
using UnityEngine;
using ElviTix;
using ElviTix.TableUtility;

public class ActivityDCReward : MonoBehaviour {

	[SerializeField]
	UISprite icon;
	[SerializeField]
	UISprite boxSpr;
	[SerializeField]
	UISprite boxMask;

	int m_id;
	int m_num;
	bool _isShow;

	public int id{
		get{ return m_id;}
	}
	public int num{
		get{ return m_num;}
	}
	public bool _IsShow{
		get{ return _isShow;}
	}
	/// <summary>
	/// item, count and isRecieved return the same values as id, num and _IsShow.
	/// </summary>
	public int item{ get{ return m_id;} }
	public int count{ get{ return m_num;} }
	public bool isRecieved{ get{ return _isShow;} }

	public void Init(int id, int num = 0)
	{
		ItemBase itemBase = TableManager.GetInstance ().GetData<ItemBase> (id);
		string strBox = Formatter.ReflectLevelBoxSpr (itemBase.quality, false);

		GHelper.setSprite (icon, itemBase.spr);
		GHelper.setSprite (boxSpr, strBox);

		m_id = id;
		m_num = num;
	}

	public void SetState(bool _isShow){
		boxMask.gameObject.SetActive (_isShow);
		this._isShow = _isShow;
	}
}
