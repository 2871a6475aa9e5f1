using System;
using System.Collections.Generic;
using UnityEngine;
using com.elvitix.mo.message;

/// <summary>
/// 聊天数据: the messages of each channel, the contacters (friends, blacklist, strangers), the mail
/// and the world-chat energy. Listeners of onChange get a ChatData.Message.Msg id and its data.
/// </summary>
public class ChatData
{
	public enum ChatType
	{
		World,
		Socity,
		Private,
		Mail,
		System,
		Arena,
		Max,
	}

	/// <summary>
	/// Kind of one "§"-separated element of a message; the element's first character is its number.
	/// </summary>
	public enum ElementType
	{
		Text,
		Equip,
		Expression,
		Link,
	}

	public delegate void DataChange(int _msgId, object _data = null);

	/// <summary>
	/// 一条聊天信息. personId is the other party: the sender of a received message, the receiver of
	/// a private one sent by the player.
	/// </summary>
	public class Message
	{
		public enum Msg
		{
			eMsgNewContent,
			eMsgNewContacter,
			eMsgDelContacter,
			eMsgMail,
			eMsgRemoveMail,
			eMsgMyCD,
		}

		public ChatType chatType;
		public string content;
		public string name;
		public int roleId;
		public int vipLevel;
		public int level;
		public int camp;
		public int pictureIndex;
		public int pictureFrame;
		public bool isMe;
		public long time = DateTime.Now.Ticks;
		// An arena notice's vip text and the object it names.
		public string vipId;
		public int objId;

		public ChatType type { get { return chatType; } set { chatType = value; } }
		public string text { get { return content; } set { content = value; } }
		public string theBody { get { return content; } set { content = value; } }
		public string senderName { get { return name; } set { name = value; } }
		public int personId { get { return roleId; } set { roleId = value; } }
	}

	/// <summary>
	/// 联系人: a friend, a blocked player or a stranger met in chat, with the private messages
	/// exchanged and the count of unread ones.
	/// </summary>
	public class Contacter
	{
		public int id;
		public string name;
		public int picture;
		public int level;
		public int fightValue;
		public int state;
		public bool isFriend;
		public bool isBlack;
		public bool isStranger;
		public int unread;
		/// <summary>
		/// Nonzero for a contact invited to watch the player's battle; 2 once the invite is sent.
		/// </summary>
		public int IsLookOnSelf;
		public List<Message> messages = new List<Message>();
		/// <summary>Gets 0 when state or unread change, 1 when the picture changes.</summary>
		public event DataChange onChange;

		public string nickName { get { return name; } }
		public string iconName { get { return picture.ToString(); } }

		public void set(FriendInfo _info)
		{
			int _picture = picture;
			id = _info.PlayerId;
			name = _info.Name;
			picture = _info.Avatar;
			level = _info.Level;
			fightValue = _info.FightValue;
			state = _info.PlayerState;
			notify(0);
			if (_picture != picture)
				notify(1);
		}

		public void notify(int _type)
		{
			if (onChange != null)
				onChange(_type);
		}
	}

	/// <summary>
	/// 一封邮件. mType 1 is a system mail, 2 a battle report, 3 a mail from the back office.
	/// </summary>
	public class Mail
	{
		public long mailId;
		public int mType;
		public long createTime;
		public int receiver;
		public string msg;
		public string reward;
		public int state;

		public int title { get { return mType; } set { mType = value; } }
		public long sendTime { get { return createTime; } set { createTime = value; } }
		public string body { get { return msg; } set { msg = value; } }
	}

	const float MaxEnergy = 100;
	const int MaxMessages = 50;

	Dictionary<int, Contacter> mContacters = new Dictionary<int, Contacter>();
	Dictionary<ChatType, List<Message>> mMessages = new Dictionary<ChatType, List<Message>>();
	List<Mail> mMails = new List<Mail>();
	float mEnergy = MaxEnergy;
	/// <summary>创建时间 of the mail shown last.</summary>
	public long lastMailTime;
	/// <summary>Where the mail list's first page pages back from: the newest mail on.</summary>
	public long curBoxType = long.MaxValue;
	public event DataChange onChange;

	/// <summary>
	/// World-chat energy, 0 to 100; every change tells the listeners with eMsgMyCD.
	/// </summary>
	public float energy
	{
		get { return mEnergy; }
		set
		{
			mEnergy = Mathf.Clamp(value, 0, MaxEnergy);
			notify(Message.Msg.eMsgMyCD);
		}
	}

	public Dictionary<int, Contacter> contacters { get { return mContacters; } }

	/// <summary>
	/// Wraps plain text as one text element.
	/// </summary>
	public static string makeSimpleMessage(string _text)
	{
		return "§" + (int)ElementType.Text + _text;
	}

	public void init()
	{
		clear();
	}

	public void onLogin()
	{
		clear();
	}

	public void onLogout()
	{
		clear();
	}

	void clear()
	{
		mContacters.Clear();
		mMessages.Clear();
		mMails.Clear();
		mEnergy = MaxEnergy;
		lastMailTime = long.MaxValue;
	}

	/// <summary>
	/// Energy comes back at one point a second.
	/// </summary>
	public void update()
	{
		if (mEnergy < MaxEnergy)
			energy = mEnergy + Time.deltaTime;
	}

	void notify(Message.Msg _msg, object _data = null)
	{
		if (onChange != null)
			onChange((int)_msg, _data);
	}

	public void addMessage(Message _msg, bool _isMe = false)
	{
		if (_isMe)
			_msg.isMe = true;
		List<Message> _list;
		if (_msg.chatType == ChatType.Private)
		{
			Contacter _contacter = getContacter(_msg.roleId, true);
			if (_contacter.isBlack)
				return;
			_list = _contacter.messages;
			if (!_msg.isMe)
			{
				// A stranger is known by the sender's name and level of what they write.
				_contacter.name = _msg.name;
				_contacter.level = _msg.level;
				_contacter.unread++;
				_contacter.notify(0);
			}
		}
		else if (!mMessages.TryGetValue(_msg.chatType, out _list))
		{
			_list = new List<Message>();
			mMessages[_msg.chatType] = _list;
		}
		_list.Add(_msg);
		if (_list.Count > MaxMessages)
			_list.RemoveAt(0);
		notify(Message.Msg.eMsgNewContent, _msg);
	}

	/// <summary>
	/// The messages of a channel (of one contacter for Private), oldest first.
	/// </summary>
	public List<Message> getMessages(ChatType _type, int _contacterId)
	{
		if (_type == ChatType.Private)
		{
			Contacter _contacter = getContacter(_contacterId, false);
			if (_contacter == null)
				return new List<Message>();
			_contacter.unread = 0;
			_contacter.notify(0);
			return _contacter.messages;
		}
		List<Message> _list;
		return mMessages.TryGetValue(_type, out _list) ? _list : new List<Message>();
	}

	/// <summary>
	/// The _index-th newest message of a channel, or null.
	/// </summary>
	public Message getMessage(ChatType _type, int _contacterId, int _index)
	{
		List<Message> _list = getMessages(_type, _contacterId);
		int _i = _list.Count - 1 - _index;
		return (_i >= 0 && _i < _list.Count) ? _list[_i] : null;
	}

	public Contacter getContacter(int _id, bool _create = false)
	{
		Contacter _contacter;
		if (!mContacters.TryGetValue(_id, out _contacter) && _create && _id != 0)
		{
			_contacter = new Contacter();
			_contacter.id = _id;
			_contacter.isStranger = true;
			mContacters[_id] = _contacter;
			notify(Message.Msg.eMsgNewContacter, _contacter);
		}
		return _contacter;
	}

	/// <summary>
	/// Adds (or updates) a contacter from the player's info, as a stranger unless it is one already.
	/// </summary>
	public Contacter addContacter(FriendInfo _info)
	{
		Contacter _contacter = getContacter(_info.PlayerId, false);
		if (_contacter == null)
		{
			_contacter = new Contacter();
			_contacter.isStranger = true;
			_contacter.set(_info);
			mContacters[_contacter.id] = _contacter;
			notify(Message.Msg.eMsgNewContacter, _contacter);
		}
		else
			_contacter.set(_info);
		return _contacter;
	}

	public Contacter addStanger(FriendInfo _info)
	{
		return addContacter(_info);
	}

	public void setContacter(FriendInfo _info)
	{
		Contacter _contacter = getContacter(_info.PlayerId, false);
		if (_contacter != null)
			_contacter.set(_info);
	}

	public void addFriend(FriendInfo _info)
	{
		addListed(_info, true);
	}

	public void addBlack(FriendInfo _info)
	{
		addListed(_info, false);
	}

	/// <summary>
	/// Puts a player on the friend list or the blacklist; listeners see it as a new contacter.
	/// </summary>
	void addListed(FriendInfo _info, bool _friend)
	{
		Contacter _contacter = addContacter(_info);
		_contacter.isFriend = _friend;
		_contacter.isBlack = !_friend;
		_contacter.isStranger = false;
		notify(Message.Msg.eMsgNewContacter, _contacter);
	}

	public void delFriend(FriendInfo _info)
	{
		delContacter(_info.PlayerId);
	}

	public void delBlack(FriendInfo _info)
	{
		delContacter(_info.PlayerId);
	}

	void delContacter(int _id)
	{
		Contacter _contacter;
		if (mContacters.TryGetValue(_id, out _contacter))
		{
			mContacters.Remove(_id);
			notify(Message.Msg.eMsgDelContacter, _contacter);
		}
	}

	/// <summary>
	/// Keeps the mail sorted newest first; a mail already held is replaced.
	/// </summary>
	public void addMail(Mail _mail)
	{
		mMails.RemoveAll(m => m.mailId == _mail.mailId);
		int _i = 0;
		while (_i < mMails.Count && mMails[_i].createTime > _mail.createTime)
			_i++;
		mMails.Insert(_i, _mail);
		notify(Message.Msg.eMsgMail, _mail);
	}

	/// <summary>
	/// Removes all mail; listeners get eMsgRemoveMail with no mail.
	/// </summary>
	public void clearMail()
	{
		mMails.Clear();
		notify(Message.Msg.eMsgRemoveMail);
	}

	public void delMail(long _mailId)
	{
		Mail _mail = mMails.Find(m => m.mailId == _mailId);
		if (_mail != null)
		{
			mMails.Remove(_mail);
			notify(Message.Msg.eMsgRemoveMail, _mail);
		}
	}

	public int getMailCount()
	{
		return mMails.Count;
	}

	/// <summary>
	/// The _index-th newest mail, or null.
	/// </summary>
	public Mail getMail(int _index)
	{
		return (_index >= 0 && _index < mMails.Count) ? mMails[_index] : null;
	}

	/// <summary>
	/// A page of mail from _startTime: a negative _count takes that many older ones (from the newest
	/// when _startTime is 0), a positive one that many newer ones.
	/// </summary>
	public List<Mail> getMails(long _startTime, int _count)
	{
		List<Mail> _page = new List<Mail>();
		if (_count < 0)
		{
			for (int _i = 0; _i < mMails.Count && _page.Count < -_count; _i++)
			{
				if (_startTime <= 0 || mMails[_i].createTime < _startTime)
					_page.Add(mMails[_i]);
			}
		}
		else
		{
			for (int _i = mMails.Count - 1; _i >= 0 && _page.Count < _count; _i--)
			{
				if (mMails[_i].createTime > _startTime)
					_page.Add(mMails[_i]);
			}
		}
		return _page;
	}
}
