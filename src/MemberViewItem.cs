/*
 * Shows one row in the member or applicant grid, holding either a GangMember or an applicant
 * MemberInfo. Each SetMember overload clears the other reference, so a row represents one kind at
 * a time. Its buttons act on memberId: accept and refuse are sent through the local player's
 * DealApplicant, and the handle button opens the context menu for member rows only.
 */
using UnityEngine;
using System;

using UModule.Net;

using com.elvitix.mo.message;

using ElviTix.Sociaty;

public class MemberViewItem : GridItem
{
    public UILabel nameLabel;
    public UILabel titleLabel;

	public UILabel levelLabel;
	public UILabel powerLabel;
	public UILabel contributionLabel;
	public UILabel onlineLabel;
	public UISprite beastSprite;
	public ButtonAgent agreeButton;
	public ButtonAgent refuseButton;
	public ButtonAgent handleButton;
	/// <summary>
	/// Player id used by the accept and refuse buttons; 0 while the row is empty.
	/// </summary>
	int memberId;
	ElviTix.Sociaty.GangMember gangMember;
	com.elvitix.mo.message.MemberInfo applicant;
	/// <summary>
	/// Buttons are optional; only the ones assigned get handlers.
	/// </summary>
	void Start()
	{
		if (this.agreeButton)
		{
			this.agreeButton.onClick = new UIEventListener.VoidDelegate(this.Agree_Click);
		}
		if (this.refuseButton)
		{
			this.refuseButton.onClick = new UIEventListener.VoidDelegate(this.Refuse_Click);
		}
		if (this.handleButton)
		{
			this.handleButton.onClick = new UIEventListener.VoidDelegate(this.Handle_Click);
		}
	}

	public void SetMember(ElviTix.Sociaty.GangMember member)
	{
		this.gangMember = member;
		if (member != null)
		{
			this.memberId = member.player_id;
			// Setting a member drops any applicant, so the later null checks see one kind only.
			this.applicant = null;
			if (this.nameLabel)
			{
				this.nameLabel.text = member.name;
			}
			if (this.titleLabel)
			{
				this.titleLabel.text = member.title_name;
			}
			if (this.levelLabel)
			{
				this.levelLabel.text = member.level.ToString();
			}
			if (this.contributionLabel)
			{
				this.contributionLabel.text = member.total_contribution.ToString();
			}
			if (this.powerLabel)
			{
				this.powerLabel.text = member.force.ToString();
			}
			if (this.onlineLabel)
			{
				// num is the value and num2 the unit code; both stay 0 for online members.
				int num = 0;
				int num2 = 0;
				if (!member.online)
				{
					JDateTime now = JDateTime.utcNow;
					// Offline minutes are scaled to the largest fitting unit, e.g. 3000 minutes:
					// below 43200 but at least 1440, so unit 2 and value 3000/1440 = 2.
					num = (int)(now.localDateTime - member.lastLogoutTime.localDateTime).TotalMinutes;
					if (num >= 43200)
					{
						num2 = 1;
						num /= 43200;
					}
					else if (num >= 1440)
					{
						num2 = 2;
						num /= 1440;
					}
					else if (num >= 60)
					{
						num2 = 3;
						num /= 60;
					}
					else
					{
						num2 = 4;
					}
				}
				string text = Strings.LookUpDictionary(240563, new string[0]);
				text = Strings.DefaultComplateStr(text, new object[]
				{
					"t_unit",
					num2,
					"value",
					num
				});
				this.onlineLabel.text = text;
			}
			if (this.handleButton)
			{
				// A player cannot open the action menu on their own row.
				this.handleButton.BtnInteractive = !member.is_mine;
			}
			if (this.beastSprite)
			{
				if (ElviTix.Sociaty.SociatyManager.Instance.myGang != null)
				{
					SociatyMachineBeast beast = ElviTix.Sociaty.SociatyManager.Instance.myGang.machinebeast;
					if (beast != null)
					{
						// Shows the sprite only when the member's id is in the beast's reward
						// record. The early return skips the hide below, and with no gang the
						// sprite is left untouched.
						this.beastSprite.gameObject.SetActive(beast.mRewardRecord.Contains(member.player_id));
						return;
					}
					this.beastSprite.gameObject.SetActive(false);
				}
			}
		}
		else if (this.applicant == null)
		{
			// A null member resets the row only when no applicant is shown, so clearing one kind
			// does not wipe the other.
			this.memberId = 0;
			if (this.handleButton)
			{
				this.handleButton.BtnInteractive = false;
			}
		}
	}

	public void SetMember(MemberInfo info)
	{
		this.applicant = info;
		if (info != null)
		{
			this.memberId = info.Pid;
			this.gangMember = null;
			if (this.nameLabel)
			{
				this.nameLabel.text = info.Name;
			}
			if (this.titleLabel)
			{
				this.titleLabel.text = ElviTix.Sociaty.SociatyManager.NameOfTitle((GangTitle)info.Title);
			}
			if (this.levelLabel)
			{
				this.levelLabel.text = info.Lv.ToString();
			}
			if (this.powerLabel)
			{
				this.powerLabel.text = info.Force.ToString();
			}
			if (this.contributionLabel)
			{
				// Applicants have no contribution, so the label is fixed at "0".
				this.contributionLabel.text = "0";
			}
			if (this.onlineLabel)
			{
				// One of two strings is chosen by whether a nonzero last logout time is present.
				this.onlineLabel.text = (((info.HasLastLogoutTime && info.LastLogoutTime != 0L) ? Strings.LookUpDictionary(240672, new string[0]) : Strings.LookUpDictionary(240673, new string[0])));
			}
		}
		else if (this.gangMember == null)
		{
			this.memberId = 0;
		}
	}

	/// <summary>
	/// Re-checks accept_member before accepting, since the row can stay visible after rights
	/// change.
	/// </summary>
	void Agree_Click(UnityEngine.GameObject go)
	{
		if (!ElviTix.Sociaty.SociatyManager.Instance.myself.HasPermission(GangCMDID.accept_member))
		{
			MsgCenter.ShowMessageIgnoreSame(183, new string[0]);
			return;
		}
		ElviTix.Sociaty.SociatyManager.Instance.myself.DealApplicant(this.memberId, true);
	}
	void Refuse_Click(UnityEngine.GameObject go)
	{
		if (!ElviTix.Sociaty.SociatyManager.Instance.myself.HasPermission(GangCMDID.accept_member))
		{
			MsgCenter.ShowMessageIgnoreSame(183, new string[0]);
			return;
		}
		ElviTix.Sociaty.SociatyManager.Instance.myself.DealApplicant(this.memberId, false);
	}
	void Handle_Click(UnityEngine.GameObject go)
	{
		// Applicant rows have no gangMember, so the menu opens only for members.
		if (this.handleButton.m_ContextMenu && this.gangMember != null)
		{
			this.handleButton.m_ContextMenu.OpenWith(this.handleButton, this.gangMember);
		}
	}
}
