/*
 * Grid row for one gang member in a coop box list. InitInfo stores the member and the box and
 * fills only the labels that are assigned. The online flag is declared to the UI parameter pool
 * before the last-login text is built, so the dictionary template can read it. MemberOnlineStatus
 * later refreshes just the online part, and Select toggles the highlight sprite.
 */
using UnityEngine;
using ElviTix.Sociaty;

public class CoopBoxGridItem : GridItem {
	private GangMember member ;
	private CoopBoxData.CoopBox coopBox;

	public UILabel nameText ;
	public UILabel onlineText ;
	public UILabel helpText ;
	public UISprite sprite ;
	public UISprite bg ;
	public UISprite Left;

	public GangMember mGangMember { get { return memberInfo; } }

	public GangMember memberInfo
	{
		get {return member;}
	}

	public void InitInfo(GangMember me, CoopBoxData.CoopBox boxData) {
		member = me;
		coopBox = boxData;
		if (onlineText) {
			if (me.isOnline) {
				UIParamsPool.Pool.Declare ("online", 1);
			} else {
				UIParamsPool.Pool.Declare ("online", 0);
			}
			onlineText.text = member.lastLogin + Strings.DefaultComplateStr (Strings.LookUpDictionary (240338));
		}
		if ((bool)helpText) {
			// Three outcomes: invited and has helped, invited but has not helped yet, or not
			// invited.
			if (DataManager.Instance.raid.CoopBoxInvitesContains (coopBox, memberInfo.roleId)) {
				if (IsHelp (coopBox, memberInfo.roleId)) {
					helpText.text = MainToolkit.LookUpDictionary (139520);
				} else {
					helpText.text = MainToolkit.LookUpDictionary (139521);
				}
			} else {
				helpText.text = MainToolkit.LookUpDictionary (139522); 
			}
		}
		if ((bool)nameText) {
			nameText.text = member.memberName;
		}
	}

	public void Select(bool sel, bool isHot = false) {
		if (sel) {
			if (isHot) {
				GHelper.setSprite (bg, "Tab_Dis");
			}
			sprite.gameObject.SetActive (true);
		} else {
			sprite.gameObject.SetActive (false);
		}
	}

	public void MemberOnlineStatus(GangMember member) {
		// Unlike InitInfo, this does not check onlineText, so the label must be assigned.
		this.member = member;
		if (this.member.isOnline) {
			UIParamsPool.Pool.Declare ("online", 1);
		} else {
			UIParamsPool.Pool.Declare ("online", 0);
		}
		onlineText.text = member.lastLogin + Strings.DefaultComplateStr (Strings.LookUpDictionary (240338));
	}

	/// <summary>
	/// Returns true when any helper entry matches roleId with a help count above zero; an empty
	/// helpers list gives false. The loop keeps scanning after a match, so duplicate entries change
	/// nothing.
	/// </summary>
	public bool IsHelp (CoopBoxData.CoopBox boxData, int roleId) {
		bool helpFlag = false;
		if (boxData.helpers.Count > 0) {
			for (int i = 0; i < boxData.helpers.Count; i++) {
				if (boxData.helpers [i].uId == roleId && boxData.helpers [i].helpNum > 0) {
					helpFlag = true;
				}

			}
		}

		return helpFlag;
	}
}
