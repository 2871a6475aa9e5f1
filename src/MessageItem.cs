using UnityEngine;
using com.elvitix.mo.message;
using UModule.Net;

/// <summary>
/// One chat or mail entry: init lays out the "§" elements of its message (text, equipment,
/// expressions, links) left to right under mount, starting a new line past gxq.
/// </summary>
public class MessageItem : MonoBehaviour
{
	public Transform mount;
	public int fontSize = 22;
	/// <summary>Width of a line of elements.</summary>
	public float gxq = 400;
	protected ChatData.Message mMessage;
	protected ChatData.Mail mMail;
	/// <summary>Height of the whole entry.</summary>
	protected int mHeight;
	/// <summary>y where the elements start.</summary>
	protected float mStartY;
	/// <summary>How far down the elements reach, counted from 0 downwards.</summary>
	protected float mElementMaxHeight;
	float mX;
	float mLineTop;

	public ChatData.Message data
	{
		get { return mMessage; }
		set { mMessage = value; init(); }
	}

	public ChatData.Mail mail
	{
		get { return mMail; }
		set { mMail = value; init(); }
	}

	public int height
	{
		get { return mHeight; }
	}

	public virtual void init()
	{
	}

	/// <summary>
	/// A click on a link element: a piece of equipment is asked of the server (its answer opens it
	/// in ItemInfoWindow); the entry kinds that have other links handle them.
	/// </summary>
	protected virtual void onUserHyperLinkClick(int type, string arg)
	{
		if (type != (int)ChatData.ElementType.Equip)
			return;
		CSGetEquipInfo _ask = PacketDistributed.CreatePacket(MessageID.CSGetEquipInfo) as CSGetEquipInfo;
		_ask.Id = arg;
		NetworkManager.Instance.SendSocketMessage((int)NetworkManager.ServerType.Chat, (int)MessageID.CSGetEquipInfo, _ask);
	}

	protected void addItem(ChatData.ElementType _type, string _content)
	{
		if (mount == null)
			mount = transform;
		// a link is "KIND:TEXT": its click hands on KIND, which the entry's handler switches on; a
		// piece of equipment is "UID:TEXT": its click hands on its uid
		int _kind = (int)_type;
		string _arg = null;
		if (_type == ChatData.ElementType.Link || _type == ChatData.ElementType.Equip)
		{
			_arg = _content.Substring(0, _content.IndexOf(':'));
			_content = _content.Substring(_content.IndexOf(':') + 1);
			if (_type == ChatData.ElementType.Link)
				_kind = int.Parse(_arg);
		}
		GameObject _go = new GameObject(_type.ToString());
		_go.transform.parent = mount;
		_go.transform.localScale = Vector3.one;
		UIWidget _widget;
		if (_type == ChatData.ElementType.Expression)
		{
			UISprite _sprite = _go.AddComponent<UISprite>();
			_sprite.spriteName = _content;
			_sprite.width = fontSize;
			_widget = _sprite;
		}
		else
		{
			UILabel _label = _go.AddComponent<UILabel>();
			_label.fontSize = fontSize;
			_label.text = _content;
			_label.width = _content.Length * fontSize;
			_widget = _label;
			if (_type != ChatData.ElementType.Text)
				UIEventListener.Get(_go).onClick = delegate(GameObject _obj) { onUserHyperLinkClick(_kind, _type == ChatData.ElementType.Equip ? _arg : _content); };
		}
		_widget.height = fontSize;
		if (mX > 0 && mX + _widget.width > gxq)
		{
			mX = 0;
			mLineTop = mElementMaxHeight;
		}
		_go.transform.localPosition = new Vector3(mX, mStartY - mLineTop, 0);
		mX += _widget.width;
		mElementMaxHeight = Mathf.Max(mElementMaxHeight, mLineTop + _widget.height);
		mHeight = (int)(mElementMaxHeight - mStartY);
	}
}
