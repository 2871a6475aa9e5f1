/*
 * Shows an arena PVP invite between the player and the friend in friendInfo. isInviter decides the
 * buttons: the inviter sees only cancel, while the invitee sees accept and decline, with the
 * friend's name in the tip. Each button sends one CSArenaPVP packet to the chat server, addressed
 * to friendInfo.PlayerId on the FRIEND channel, and the three differ only in their reply code.
 */
using UnityEngine;
using com.elvitix.mo.message;
using UModule;
using UModule.Net;

public class InviteBattleWindow : WindowActor {

    public const string WindowName = "InviteBattleWindow";
    public override string qmi
    {
        get { return WindowName; }
    }

	public UILabel tipLb;

	public ButtonAgent acceptBt;

	public ButtonAgent declineBt;

	public ButtonAgent cancelBt;

	public static string FriendNameKey = "ArenaPKFriendName";
	/// <summary>
	/// CallKey and the info and IsSrcClient properties below only expose the fields next to them.
	/// </summary>
	public static string CallKey { get { return FriendNameKey; } }

	public FriendInfo friendInfo;
	public FriendInfo info { get { return friendInfo; } set { friendInfo = value; } }

	public bool isInviter;
	public bool IsSrcClient { get { return isInviter; } set { isInviter = value; } }

	// Use this for initialization
	protected override void Start () {
		acceptBt.onClick = onAccept;
		declineBt.onClick = onDecline;
		cancelBt.onClick = onCancel;
		// friendInfo must be set before any button is clicked, and before Start on the invitee
		// side, whose tip is formatted with the friend's name.
		if (isInviter) {
			acceptBt.gameObject.SetActive( false );
			declineBt.gameObject.SetActive( false );
			tipLb.text = GHelper.id2Str(240087);
		} else {
			cancelBt.gameObject.SetActive( false );
			tipLb.text = string.Format (GHelper.id2Str(240088), friendInfo.Name);
		}
	}

	void onDecline(GameObject go){
		// The SCArenaPVP entry in specialRequests is set to true before every send, the same way in all three
		// handlers.
		NetworkManager.specialRequests[(int)MessageID.SCArenaPVP] = true;
		var net = PacketDistributed.CreatePacket(MessageID.CSArenaPVP) as CSArenaPVP;
		net.Receiver = friendInfo.PlayerId;
		// REJECT answers an invite; onAccept sends ACCEPT, and onCancel, reachable only by the
		// inviter, sends BACKOUT.
		net.PvpCode = (int)ArenaPkReply.REJECT;
		net.Channel = (int)ArenaPkSource.FRIEND;
		NetworkManager.Instance.SendSocketMessage((int)NetworkManager.ServerType.Chat, (int)MessageID.CSArenaPVP, net);
	}

	void onAccept(GameObject go)
	{
		NetworkManager.specialRequests[(int)MessageID.SCArenaPVP] = true;
		var net = PacketDistributed.CreatePacket (MessageID.CSArenaPVP) as CSArenaPVP;
		net.Receiver = friendInfo.PlayerId;
		net.PvpCode = (int)ArenaPkReply.ACCEPT;
		net.Channel = (int)ArenaPkSource.FRIEND;
		NetworkManager.Instance.SendSocketMessage ((int)NetworkManager.ServerType.Chat, (int)MessageID.CSArenaPVP, net);
	}

	void onCancel(GameObject go)
	{
		NetworkManager.specialRequests[(int)MessageID.SCArenaPVP] = true;
		var net = PacketDistributed.CreatePacket(MessageID.CSArenaPVP) as CSArenaPVP;
		net.Receiver = friendInfo.PlayerId;
		net.PvpCode = (int)ArenaPkReply.BACKOUT;
		net.Channel = (int)ArenaPkSource.FRIEND;
		NetworkManager.Instance.SendSocketMessage((int)NetworkManager.ServerType.Chat, (int)MessageID.CSArenaPVP, net);
	}
}
