/*
 * Runs the biography window, which has three views: the list of biographies, the details of one
 * chapter with its reward buttons, and the battle line selection. The static OrigState picks the
 * view when the window starts and when it regains focus. m_BioChoose keeps a copy of the manager's
 * current biography for the other methods. The reward buttons set m_RewardBoxNum first. If the
 * reward can be claimed they send a CSOperateBiography request, and onRewardEnd uses that number
 * to pick a reward list; otherwise they only preview the chests. Picking a line sends a reset, and
 * a successful reply resets the line locally and jumps to BiographyWindow.
 */
using UnityEngine;
using ElviTix.Common;
using ElviTix;
using ElviTix.LatestInformation;
using ElviTix.Networking;
using System;

public partial class BiographyMainWindow : WindowActor
{
    public const string WindowName = "BiographyMainWindow";

    void jumpToWindow(string winName, JumpType type, WindowActor wnd)
    {
        WindowManager.Instance.JumpToWindow(winName, type, wnd);
    }

    /// <summary>
    /// 0 为旅途列表   1 为章节详情  2 为章节选择
    /// </summary>
    public static int OrigState = 0;
    /// <summary>
    /// Reads and writes the same static field as OrigState, so setting either one changes the next
    /// showing of any instance.
    /// </summary>
    public static int m_Type { get { return OrigState; } set { OrigState = value; } }

	public Transform m_BiogList;
	public GridSupport m_GridSupport;

    /// <summary>
    /// 章节详情
    /// </summary>
    public Transform m_BiogDetails;
    public Transform mContent { get { return m_BiogDetails; } }
	public Transform m_BiogDetailsBg;
	public UILabel m_ChapterNumber;
	public UILabel[] m_Descs;
	public UISprite m_BackGround;
	public ButtonAgent m_BiogDetailsCloseBtn;
	public ButtonAgent m_OperationBtn;
	public ButtonAgent m_RuleBtn;

	public Transform m_Rule;
    /// <summary>
    /// 领奖界面 
    /// </summary>
    public Transform m_RewardShow;
	public ButtonAgent m_RewardShowCloseBtn;


	/// <summary>
    /// 章节选择
    /// </summary>
	public Transform m_SelectDetails;
	public ButtonAgent m_SelectCloseBtn;
	public  ButtonAgent[] m_SelectItems;

	public ButtonAgent m_FirstReward;
	public Transform m_RewardHint;

    public Transform m_NewReward;

	public ButtonAgent m_PerfectReward;

	/// <summary>
	/// Item views that ShowChests fills. Slot 0 is reset to the first child of childrenTrans on
	/// each call, and the other slots are copies of it that persist between calls.
	/// </summary>
	private ItemView[] m_Rewards;

    public MapChildrenTrans childrenTrans;

    /// <summary>
    /// 1 means the first-clear reward and 2 means the full reward. The reward buttons set it before
    /// a request, and onRewardEnd reads it when the reply arrives.
    /// </summary>
    private int m_RewardBoxNum;

    /// <summary>
    /// 完结页面
    /// </summary>
    public ButtonAgent m_PlayedThrough;
    public GameObject m_Collider;
    public ButtonAgent m_GetAwards;
    public ButtonAgent m_BioShow;

    /// <summary>
    /// Copy of BiographyManager's m_Biography. The show methods refresh it and the details close
    /// button clears it.
    /// </summary>
    private BiographyData.Biography m_BioChoose;

    public override string WindowID
    {
        get { return WindowName; }
    }


	protected override void Start () {
		base.Start ();
        ShowOrigState();

        ElviTix.TableUtility.TableManager.GetInstance().GetDataPool(typeof(ElviTix.TableUtility.BiographyDetails));

		// The rule panel starts hidden, and only BiographyRuleOnClick shows it.
		m_Rule.gameObject.SetActive(false);
		m_RuleBtn.OnClickHanlder = BiographyRuleOnClick;


	}

    /// <summary>
    /// OrigState picks the view shown on opening, or on coming back to the open window from the
    /// map (its focus), and then goes back to 0, so only that showing uses it.
    /// </summary>
    void ShowOrigState()
    {
        if (OrigState == 1)
        {
            ShowBiographyMainDetails();
        }
        else if (OrigState == 2)
        {
            ShowBiographySelect();
        }
        else
        {
            ShowBiographyList();
        }
        if (OrigState != 0)
        {
            OrigState = 0;
        }
    }

	void ShowBiographyList()
	{
		m_RewardShow.gameObject.SetActive(false);
		m_PlayedThrough.gameObject.SetActive(false);
		m_BiogList.gameObject.SetActive(true);
		m_BioShow.OnClickHanlder = BiographyShowOnClick;

		UpdateBiographyList();
		m_BiogDetails.gameObject.SetActive(false);
        m_SelectDetails.gameObject.SetActive(false);

    }
	/// <summary>
	/// 展示传记详情
	/// </summary>
	public void ShowBiographyMainDetails()
	{
		// With no current biography nothing changes, so the view already on screen stays.
		if(BiographyManager.GetInstance().m_Biography != null)
		{
			if(m_BioChoose != BiographyManager.GetInstance().m_Biography)
			{
				m_BioChoose = BiographyManager.GetInstance().m_Biography;
			}
			m_RewardShow.gameObject.SetActive(false);
			// The list is activated and refreshed here, but ShowBiographyDetails then hides it, so
			// the details panel ends up showing.
			m_BiogList.gameObject.SetActive(true);
			m_BioShow.OnClickHanlder = BiographyShowOnClick;
			UpdateBiographyList();
			ShowBiographyDetails();
			m_SelectDetails.gameObject.SetActive(false);

			ElviTix.TableUtility.BiographyMain tBiogMain = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.BiographyMain>(BiographyManager.GetInstance().m_Biography.TaskID);

			if(tBiogMain != null)
				{
				// The same eligibility test is used for the reward hint and in
				// PlayedThroughOnClick: the chapter is not ended, and either it has a reward or
				// the manager reports it at its end.
				if(m_BioChoose.IsEnd == false && (m_BioChoose.HasReward || BiographyManager.GetInstance().IsInTheEnd(m_BioChoose.TaskID)))
				{
					m_PlayedThrough.gameObject.SetActive(true);
					TweenCtrl t = m_PlayedThrough.GetComponent<TweenCtrl>();
					if(t)
					{
						t.PlayForward();
					}
					m_PlayedThrough.m_Label.text = MainToolkit.LookUpDictionary(tBiogMain.TaskDesc);
					m_PlayedThrough.m_SubTitle.text = string.Format("{0}%",BiographyManager.GetInstance().BiographySchedule(BiographyManager.GetInstance().m_Biography.TaskID)); 
					// The GetAwards collider stays off until the first-complete reply turns it on
					// in onPlayedThroughEnd.
					m_GetAwards.GetComponent<BoxCollider>().enabled = false;  
					m_PlayedThrough.OnClickHanlder = PlayedThroughOnClick;
					
				}
				else
				{
					m_PlayedThrough.gameObject.SetActive(false);
				}
			}
			else
			{
				m_PlayedThrough.gameObject.SetActive(false);
			}
            

		}

			

	}

	void ShowBiographySelect()
	{
		if(BiographyManager.GetInstance().m_Biography != null)
		{
			if(m_BioChoose != BiographyManager.GetInstance().m_Biography)
			{
				m_BioChoose = BiographyManager.GetInstance().m_Biography;
			}
			m_RewardShow.gameObject.SetActive(false);
			m_PlayedThrough.gameObject.SetActive(false);
			m_BiogList.gameObject.SetActive(true);
			m_BioShow.OnClickHanlder = BiographyShowOnClick;

			UpdateBiographyList();
			ShowBiographyDetails();
			ShowSelect();
		}

	}





	protected override bool OnWindowEvent(WindowEvent arg)
	{
		switch (arg)
		{
		// When focus returns with OrigState at 0, the current view stays as it is.
		case WindowEvent.onGainedFocus: if (OrigState != 0) ShowOrigState(); break;
		case WindowEvent.onLostFocus: break;
		}

		return true;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	/// <summary>
	/// 更新传记表中的各个章节
	/// </summary>
	public void UpdateBiographyList() 
	{
		// Hides all grid items, then reuses the disabled item keyed by the index string, adding
		// one only when none exists. Keys "0", "1" and so on follow the order of BiographyList.
		m_GridSupport.DisableAllGridItem();
		BiogItem gridItem = null;
		for(int i=0;i<DataManager.Instance.BioInfo.BiographyList.Count;i++)
		{
			gridItem = m_GridSupport.GetDisableItem(i.ToString()) as BiogItem;
			
			if (gridItem == null)
			{
				gridItem = m_GridSupport.AddItem(i.ToString()) as BiogItem;
			}
			else
			{
				m_GridSupport.EnableGridItem(i.ToString(), gridItem);
			}
			
			gridItem.m_BiogID = DataManager.Instance.BioInfo.BiographyList[i].TaskID;
			gridItem.UpdateBiogItem();
		}
		
		m_GridSupport.Reposition(false, new GridSupport.DefaultCompare(), true, true);
	}
	/// <summary>
	/// 展示传记章节详情
	/// </summary>
	public void ShowBiographyDetails()
	{
		m_BiogDetailsBg.gameObject.SetActive(true);
		m_RewardShow.gameObject.SetActive(false);
        m_BiogList.gameObject.SetActive(false);
        m_BiogDetails.gameObject.SetActive(true);

        // Reloads from the manager, overwriting any cached choice.
        m_BioChoose = BiographyManager.GetInstance().m_Biography;
		
		if(m_BioChoose == null)
		{
			LogManager.GetInstance().LogError("--------------------------m_Biography为空",LogManager.ModuleFilter.Default);
			return;
		}

        //首次获取 没有动画 奖励不能直接更新
        TweenCtrl[] arryT = m_BiogDetails.GetComponents<TweenCtrl>();
        if ( arryT.Length > 0 )
        {
            // With two or more tweens on a newly started biography, the second tween plays; in
            // every other case the first one plays. For example, a single tween always plays index
            // 0.
            if (arryT.Length > 1 && BiographyManager.GetInstance().BiographyNewStart(m_BioChoose.TaskID)) 
            {
                arryT[1].PlayForward();
            }
            else
            {
                arryT[0].PlayForward();
            }
        }


		m_BiogDetailsCloseBtn.OnClickHanlder = BiogDetailsCloseBtn_Click;
		m_OperationBtn.OnClickHanlder = OperationBtn_Click;

		// Label priority: at the end first, then newly started, then the default text.
		if(BiographyManager.GetInstance().IsInTheEnd(m_BioChoose.TaskID))
		{
			m_OperationBtn.m_Label.text = string.Format(MainToolkit.LookUpDictionary(240286));
		}else if(BiographyManager.GetInstance().BiographyNewStart(m_BioChoose.TaskID))
		{
			m_OperationBtn.m_Label.text = string.Format(MainToolkit.LookUpDictionary(120847));
		}
		else
		{
			m_OperationBtn.m_Label.text = string.Format(MainToolkit.LookUpDictionary(120848));
		}
		
		if(m_BioChoose.IsEnd == false && (m_BioChoose.HasReward || BiographyManager.GetInstance().IsInTheEnd(m_BioChoose.TaskID)))
		{
			m_RewardHint.gameObject.SetActive(true);
		}
		else
		{
			m_RewardHint.gameObject.SetActive(false);
		}


		if(m_BioChoose.IsEnd)
		{
			m_FirstReward.m_SubIcon.gameObject.SetActive(true);
		}
		else
		{
			m_FirstReward.m_SubIcon.gameObject.SetActive(false);
            m_FirstReward.OnClickHanlder = FirstRewardBtn_Click;
		}

        // The new-reward marker shows only while the full reward is unclaimed and progress has
        // reached 100.
        if (!m_BioChoose.Reward && BiographyManager.GetInstance().BiographySchedule(m_BioChoose.TaskID) >= 100)
        {
            m_NewReward.gameObject.SetActive(true);
        }
        else
        {
            m_NewReward.gameObject.SetActive(false);
        }

		if(m_BioChoose.Reward)
		{
			m_PerfectReward.m_SubIcon.gameObject.SetActive(true);
		}
		else
		{
			m_PerfectReward.m_SubIcon.gameObject.SetActive(false);
            m_PerfectReward.OnClickHanlder = PerfectRewardBtn_Click;
        }


        ElviTix.TableUtility.BiographyMain tBiogMain = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.BiographyMain>(m_BioChoose.TaskID);


		if(tBiogMain == null)
		{
			LogManager.GetInstance().LogError("--------------------------m_BiogMain为空",LogManager.ModuleFilter.Default);
			return;
		}

        // A TaskDesc of 0 falls back to dictionary id 10001.
        int txtDescID = tBiogMain.TaskDesc != 0 ? tBiogMain.TaskDesc : 10001;
		m_ChapterNumber.text = string.Format("{0}",MainToolkit.LookUpDictionary(txtDescID));
		int[] lvText  = tBiogMain.DescLV;
		// Fills only the shorter of the two lengths. For example, 5 DescLV entries and 3 labels
		// fill 3 labels, and any extra labels keep their old text.
		int len = lvText.Length <= m_Descs.Length ? lvText.Length:m_Descs.Length;
		for(int i=0;i<len;i++)
		{
			m_Descs[i].text = string.Format("{0}",MainToolkit.LookUpDictionary(lvText[i]));
		}

		GHelper.setSprite(m_BackGround,tBiogMain.Backimage);

		
	}

	void BiogDetailsCloseBtn_Click(GameObject go)
	{
		// Clears both the copy and the manager's biography, so later show calls find nothing until
		// a biography is set again.
		m_BioChoose = null;
		BiographyManager.GetInstance().m_Biography = null;
		m_BiogDetails.gameObject.SetActive(false);
		m_BiogList.gameObject.SetActive(true);
		UpdateBiographyList();
	}

	void FirstRewardBtn_Click(GameObject btn)
	{
		if(m_BioChoose == null)
		{
			return;
		}

        // If the first reward was already claimed (IsEnd), the click does nothing more than set
        // this number.
        m_RewardBoxNum = 1;
        //2 第一次完成
        if (!m_BioChoose.IsEnd)
        {
            // When eligible, the server is asked to grant the reward; otherwise the chests are
            // only previewed locally.
            if (m_BioChoose.HasReward || BiographyManager.GetInstance().IsInTheEnd(m_BioChoose.TaskID))
            {
                com.elvitix.mo.message.CSOperateBiography p = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSOperateBiography) as com.elvitix.mo.message.CSOperateBiography;
                p.TaskID = BiographyManager.GetInstance().m_Biography.TaskID;
                p.Type = (int)BiographyManager.OPType.OPTypeR_FirstComplete;
                MainToolkit.Net.Request(p, com.elvitix.mo.message.MessageID.SCOperateBiographyRet, onRewardEnd);
            }
            else
            {
                ShowChests(m_RewardBoxNum);
            }
        }
    }
    protected void onRewardEnd( int iErrorCode, object _data)
    {
		if(iErrorCode == 0)
		{
			
			//播动画
			TaskReward[] rewards = null;
			if(m_BioChoose == null)
			{
				return;
			}
			
            ElviTix.TableUtility.BiographyMain tBiogMain = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.BiographyMain>(m_BioChoose.TaskID);
			if(tBiogMain == null)
			{
				return;
			}

            // Any box number other than 1 or 2 shows nothing.
            if (m_RewardBoxNum == 1)
            {

                rewards = TaskReward.NewRewards(tBiogMain.NewTaskReward);
            }
            else if (m_RewardBoxNum == 2)
            {
                rewards = TaskReward.NewRewards(tBiogMain.TaskReward);
            }
            else
            {
                return;
            }
            if (rewards.Length > 0)
			{
				RewardDisplayWindow.showReward(rewards);
			}
		}

    }
    



    	

	void ShowChests( int iBoxNum  )
	{
		TaskReward[] rewards = null;
		if(m_BioChoose == null)
		{
			return;
		}

        ElviTix.TableUtility.BiographyMain tBiogMain = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.BiographyMain>(m_BioChoose.TaskID);
		if(tBiogMain == null)
		{
			return;
		}

        if (iBoxNum == 1)
        {

            rewards = TaskReward.NewRewards(tBiogMain.NewTaskReward);
        }
        else
        {
            rewards = TaskReward.NewRewards(tBiogMain.TaskReward);
        }

        

        if (rewards == null || rewards.Length == 0)
        {
            return ;
        }

        MainToolkit.TryMalloc( ref m_Rewards , rewards.Length);

        // Slot 0 is the template that empty slots are copied from.
        m_Rewards[0] = childrenTrans.transform.GetChild(0).GetComponent<ItemView>();

        for ( int i = 0 ; i < m_Rewards.Length ; i++)
        {
            if ( i < rewards.Length )
            {
                ItemView view = m_Rewards[i];

                if ( view == null )
                {
                    GameObject item = ComponentToolkit.Copy(m_Rewards[0].gameObject);

                    view = item.GetComponent<ItemView>();

                    m_Rewards[i] = view;
                }

                view.SetReward(rewards[i],false,true);

                view.gameObject.SetActive(true);
            }
            else
            {
                // Slots beyond the current reward count are hidden, so views left from a longer
                // earlier list stay out of sight.
                if ( m_Rewards[i] != null )
                {
                    m_Rewards[i].gameObject.SetActive(false);
                }
            }

        }


        m_RewardShow.gameObject.SetActive(true);

		TweenCtrl tw = m_RewardShow.GetComponent<TweenCtrl>();
		if(tw != null)
		{
			tw.Play(TweenCtrl.PlayMode.Plain);
		}
	
		m_RewardShowCloseBtn.gameObject.SetActive(true);
		m_RewardShowCloseBtn.OnClickHanlder = onRewardShowClick;

        childrenTrans.gameObject.SetActive(true);
        // The remap runs after the container is activated.
        childrenTrans.Remap();
    }
    

	void onRewardShowClick(GameObject go)
	{
		m_RewardShow.gameObject.SetActive(false);
	}


	void PerfectRewardBtn_Click(GameObject btn)
	{
		if(m_BioChoose == null)
		{
			return;
		}

        m_RewardBoxNum = 2;
        // Once the full reward is claimed (Reward true), the click does nothing more.
        if (!m_BioChoose.Reward)
        {
            // At 100 progress the reward is claimed from the server; below that only a preview is
            // shown.
            if (BiographyManager.GetInstance().BiographySchedule(m_BioChoose.TaskID) >= 100)
            {
                com.elvitix.mo.message.CSOperateBiography p = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSOperateBiography) as com.elvitix.mo.message.CSOperateBiography;
                p.TaskID = BiographyManager.GetInstance().m_Biography.TaskID;
                p.Type = (int)BiographyManager.OPType.OPTypeR_Complete;
                MainToolkit.Net.Request(p, com.elvitix.mo.message.MessageID.SCOperateBiographyRet, onRewardEnd );
            }
            else
            {
                 ShowChests(m_RewardBoxNum);
            }
        }

    }


	void OperationBtn_Click(GameObject btn)
	{
		// If a download window was shown, the operation stops here.
		if(DownloadWindow.showDownloadWindow(null))
		{
			return;
		}

        if (BiographyManager.GetInstance().IsInTheEnd(m_BioChoose.TaskID))
        {
            ShowSelect();
        }
        else
        {
            //新开启  玩法转场 比较生硬
            if (!BiographyManager.GetInstance().BiographyNewStart(BiographyManager.GetInstance().m_Biography.TaskID))
            {
                WindowManager.Instance.showWindow("LoadingWindow", true, "CT");
                LoadingWindow _window = WindowManager.Instance.findWindow("LoadingWindow") as LoadingWindow;

                if (_window != null)
                {
                    _window.isScene = false;
                    _window.duration = 1f;
                }
            }

            // The jump is deferred by 0.01 s through Invoke by method name, so renaming JumpBioWin
            // breaks it.
            Invoke("JumpBioWin", 0.01f);
        }
		
	}

    void JumpBioWin()
    {
        jumpToWindow("BiographyWindow", JumpType.popup, this);
    }

	public void ShowSelect()
	{
		// Fills the copy only when it is empty; an existing choice is kept.
		if(m_BioChoose == null)
		{
			m_BioChoose = BiographyManager.GetInstance().m_Biography;
		}

        

        ElviTix.TableUtility.BiographyMain tBiogMain = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.BiographyMain>(m_BioChoose.TaskID);

		if(tBiogMain == null)
		{
			return;
		}

		m_SelectDetails.gameObject.SetActive(true);
		m_SelectCloseBtn.OnClickHanlder = SelectCloseBtn_Click;
		for(int i=0;i<m_SelectItems.Length;i++)
		{	
			if(i < tBiogMain.BattleLine)
			{
				m_SelectItems[i].gameObject.SetActive(true);
				m_SelectItems[i].m_Label.text = string.Format("{0}%",BiographyManager.GetInstance().BiogEveryChapterSchedule(m_BioChoose.TaskID,i+1));
			}else
			{
				m_SelectItems[i].gameObject.SetActive(false);
			}
			m_SelectItems[i].OnClickHanlder = SelectItems_Click;

		}

	}

	void SelectCloseBtn_Click(GameObject go)
	{
		m_SelectDetails.gameObject.SetActive(false);
	}

	void SelectItems_Click(GameObject go)
	{
		for(int i=0;i<m_SelectItems.Length;i++)
		{
			if(m_SelectItems[i].gameObject == go)
			{
				// The line number is the button index plus one. If go matches no button,
				// m_ResetLine keeps its previous value.
				BiographyManager.GetInstance().m_ResetLine = i+1;
				break;
			}
		}
        if (BiographyManager.GetInstance().m_ResetLine >= 0 && BiographyManager.GetInstance().m_ResetLine <= m_SelectItems.Length)
        {
            com.elvitix.mo.message.CSOperateBiography p = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSOperateBiography) as com.elvitix.mo.message.CSOperateBiography;
            p.TaskID = BiographyManager.GetInstance().m_Biography.TaskID;
            p.Type = (int)BiographyManager.OPType.OPTypeR_Reset;
            p.Value = BiographyManager.GetInstance().m_ResetLine;
            MainToolkit.Net.Request(p, com.elvitix.mo.message.MessageID.SCOperateBiographyRet, OnResetOver);
        }
    }

    public void OnResetOver( int iErrorCode, object data )
    {
		if(iErrorCode == 0)
		{
            m_SelectDetails.gameObject.SetActive(true);
			// The local reset uses the same m_ResetLine that was sent in the request.
			BiographyManager.GetInstance().ResetBiography(BiographyManager.GetInstance().m_Biography.TaskID,BiographyManager.GetInstance().m_ResetLine);
			jumpToWindow("BiographyWindow", JumpType.popup, this);
		}
	}

    void BiographyShowOnClick(GameObject go)
    {
        ElviTix.Store.GameStore.OpenStore(20, JumpType.forward, 0);

    }

	void PlayedThroughOnClick(GameObject go)
	{

		if(m_BioChoose.IsEnd == false && (m_BioChoose.HasReward || BiographyManager.GetInstance().IsInTheEnd(m_BioChoose.TaskID)))
		{
			com.elvitix.mo.message.CSOperateBiography p = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSOperateBiography) as com.elvitix.mo.message.CSOperateBiography;
			p.TaskID = BiographyManager.GetInstance().m_Biography.TaskID;
			p.Type = (int)BiographyManager.OPType.OPTypeR_FirstComplete;
			MainToolkit.Net.Request(p, com.elvitix.mo.message.MessageID.SCOperateBiographyRet, onPlayedThroughEnd);
		}
		else
		{
			m_PlayedThrough.gameObject.SetActive(false);
		}
	}

    protected void onPlayedThroughEnd(int iErrorCode, object msg)
    {
		if(iErrorCode == 0)
		{
			// Without a TreasureDisplay under GetAwards nothing happens, and the GetAwards click
			// handler is not assigned.
			TreasureDisplay td = m_GetAwards.GetComponentInChildren<TreasureDisplay>();
			if(td != null)
			{
				//播动画
				TaskReward[] rewards = null;
				if(m_BioChoose == null)
				{
					return;
				}
				
	            ElviTix.TableUtility.BiographyMain tBiogMain = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.BiographyMain>(m_BioChoose.TaskID);
				if(tBiogMain == null)
				{
					return;
				}

	            rewards = TaskReward.NewRewards(tBiogMain.NewTaskReward);

	
				if(rewards.Length > 0)
				{
					// Moves input from the played-through panel to GetAwards, so the next tap
					// reaches GetAwardsOnClick.
					m_PlayedThrough.GetComponent<BoxCollider>().enabled = false;
					m_GetAwards.GetComponent<BoxCollider>().enabled = true;
					td.SetRewards(rewards,false);
                    td.StartShow(OpenRewardBox, BoxStateChanged, m_Collider, false);
                    td.OpenBox();
				}
			
				m_GetAwards.OnClickHanlder = GetAwardsOnClick;
				
			}
		}
	}
    
    
    /// <summary>
    /// Both box callbacks return true whatever the argument.
    /// </summary>
    bool OpenRewardBox(bool open)
    {
		return true;
    }

    bool BoxStateChanged(bool state)
    {
		return true;
    }

	void GetAwardsOnClick(GameObject go)
	{
		TreasureDisplay td = m_GetAwards.GetComponentInChildren<TreasureDisplay>();
		if(td != null)
		{
			td.StopShow();
			m_PlayedThrough.gameObject.SetActive(false);
		}
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
		// Hides the shared UI background whenever this window is disabled.
		if(GRoot.Instance.m_UIBg)
		{
			GRoot.Instance.m_UIBg.SetActive(false);
		}
	}

	void BiographyRuleOnClick(GameObject go)
	{
		// The panel is activated before its tween plays.
		m_Rule.gameObject.SetActive(true);
		TweenCtrl t = m_Rule.GetComponent<TweenCtrl>();
		if(t != null)
		{
			t.PlayForward();
		}
		
	}

}
