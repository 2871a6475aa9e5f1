/// <summary>
/// Biography skill tree.
/// </summary>
using System;
using System.Collections.Generic;
using UnityEngine;
using ElviTix.TableUtility;
using com.elvitix.mo.message;

/// <summary>
/// Drives the skill tree panel for the current biography. LoadHeroSkill stores a list of item ids,
/// one per slot, refreshes each filled slot through UpdateSkillStatus, and highlights the column
/// that matches CurData.btColumn. A column-use click changes btColumn only when that column has an
/// unlocked skill, then reloads the panel. A skill click opens a description dialog built from the
/// skill's SkillBase row. On disable, a btColumn that differs from the column recorded at unlock
/// time is sent in an operate request, and the new-skill marker is cleared.
/// </summary>
public class BiographySkillTree : AutoBindMono {

	public ButtonAgent[] skillBtns;
	public ButtonAgent[] skillUseBtns;
	public Transform[] onSelColumns;
	public Transform[] offSelColumns;
	public Transform[] mColumn;
	public Transform skillDesDialog;
	public UILabel skillNameLbl;
	public UILabel skillDesLbl;
	public UISprite skillIconSpr;
	public UISprite skillLvSpr;
	public UILabel skillExpendLbl;
	public UILabel usedCountLbl;

	/// <summary>
	/// mNewUnlockSkillId marks the slot whose lock tween plays on the next refresh. mSelColumn
	/// keeps the slotId from the latest unlock, and OnDisable compares it with btColumn.
	/// </summary>
	private int mNewUnlockSkillId = 0,mSelColumn = 0;
	/// <summary>
	/// Item ids per slot, where 0 means an empty slot. LoadHeroSkill assigns the caller's list
	/// reference here.
	/// </summary>
	private List<int> mGUIDSkilId = new List<int>();

    #region configs

	private BiographyData.Biography CurData {
		get {
			return BiographyManager.GetInstance().CurBiograhy;
		}
	}
	#endregion

	void Start()
	{
		// With no current biography the column-use buttons get no click handler.
		if(CurData == null)
		{
			return;
		}
		for (int i = 0; i < skillUseBtns.Length; i++)
		{
			skillUseBtns[i].OnClickHandler = onSkillUse_Click;
		}
	}

	public void UpdateSkillStatus (int index)
	{
		// mGUIDSkilId[index] is read before the unLockList bound is tested, so index must already
		// be inside mGUIDSkilId. LoadHeroSkill's loop ensures this.
		if (mGUIDSkilId[index] == 0 || index >= CurData.unLockList.Count)
						return;

		skillBtns[index].gameObject.SetActive (mGUIDSkilId[index] > 0);
        SkillBase curSkillBase = CurSkillBase(mGUIDSkilId[index]);
        if (curSkillBase == null)
        {
            return;
        }

        skillBtns[index].Content=string.Format("{0}", 1);
        skillBtns[index].att=(curSkillBase.iconNum);

		GameObject mask = ComponentToolkit.FindChildByName(skillBtns[index].gameObject, "sMask");
		if (mask) {
			// The mask shows when the slot is locked or its column is not the active one.
			// BelongToColumn returns 0 for a parent outside mColumn, so that slot is masked unless
			// btColumn is 0.
			mask.SetActive (BelongToColumn (skillBtns [index]) != CurData.btColumn || !CurData.unLockList [index]);
		}
		GameObject sLock = ComponentToolkit.FindChildByName(skillBtns[index].gameObject, "sLock");
		if (sLock) {
			// The slot that was just unlocked shows its lock and plays its tween forward. Every
			// other slot shows the lock only while it is locked.
			if(mGUIDSkilId[index] == mNewUnlockSkillId)
			{
				sLock.SetActive(true);
				TweenCtrl tc =  sLock.GetComponent<TweenCtrl>();
				if(tc)
				{
					tc.PlayForward();
				}
			}else
			{
				sLock.SetActive(!CurData.unLockList [index]);
			}
		}
		sLock = null;

		UISprite skillType = ComponentToolkit.FindChildByNameWithType<UISprite>(skillBtns[index].gameObject, "sSkillType");
		if (skillType) {
			// The sprite name is built from the classification, e.g. SkillClassify 2 gives
			// "Spr_Skill_2".
			skillType.spriteName = "Spr_Skill_" + curSkillBase.SkillClassify;
		}
	}

	/// <summary>
	/// Goes from the BiographyItems row for _item to the SkillBase row of its first strSkillList
	/// entry. It returns null when either row is missing.
	/// </summary>
	public SkillBase CurSkillBase (int _item)
	{
		SkillBase skillItem = null;

		BiographyItems items = TableManager.GetInstance ().GetData<BiographyItems> (_item);
		if(items != null)
		{
				skillItem = TableManager.GetInstance ().GetData<SkillBase> (items.strSkillList [0]);
				if (skillItem != null) {
					return skillItem;
				}
				return skillItem;
		}
		return skillItem;
	}

	/// <summary>
	/// Returns the 1-based position of the mColumn entry that is the button's direct parent, e.g.
	/// mColumn[2] gives 3, or 0 when none matches.
	/// </summary>
	int BelongToColumn (ButtonAgent skillBtn)
	{
		int belongId = 0;
		for (int i = 0; i < mColumn.Length; i++) {
			if(skillBtn.transform.parent == mColumn[i])
			{
				belongId = i + 1;
			}
		}
		return belongId;
	}

	/// <summary>
	/// index is a 0-based column, and slot j counts for column j % 3, e.g. slots 1, 4 and 7 for
	/// index 1. The result is true if any of those slots has a non-zero id and is unlocked.
	/// </summary>
	bool AnyUnlockInColumn (int index)
	{
		bool unlock = false;
		int i = index;
		for (int j = 0; j < skillBtns.Length; j++) {
			if(j < mGUIDSkilId.Count && mGUIDSkilId[j] != 0 && j < CurData.unLockList.Count && CurData.unLockList[j] && ( j % 3 == i))
			{
				unlock = true;
			}
		}
		return unlock;
	}

	public void LoadHeroSkill (List<int> guidList, bool newUnlock = false,int newSkillId = 0, int slotId = 0)
	{
		skillDesDialog.gameObject.SetActive (false);
		mGUIDSkilId = guidList;
		if(newUnlock)
		{
			mNewUnlockSkillId = newSkillId;
			mSelColumn = slotId;
			
			// When the BiographyMain row is missing, this returns before any slot is refreshed and
			// before mNewUnlockSkillId is cleared.
			BiographyMain mainData = TableManager.GetInstance ().GetData<BiographyMain> (BiographyManager.GetInstance().CurBiograhy.id);
			if (mainData == null) 
			{
				return;
			}
			List<int> btColumnItems = new List<int> (mainData.btColumnItems);
			for(int i = 0; i < skillUseBtns.Length; i++)
			{
				if(i < btColumnItems.Count)
				{
					BiographySkillGroup skillGroup = TableManager.GetInstance().GetData<BiographySkillGroup>(btColumnItems[i]);
					if(skillGroup != null)
					{
						skillUseBtns[i].m_Label.text = MainToolkit.LookUpDictionary(skillGroup.key);
						GHelper.setSprite (skillUseBtns[i].m_Icon, skillGroup.iconNum);
					}
				}
			}
		}
		if (guidList.Count < 1)
			return;

		// Only slots within skillBtns and unLockList that have a non-zero id are refreshed and
		// wired. Other buttons keep their earlier state.
		for (int i = 0; i < guidList.Count; i++) {
			if(i < skillBtns.Length && guidList[i] != 0 && i < CurData.unLockList.Count)
			{
				UpdateSkillStatus(i);
				skillBtns[i].OnClickHandler = Skill_Click;
			}
		}
		// onSelColumns and offSelColumns are paired by index, and btColumn is 1-based.
		for (int i = 0; i < onSelColumns.Length; i++) {
			if(i + 1 == CurData.btColumn)
			{
				onSelColumns[i].gameObject.SetActive(true);
				offSelColumns[i].gameObject.SetActive(false);
			}else
			{
				onSelColumns[i].gameObject.SetActive(false);
				offSelColumns[i].gameObject.SetActive(true);
			}
		}
		if (mNewUnlockSkillId != 0) {
			// Clearing this here lets the unlock tween play on this refresh only.
			mNewUnlockSkillId = 0;
		}

	}

	void onSkillUse_Click (GameObject go)
	{
		for (int i  = 0; i < skillUseBtns.Length; i++) {
			if(skillUseBtns[i].gameObject == go)
			{
				// Picking the already active column only logs an error. A column with nothing
				// unlocked shows message 361. Otherwise btColumn changes locally, and the server
				// hears of it only in OnDisable.
				if(CurData.btColumn == i + 1)
				{
					LogManager.GetInstance().LogError("您已设置过当前列");
					return;
				}
				if(!AnyUnlockInColumn(i))
				{
					MsgCenter.ShowMessageIgnoreSame(361);
					return;
				}else
				{
					CurData.btColumn = i + 1;
				}
				LoadHeroSkill(mGUIDSkilId);
			}
		}
	}

	void Skill_Click (GameObject go)
	{
		for (int i = 0; i < skillBtns.Length; i++) {
			if(skillBtns[i].gameObject == go)
			{
				SkillBase curSkillBase = TableManager.GetInstance().GetData<SkillBase>(TableManager.GetInstance().GetData<BiographyItems>(mGUIDSkilId[i]).strSkillList [0]);
				if(curSkillBase == null)
				{
					return;
				}
				skillDesDialog.gameObject.SetActive(true);
				UIEventListener.Get(skillDesDialog.gameObject).onClick = BiograhySkillClick;

				skillNameLbl.text = string.Format(MainToolkit.LookUpDictionary(curSkillBase.Name));
				skillDesLbl.text = string.Format(MainToolkit.LookUpDictionary(curSkillBase.Desc));

				GHelper.setSprite(skillIconSpr,curSkillBase.iconNum);
				GHelper.setSprite(skillLvSpr,Formatter.ReflectLevelBoxSpr(curSkillBase.sSkillLv, false));
				// usedCountLbl is hidden when this id is in CurOwnList(3).
				if(BiographyManager.GetInstance().CurOwnList(3).Contains(mGUIDSkilId[i])){
					usedCountLbl.gameObject.SetActive(false);
				}else
				{
					usedCountLbl.gameObject.SetActive(true);
				}
				// The cost is registered under skill_cost just before DefaultComplateStr completes
				// the looked-up text.
				UIParamsPool.Instance.Declare("skill_cost",curSkillBase.costEnergy);
				string resQuery = Strings.LookUpDictionary(240100);
				skillExpendLbl.text = Strings.DefaultComplateStr(resQuery);
				
				// Child UIResize components are forced to resize after the label texts change.
				UIResize[] uirs = this.gameObject.GetComponentsInChildren<UIResize>();
				if(uirs != null)
				{
					for (int j = 0; j < uirs.Length; j++) {
						uirs[j].ForceResize = true;
					}
				}
			}
		}
	}

	void BiograhySkillClick (GameObject go)
	{
		skillDesDialog.gameObject.SetActive (false);
	}

	void OnDisable ()
	{
		// An operate request of type 8 is sent only when btColumn differs from mSelColumn.
		if(CurData.btColumn != mSelColumn)
		{
			CSOperateBiography csOperate = PacketDistributed.CreatePacket(MessageID.CSOperateBiography) as CSOperateBiography;
			csOperate.id = CurData.id;
			csOperate.operateType = 8;
			csOperate.operateValue = CurData.btColumn;
			MainToolkit.Instance.Request(csOperate,MessageID.SCOperateBiographyRet);
		}
		// Biography ids index mBiographyNewList from 1, so id 4 clears entry 3.
		if(DataManager.mInstance.mPlayerInfo.mBiographyNewList[CurData.id - 1] != 0)
		{
			DataManager.mInstance.mPlayerInfo.SetNeedRemainSkillIdValue(CurData.id - 1, 0);
		}
	}

}
