/*
 * Shows the dungeon chapters as pages of a UIScrollPage, one page per DungeonGroup table row, and
 * lets the player flip between chapters, switch between normal and uncommon difficulty, replay
 * videos of cleared stages and open a stage's detail popup. Start builds the page list, picks the
 * starting chapter from FBData and then syncs the group through onFbGroupChange. Page flips come
 * back through isPageUnlock (gate) and onPageChanged (label, group and arrow refresh).
 * UI_chapterLabel.text is the shared key: it holds the current chapter name, which indexes both
 * m_fbGroupName and m_fbDatas.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ElviTix.TableUtility;
using com.elvitix.mo.message;

public class FightFBWindow : WindowActor
{
	public GameObject m_recordButton;
	
	public GameObject m_pointLeftObj;
	public GameObject m_pointRightObj;
	public GameObject m_fapointObj;
	
	public UILabel    UI_chapterLabel;
	
	public UIScrollPage scrollPage;
	
	//map botton
	public ButtonAgent fripremap;
	public ButtonAgent tonextmap;
	public ButtonAgent _rightBt { get { return tonextmap; } }
	//各类关卡图标的模板
	public GameObject _normalItem;
	public GameObject _missionItem;
	public GameObject _hellItem;
	public GameObject _starItem;
	
	//map button group
	public ButtonAgent bt_normal;
	public ButtonAgent bt_vedio;

	public ButtonAgent bt_profess;
	
	public ButtonAgent btn_mopsUp;
	private FBMap			m_map = null;
	
	/// <summary>
	/// Index of the shown page in m_fbGroupName; set by onPageChanged, onRequestFbInfo and
	/// jumpToChapter.
	/// </summary>
	private int 	m_maxChapterChanging;
	/// <summary>
	/// Largest First_fb seen in creatFBList; isShowRightBt compares the attack group id against it,
	/// and that id also comes from First_fb values.
	/// </summary>
	private int     m_maxChapter;
	
	private int     m_readyId = 0;
	//every fb group
	private Dictionary<string,int> m_fbDatas = new Dictionary<string, int>();
	
	/// <summary>
	/// Names are added in table iteration order in the same loop that adds pages, so a name's index
	/// equals its page index; m_fbDatas maps each name to its First_fb, and a repeated name would
	/// make Add throw.
	/// </summary>
	private List<string> m_fbGroupName = new List<string>();
	
	/// <summary>
	/// Starts at -1 so the first onFbGroupChange call never takes its unchanged-group early return.
	/// </summary>
	public int m_fbGroupValue = -1;
	
	public override string WindowName
	{
		get { return "FightFBWindow"; }
	}
	
	protected override void Start ()
	{
		
		base.Start ();
		scrollPage.m_loadFinished   = new UIScrollPage.OnLoadFinish(onLoadMapFinish);
		scrollPage.m_onPageChanged  = new UIScrollPage.OnPageChanged(onPageChanged);
		scrollPage.m_OnAnim         = new UIScrollPage.OnAnimation(OnAnimation);
		scrollPage.m_IsPageUnlock   = new UIScrollPage.IsPageUnlock(isPageUnlock);
		
		// Must run before onFbGroupChange, which looks up m_fbDatas by the label text that
		// creatFBList sets.
		creatFBList();
		onFbGroupChange();
		
		fripremap.m_onClick = new UIEventListener.VoidDelegate(onLeftClick);
		tonextmap.m_onClick = new UIEventListener.VoidDelegate(onRightClick);
		
		bt_normal.GetComponent<BoxCollider>().enabled=true;
		bt_normal.m_onClick = new UIEventListener.VoidDelegate(onSelNoraml);
		
		
		bt_vedio.m_onClick = new UIEventListener.VoidDelegate(onVedioClick);
		
		bt_profess.GetComponent<BoxCollider>().enabled = true;
		bt_profess.m_onClick = new UIEventListener.VoidDelegate(onSelProfess);
		
		// The mop-up button is shown and wired only when the player has that function.
		if (PlayerManager.GetInstance().HasAnyFunc((uint)HangUpOperation.MopUp))
		{
			btn_mopsUp.gameObject.SetActive(true);
			btn_mopsUp.m_onClick = onMoppingUpClick;
		}
		
		if(!PlayerManager.GetInstance().HasAnyFunc((uint)Function.HangUpModel_ProfessionMap))
		{
			bt_normal.gameObject.SetActive(false);
			bt_profess.gameObject.SetActive(false);
		}

		DataManager.Instance.notifyManager.clearNotify(NotifyData.NotifyType.UnlockFB);

        playVedio();
    }

	protected override void OnRecievedMsg (string comeFrom)
	{
		// Coming from "main.in" clears the attack target and the upper limit, so creatFBList falls
		// to its last-stage branch; the chained assignment sets both m_maxUncommonFbIdUpLimit and
		// m_lastFb to 1.
		if(comeFrom == "main.in")
		{
			FBData data = DataManager.Instance.fbData;
			data.m_maxFbIdUpLimit = 0;
			data.m_maxUncommonFbIdUpLimit = data.m_lastFb = 1;
			data.m_attackFBID = 0;
		}
	}
	
	/// <summary>
	/// Gate called by the scroll page before a flip: out of range or download window shown for
	/// pages past index 1 returns false, as does a first stage id over the ConstDefinition row 244
	/// limit; otherwise FBData decides, and a locked chapter shows a prompt whose text and callback
	/// depend on m_lastFb (2 gives onMsgOk2).
	/// </summary>
	private bool isPageUnlock(int page)
	{
		if(page >= m_fbGroupName.Count)
		    return false;
		
		if (page > 1 && DownloadWindow.showDownloadWindow(null))
		{
			// The difficulty colliders were disabled by the arrow click, so every early return
			// turns them back on.
			bt_normal.GetComponent<BoxCollider>().enabled=true;
			bt_profess.GetComponent<BoxCollider>().enabled = true;
			return false;
		}
		int fid = m_fbDatas[m_fbGroupName[page]];
		if (fid > TableManager.GetInstance().GetData<ConstDefinition>(244).MAX_HARD_FORTUNA_PLAYER_LEVEL)
		{
			if (tonextmap.gameObject.activeSelf)
				MsgCenter.ShowMessage(280);
			bt_normal.GetComponent<BoxCollider>().enabled=true;
			bt_profess.GetComponent<BoxCollider>().enabled = true;
			return false;
		}
		
		bool result = DataManager.Instance.fbData.isChapterUnlock(fid);
		
		if(!result && tonextmap.gameObject.activeSelf)
		{
			DungeonGroup group = TableManager.GetInstance().GetDataByKey(typeof(DungeonGroup), DataManager.Instance.fbData.m_attackFBGroupID) as DungeonGroup;

			if(DataManager.Instance.fbData.m_lastFb== 2)
			{
				MsgCenter.ShowMessage(group.pre_chapter_info,
				                      onMsgOk2);
			}
			else
			{
				MsgCenter.ShowMessage(group.unlock_chapter_name,
				                      onMsgOk);
			}
		}
		
		return result;
	}
	
	private bool onMsgOk(int result)
	{
		// Button result 1 opens MissionWindow; any result re-enables the difficulty buttons.
		if(result == 1)
		{
			WindowActor.windowManager.JumpToWindow("MissionWindow", WindowActor.JumpType.forward, this, null);
		}
		
		bt_normal.GetComponent<BoxCollider>().enabled=true;
		bt_profess.GetComponent<BoxCollider>().enabled = true;
		
		return true;
		
	}	
	
	
	private bool onMsgOk2(int result)
	{
		// For result 1 or 3, jumps in normal mode to the next group, or to the highest normal
		// chapter if that is lower: with m_fbGroupValue 5 and retId 8 it jumps to 6, with retId 4
		// it jumps to 4.
		if(result == 3 || result == 1)
		{
			int retId =  DataManager.Instance.fbData.maxChaperId(1);
			if (retId >= m_fbGroupValue + 1)
			{
				jumpToChapter(m_fbGroupValue + 1,1);
			}else
			{
				jumpToChapter(retId ,1);
		       }
		}
		bt_normal.GetComponent<BoxCollider>().enabled=true;
		bt_profess.GetComponent<BoxCollider>().enabled = true;
		
		return true;
	}
	
    /// <summary>
    /// The right arrow needs all of: current group is not m_maxChapter, some stage in the group
    /// with drop_id 103 and group_type equal to m_lastFb is at least ChapterClear, and either a
    /// next page exists or the group has a nonzero unlock_chapter_name.
    /// </summary>
    public bool isShowRightBt()
    {
		int groupID = DataManager.Instance.fbData.m_attackFBGroupID;
		if (m_maxChapter == groupID)
			return false;
		
		DungeonGroup dg = TableManager.GetInstance().GetDataByKey(typeof(DungeonGroup),groupID) as DungeonGroup;
		
		int[] fb = dg.fbID;
		bool found = false;
		for(int i=0,max=fb.Length; i<max; ++i)
		{
			// A zero entry ends the stage list here, whereas the video scans skip zeros and keep
			// going.
			if(fb[i] == 0) break;
			DungeonSchedule ds = TableManager.GetInstance().GetData<DungeonSchedule>(fb[i]);
			if(ds.drop_id == 103 && ds.group_type == DataManager.Instance.fbData.m_lastFb &&
			  DataManager.Instance.fbData.copyInfo(fb[i]).status >= (int)ChapterStatus.ChapterClear)
			{
				found = true;
				break;
			}
		}
		if(!found) return false;
		
		return  m_maxChapterChanging + 1 < m_fbGroupName.Count || dg.unlock_chapter_name != 0;
	}

    bool playVedio()
    {
        // A stored stage id of 0 means no pending video.
        int st = RecordManager.Instance.localCache.GetInt("LostVedio", 0);
        if (st == 0) return false;
        DungeonSchedule fb = TableManager.GetInstance().GetDataByKey(typeof(DungeonSchedule), st) as DungeonSchedule;
        if (fb == null || string.IsNullOrEmpty(fb.vedio) || fb.vedio.Length < 5)
        {
            return false;
        }
        // The key is cleared and saved before playing, so the video plays only once even if the
        // window opens again.
        RecordManager.Instance.localCache.SetInt("LostVedio", 0);
        RecordManager.Instance.localCache.Save();
        GHelper.playVedio(new string[] { fb.vedio }, null, true, true);
        return true;
    }
	
	private void onPageChanged(int page, GameObject underGround)
	{
		// The label must be set before onFbGroupChange, which keys its lookup on the label text.
		m_maxChapterChanging = page;
		
		UI_chapterLabel.text = m_fbGroupName[page];
		onFbGroupChange();
		
		// The left arrow shows on any page after the first.
		fripremap.gameObject.SetActive(page > 0);
		tonextmap.gameObject.SetActive(isShowRightBt());
		
		bt_normal.GetComponent<BoxCollider>().enabled=true;
		bt_profess.GetComponent<BoxCollider>().enabled = true;
		
	}
	
	/// <summary>
	/// The difficulty toggles cannot be clicked while a flip animates and are enabled again when it
	/// stops.
	/// </summary>
	private void OnAnimation(bool isPlay)
	{
		if(isPlay)
		{
			bt_normal.GetComponent<BoxCollider>().enabled=false;
			bt_profess.GetComponent<BoxCollider>().enabled = false;
		}
		else
		{
			bt_normal.GetComponent<BoxCollider>().enabled=true;
			bt_profess.GetComponent<BoxCollider>().enabled = true;
		}
	}
	
	protected override void OnDestroy ()
	{
		FBData data = DataManager.Instance.fbData;
		// Clearing the attack target stops the next creatFBList from opening the stage popup
		// again.
		data.m_attackFBID = 0;
		DataManager.Instance.notifyManager.clearNotify(NotifyData.NotifyType.LeadPath);
		base.OnDestroy ();
	}
	
	private void onClose(GameObject go)
	{
		// Closes the scroll page and then goes back to MainWindow.
		scrollPage.tweenClose();
		
		WindowActor.windowManager.JumpToWindow("MainWindow",WindowActor.JumpType.forback, null, null);
	}
	
	public void onRequestFbInfo(List<CopyInfo> array )
	{
		// Turns the label back into a page index; an unknown label leaves the page as it is.
		int idx = m_fbGroupName.IndexOf(UI_chapterLabel.text);
		if(idx < 0) 
			return;
		
		// While the download window shows, pages past index 1 are clamped to page 1 and the label
		// follows.
		if (idx > 1 && DownloadWindow.showDownloadWindow(null))
		{
			idx = 1;
			UI_chapterLabel.text = m_fbGroupName[idx];
		}
		
		m_maxChapterChanging = idx;
		// The page is shown without animation.
		scrollPage.showPage(idx,false);
		
		fripremap.gameObject.SetActive(idx > 0);
		tonextmap.gameObject.SetActive(isShowRightBt());
	}
	
	private void creatFBList()
	{
		FBData data = DataManager.Instance.fbData;
		// Each DungeonGroup row adds a name, a first-stage entry and a page image "UI/"+image;
		// then the start chapter comes from the attack stage, else the upper-limit group, else the
		// last stage id.
		data.updateFBInfo(0);
		
		m_fbGroupName.Clear();
		
		m_maxChapter = 0;
		
		Dictionary<int, TableBase> dg_data = TableManager.GetInstance().GetDataPool(typeof(DungeonGroup));
		foreach(KeyValuePair<int, TableBase> pair in dg_data)
		{
			DungeonGroup group = pair.Value as DungeonGroup;
			string name = GHelper.id2Str(group.Chapter_id);
			m_fbGroupName.Add(name);
			m_fbDatas.Add(name,group.First_fb);
			scrollPage.mIsFbUIScroll = true;
			scrollPage.mIsBiogUIScroll = false;
			scrollPage.addItem("UI/"+group.image);
			
			if(group.First_fb > m_maxChapter)
			{
				m_maxChapter = group.First_fb;
			}
		}
		if(data.m_attackFBID > 0)
		{
			DungeonSchedule attackFbData = TableManager.GetInstance().GetDataByKey(typeof(DungeonSchedule),data.m_attackFBID) as DungeonSchedule;
			DungeonGroup attackData = TableManager.GetInstance().GetDataByKey(typeof(DungeonGroup),attackFbData.group_id) as DungeonGroup;
			
			// With no group for the attack stage, this logs and returns, leaving the label unset.
			if(attackData == null)
			{
				LogManager.GetInstance().LogError("get chapter_id  error, attackFBID="+data.m_attackFBID);
				return;
			}
			
			UI_chapterLabel.text = GHelper.id2Str(attackData.Chapter_id);
			
			// A group_type above 1 selects uncommon mode (m_lastFb 2); otherwise normal mode (1),
			// with the toggles set to match.
			if(attackFbData.group_type > 1)
			{
				data.m_lastFb = 2;
				bt_normal.GetComponent<UIToggle>().Set (false);
				bt_profess.GetComponent<UIToggle>().Set (true);
			}else
			{
				data.m_lastFb = 1;
				bt_normal.GetComponent<UIToggle>().Set (true);
				bt_profess.GetComponent<UIToggle>().Set (false);
			}
			
			// A stage that is only unlocked, not yet attempted, selects its chapter but does not
			// open the popup.
			if (DataManager.Instance.fbData.copyInfo(data.m_attackFBID).status == (int)ChapterStatus.ChapterUnlock)
			{
				return; // reset chapter no jump to fb scene
			}
				
			showFBInfo(data.m_attackFBID,null);
		}else if(data.m_maxFbIdUpLimit > 0)
		{
			DungeonGroup attackData = TableManager.GetInstance().GetDataByKey(typeof(DungeonGroup),data.m_maxFbIdUpLimit) as DungeonGroup;
			UI_chapterLabel.text = GHelper.id2Str(attackData.Chapter_id);
			
			// Here the difficulty comes from m_maxUncommonFbIdUpLimit, not from a stage's
			// group_type.
			if(data.m_maxUncommonFbIdUpLimit > 1)
			{
				data.m_lastFb = 2;
				bt_normal.GetComponent<UIToggle>().Set (false);
				bt_profess.GetComponent<UIToggle>().Set (true);
			}else
			{
				data.m_lastFb = 1;
				bt_normal.GetComponent<UIToggle>().Set (true);
				bt_profess.GetComponent<UIToggle>().Set (false);
			}
		}else
		{
			DungeonSchedule attackFbData = TableManager.GetInstance().GetDataByKey(typeof(DungeonSchedule),data.m_lastFbId) as DungeonSchedule;
			
			DungeonGroup attackData = TableManager.GetInstance().GetDataByKey(typeof(DungeonGroup),attackFbData.group_id) as DungeonGroup;
			UI_chapterLabel.text = GHelper.id2Str(attackData.Chapter_id);
		}
	}
	
	private void onLeftClick(GameObject go)
	{
		// The colliders stay off until onPageChanged or OnAnimation(false) turns them back on.
		bt_normal.GetComponent<BoxCollider>().enabled=false;
		bt_profess.GetComponent<BoxCollider>().enabled = false;
		
		scrollPage.flipRight();
	}
	
	private void onRightClick(GameObject go)
	{
		bt_normal.GetComponent<BoxCollider>().enabled=false;
		bt_profess.GetComponent<BoxCollider>().enabled = false;
		
		scrollPage.flipLeft();
	}
	
	private void onFbGroupChange()
	{
		FBData data = DataManager.Instance.fbData;
		// Throws if the label holds no known chapter name.
		int activeChapterGroup = m_fbDatas[UI_chapterLabel.text];
		
		// The attack group id is written on every call, even when the group is unchanged and the
		// reload below is skipped.
		data.m_attackFBGroupID = activeChapterGroup;
		
		if(m_fbGroupValue == activeChapterGroup)
		{
			return;
		}
		m_fbGroupValue = activeChapterGroup;
		
		List<CopyInfo> array  = data.chapterInfo(data.m_attackFBGroupID);
		
		onRequestFbInfo(array);
		bt_vedio.gameObject.SetActive(getChapterVedioCount()>0);
	}
	
	private void onLoadMapFinish(GameObject map, object arg1=null, object arg2=null, object arg3=null)
	{
		// m_map stays null until the first map page has loaded; the difficulty handlers call it.
		m_map = map.AddMissingComponent<FBMap>();
	}
	
	public void showFBInfo(int fbId) { showFBInfo(fbId, null); }

	public void showFBInfo(int fbId, Transform from)
	{
		DungeonSchedule fbItem = TableManager.GetInstance().GetDataByKey(typeof(DungeonSchedule),fbId) as DungeonSchedule;
		// Stages in groups above 2 are blocked while the download window shows.
		if (fbItem.group_id > 2 && DownloadWindow.showDownloadWindow(null))
	    {
	    	return;
	    }
		
		m_readyId = fbId;
		DataManager.Instance.fbData.currentFbId = (MyInt)fbId;
		
		// Records the current stage and the entry origin before opening FightFBViewWindow as a
		// popup.
		GGameLogic.m_warType = (int)EnterSceneOrigin.UNKNOW_FB;
		
		WindowActor.windowManager.JumpToWindow("FightFBViewWindow", WindowActor.JumpType.popup, this, null);
	}
	
	
	private void onSelNoraml(GameObject go)
	{
		int outtype = (int)GroupType.FBNomal;
		DataManager.Instance.fbData.m_lastFb = outtype;
		
		m_map.setDifficulty(outtype);
	}
	
	
	private void onSelProfess(GameObject go)
	{
		int sortMode = (int)GroupType.FBUncommon;
		DataManager.Instance.fbData.m_lastFb = sortMode;
		// The page index is compared with the highest uncommon chapter: on page index 5 with retId
		// 3, 5 > 2, so it jumps to group 3 in uncommon mode.
		int retId =  DataManager.Instance.fbData.maxChaperId(sortMode);
		if (m_maxChapterChanging > retId - 1)
		{
			 jumpToChapter(retId,(int)GroupType.FBUncommon);
				m_fbGroupValue = retId;
		}
		
		m_map.setDifficulty(sortMode);
	}
	
	/// <summary>
	/// Sets the mode, toggles and label for group id, shows that page with animation, and sets
	/// m_attackFBGroupID before isShowRightBt, which reads it.
	/// </summary>
	public void jumpToChapter(int id,int type)
	{
		DataManager.Instance.fbData.m_lastFb = type;
		
		// The toggles follow the type passed in.
		bt_normal.GetComponent<UIToggle>().Set (type <= 1);
		bt_profess.GetComponent<UIToggle>().Set (type > 1);
		DungeonGroup group = TableManager.GetInstance().GetDataByKey(typeof(DungeonGroup),id) as DungeonGroup;
		UI_chapterLabel.text = GHelper.id2Str(group.Chapter_id);
		
		int cc = m_fbGroupName.IndexOf(UI_chapterLabel.text);
		// Same download clamp as onRequestFbInfo: past index 1 falls back to page 1.
		if (cc > 1 && DownloadWindow.showDownloadWindow(null))
		{
			cc = 1;
			UI_chapterLabel.text = m_fbGroupName[cc];
		}
		
		m_maxChapterChanging = cc;
		scrollPage.showPage(cc,true);
		
		fripremap.gameObject.SetActive(cc > 0);
		
		DataManager.Instance.fbData.m_attackFBGroupID = id;
		tonextmap.gameObject.SetActive(isShowRightBt());
	}

	void onVedioClick(GameObject go)
	{
		// Collects the videos of cleared stages in the current group, skipping empty slots,
		// missing info, stages below ChapterClear and paths shorter than 5 characters, and plays
		// them in order.
		DungeonGroup dg = TableManager.GetInstance().GetDataByKey(typeof(DungeonGroup),m_fbGroupValue) as DungeonGroup;
		int[] fb = dg.fbID;
		List<string> vedios = new List<string>();
		for (int i = 0, max = fb.Length; i < max; ++i)
		{
			if (fb[i] == 0) continue;
			CopyInfo subInfo = DataManager.Instance.fbData.copyInfo(fb[i]);
			if (subInfo == null || subInfo.status < (int)ChapterStatus.ChapterClear) continue;
			DungeonSchedule ds = TableManager.GetInstance().GetDataByKey(typeof(DungeonSchedule), fb[i]) as DungeonSchedule;
			if (ds == null) continue;
			if (string.IsNullOrEmpty(ds.vedio) || ds.vedio.Length < 5)
			{
				continue;
			}
			vedios.Add(ds.vedio);
		}
		if (vedios.Count > 0)
		{
			GHelper.playVedio(vedios.ToArray(), null, false, true);
		}
	}

	/// <summary>
	/// Same filter as onVedioClick but only counts; onFbGroupChange shows the video button when the
	/// count is above zero.
	/// </summary>
	int getChapterVedioCount()
	{
		int all = 0;
		DungeonGroup dg = TableManager.GetInstance().GetDataByKey(typeof(DungeonGroup), m_fbGroupValue) as DungeonGroup;
		int[] fb = dg.fbID;
		for (int i = 0, max = fb.Length; i < max; ++i)
		{
			if (fb[i] == 0) continue;
			CopyInfo subInfo = DataManager.Instance.fbData.copyInfo(fb[i]);
			if (subInfo == null || subInfo.status < (int)ChapterStatus.ChapterClear) continue;
			DungeonSchedule ds = TableManager.GetInstance().GetDataByKey(typeof(DungeonSchedule), fb[i]) as DungeonSchedule;
			if (ds == null) continue;
			if (string.IsNullOrEmpty(ds.vedio) || ds.vedio.Length < 5)
			{
				continue;
			}
			
			++all;
		}
		return all;
	}
	
	private void onMoppingUpClick(GameObject go)
	{
		// Opens the mop-up window as a popup over this one.
		WindowActor.windowManager.JumpToWindow("MoopingUpWindow", WindowActor.JumpType.popup, this, null);
	}

}
