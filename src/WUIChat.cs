/*
 * Rebuilds a chat list from ChatData's messages for one channel and contact. switchChat clears the
 * old items and resets mH, the running total of item heights. addMessage then places each new item
 * directly below the previous one.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Chat list: one LogMessageItem a message of the shown channel, oldest at the top.
/// </summary>
public class WUIChat : MonoBehaviour
{
	public Object messageItemPrefab;
	float mH;

	public void switchChat(ChatData.ChatType _type, int _contacterId)
	{
		GHelper.destroyChilds(transform);
		mH = 0;
		List<ChatData.Message> _messages = DataManager.Instance.chatData.getMessages(_type, _contacterId);
		for (int _i = 0; _i < _messages.Count; _i++)
			addMessage(_messages[_i]);
	}

	public void addMessage(ChatData.Message _msg)
	{
		if (_msg == null)
			return;
		GameObject _item = Instantiate(messageItemPrefab) as GameObject;
		_item.transform.parent = transform;
		_item.transform.localScale = Vector3.one;
		// Example: items of height 40 and 60 sit at y 0, -40, then -100.
		_item.transform.localPosition = new Vector3(0, -mH, 0);
		_item.SetActive(true);
		MessageItem _script = _item.GetComponent<MessageItem>();
		_script.data = _msg;
		mH += _script.height;
	}
}
