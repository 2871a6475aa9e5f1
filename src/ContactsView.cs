/*
 * Shows contacters in three grids (friends, blacklist, strangers) inside one table and keeps those
 * rows in step with ChatData. Start fills the grids once from ChatData.contacters; ChatWindow then
 * calls addContact and delContact as contacters appear, change or go away. Any grid reposition
 * triggers a table reposition so the sections stack, and the bar buttons fold the blacklist and
 * stranger grids.
 */
using UnityEngine;
using System.Collections;
using GCTData;

public class ContactsView : MonoBehaviour
{
	public GameObject friendItemPrefab;
	public GameObject systemItemPrefab;
	public ButtonAgent blackBar;
	public ButtonAgent strangerBar;
	public UITable mainTable;
	public UIGrid friendGrid;
	public UIGrid blackGrid;
	public UIGrid strangerGrid;

	private void Start()
	{
		blackBar.onClick = onBarClick;
		strangerBar.onClick = onBarClick;
		UIEventListener.Get(systemItemPrefab).onClick = onSystemClick;
		// Each grid reposition chains into a table reposition through onGridReposition.
		friendGrid.onReposition = onGridReposition;
		blackGrid.onReposition = onGridReposition;
		strangerGrid.onReposition = onGridReposition;

		ChatData _chatData = DataManager.Instance.chatData;
		IDictionaryEnumerator _enumerator = _chatData.contacters.GetEnumerator();
		while (_enumerator.MoveNext())
		{
			// Flags are checked in the order friend, black, stranger; a contacter with none of
			// them gets no row.
			ChatData.Contacter _contacter = _enumerator.Value as ChatData.Contacter;
			if (_contacter.isFriend)
			{
				addContactUI(_contacter, friendGrid.transform);
			}
			else if (_contacter.isBlack)
			{
				addContactUI(_contacter, blackGrid.transform);
			}
			else if (_contacter.isStranger)
			{
				addContactUI(_contacter, strangerGrid.transform);
			}
		}
		// Repositioned once after all rows exist, not per row.
		friendGrid.repositionNow = true;
		blackGrid.repositionNow = true;
		strangerGrid.repositionNow = true;
	}

	private void onGridReposition()
	{
		mainTable.repositionNow = true;
	}

	private void addContactUI(ChatData.Contacter _p, Transform _parent)
	{
		// Each row is a copy of friendItemPrefab, bound to its contacter before it is activated.
		GameObject _obj = GameObject.Instantiate(friendItemPrefab) as GameObject;
		_obj.name = "0";
		_obj.transform.parent = _parent;
		_obj.transform.localPosition = Vector3.zero;
		_obj.transform.localScale = Vector3.one;
		FriendItem _item = _obj.GetComponent<FriendItem>();
		_item.Contacter = _p;
		_obj.SetActive(true);
	}

	public void addContact(ChatData.Contacter _data)
	{
		// Stays null when no flag matches; such a contacter gets no row.
		Transform _parent = null;

		if (_data.isFriend)
		{
			_parent = friendGrid.transform;
		}
		else if (_data.isBlack)
		{
			_parent = blackGrid.transform;
		}
		else if (_data.isStranger)
		{
			_parent = strangerGrid.transform;
		}

		// A contacter whose flags have all cleared loses any existing row.
		if (_parent == null)
		{
			delContact(_data);
			return;
		}

		// Inactive rows are included, so rows in a folded grid are still found; a known contacter
		// is moved to the right grid instead of duplicated, and both grids are repositioned.
		FriendItem[] _items = mainTable.GetComponentsInChildren<FriendItem>(true);
		for (int _i = 0; _i < _items.Length; _i++)
		{
			if (_items[_i].Contacter.id == _data.id) // 如果已经存在，切换到对应的_parent下面
			{
				FriendItem _item = _items[_i];
				if (_item.transform.parent != _parent)
				{
					Transform _tempParent = _item.transform.parent;
					_item.transform.parent = _parent;
					_tempParent.GetComponent<UIGrid>().repositionNow = true;
					_parent.GetComponent<UIGrid>().repositionNow = true;
				}
				return;
			}
		}

		addContactUI(_data, _parent);
		_parent.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Removes the first row with the same id and repositions its grid; nothing happens if no row
	/// matches.
	/// </summary>
	public void delContact(ChatData.Contacter _data)
	{
		FriendItem[] _items = mainTable.GetComponentsInChildren<FriendItem>(true);
		for (int _i = 0; _i < _items.Length; _i++)
		{
			if (_items[_i].Contacter.id == _data.id)
			{
				Transform _parent = _items[_i].transform.parent;
				GameObject.Destroy(_items[_i].gameObject);
				_parent.GetComponent<UIGrid>().repositionNow = true;
				return;
			}
		}
	}

	private void onSystemClick(GameObject _obj)
	{
		// Expects an open ChatWindow and switches it to its mail tab.
		ChatWindow chatWin = WindowManager.Instance.findWindow(ChatWindow.NAME) as ChatWindow;
		chatWin.switchChat(ChatData.ChatType.Mail, null);
	}

	private void onBarClick(GameObject _obj)
	{
		if (_obj == blackBar.gameObject)
		{
			blackGrid.gameObject.SetActive(!blackGrid.gameObject.activeSelf);
		}
		else if (_obj == strangerBar.gameObject)
		{
			strangerGrid.gameObject.SetActive(!strangerGrid.gameObject.activeSelf);
		}
		// Folding a grid changes the table's height, so the table is repositioned.
		mainTable.repositionNow = true;
	}
}
