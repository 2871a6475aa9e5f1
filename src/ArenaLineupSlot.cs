/*
 * A lineup slot that shows one hero's icon, level box and job icon, and passes toggle changes to
 * the owning window's SelectHero. When the window refuses a change, the toggle is reset to whether
 * the hero's guid is already in the lesson-arena list (main sort type) or the PvP select list.
 */
using UnityEngine;
using com.elvitix.mo.message;

public class ArenaLineupSlot : SyncAssetsMono {

	public UISprite mSprIcon;
	public UIToggle mToggle;
	public UISprite mSprLevelBox;
	public UISprite mSprJobIcon;
	
	private ArenaUsualHeroWindow m_ArenaLineupWindow;
	public ArenaUsualHeroWindow ArenaLineupWindow { get { return m_ArenaLineupWindow; } set { m_ArenaLineupWindow = value; } }

	ActorData mData;

	void Awake() {
		InitEventListener();
	}
	
	// The slot under the names the lineup window uses.
	public ActorData m_Actor { get { return actorData; } set { actorData = value; } }
	public ArenaUsualHeroWindow m_Parent { get { return ArenaLineupWindow; } set { ArenaLineupWindow = value; } }
	public UIToggle m_Toggle { get { return mToggle; } }

	public ActorData actorData{
		get{
			return mData;
		}
		set {
			mData = value;
			
			// A null actor leaves the previous sprites in place; only the stored data changes.
			if(mData != null){
				GHelper.setSprite(mSprIcon, mData.mModel.iconName);
				GHelper.setSprite(mSprLevelBox, Formatter.ReflectLevelBoxSpr(mData.level,true));
				GHelper.setSprite(mSprJobIcon, Formatter.ReflectJobIconSpr(mData.proto));
			}
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	public void InitEventListener() {
		mToggle.onValueChange.Add(new EventDelegate(this, "OnSelectedChanged"));
	}

	void OnSelectedChanged() {
		// An empty slot has no hero to select, so it is forced back to unchecked.
		if (mData == null) {
			if (mToggle.value) mToggle.value = false;
			return;
		}

		bool selected = mToggle.value;
		
		if (!m_ArenaLineupWindow.SelectHero(mData, selected)) {
			bool bRet = false;
			if(ArenaUsualHeroWindow.m_curType.Equals(ArenaWindow.SORT_DEFINE_MAIN)){
				bRet = HeroManager.GetInstance().localLessionArena.Contains(mData.guid);
			}
			else{
				bRet = HeroManager.GetInstance().m_PvpSelectList.Contains(mData.guid);
			}
			// Message 25 is raised only when the user tried to select and the hero is not already
			// listed, and not again while it is the current message.
			if (selected && !bRet && MsgCenter.curMessageID != 25)
			{
				MsgCenter.ShowMessage(25);
			}
			// Makes the toggle match list membership, writing only when they differ; e.g.
			// selected=true with the guid absent sets it back to false.
			if (mToggle.value ^ bRet) mToggle.value = bRet;
		}
		// The object name records the final state, as "Toggle_True" or "Toggle_False".
		mToggle.gameObject.name = "Toggle_" + mToggle.value;
	}
}
