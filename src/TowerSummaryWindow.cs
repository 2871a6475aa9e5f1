/*
 * A post-fight summary for the tower that plays either the win or the fail tween. On a win, the
 * floor number rolls up from 0 and the time rolls up to timeShow's whole seconds while a clock
 * sound plays. Then the new-record tween plays, and three seconds later OnClick returns to the
 * Main scene with TowerWindow queued to show. On a fail, OnClick runs 1.5 seconds after the tween
 * ends. The record check reads SkyPath values before NotifyFightResult passes on the result.
 */
using System.Collections;
using UnityEngine;
using ElviTix;

public class TowerSummaryWindow : WindowActor
{
	public const string id = "TowerSummaryWindow";
	public override string windowID { get { return id; }}

	public Transform m_Root;
	public Transform m_WordPosition;
	public Transform m_ResultPosition;	// 战斗结果 失败还是成功
	public Transform m_NewPosition;		// 新记录
	public float m_range_time = 1.0f;		// 每一个数字更新时间间隔
	public float m_range_interval = 0.02f;	// 
	public float m_max_time = 3.0f;		// 最长更新时间
	public UILabel m_TxtLevel;
	public UILabel m_TxtTime;
	public TweenCtrl mCtrlWin;
	public TweenCtrl mCtrlFail;
	public TweenCtrl mCtrlNewRecord;

	public static int nextLayer = 0;				// 通关后到达的层
	public static int timeShow = 0;					// (毫秒)要显示的时间 从Home游戏大厅外部传入
	private bool m_bShowLevelFinish = false;		// 楼层显示完成
	private static int m_iTimeCurShow = 0; 		// 当前时间
	private int m_iTimeCurOffset = 1;				// 每次增加的秒数
	private BoxCollider mCollider;
	private bool mNewHighestRecord = false;
    private bool clicked = false;
    private System.DateTime start_time;
    private System.DateTime finish_time;
    private AudioSystem.Audio clock;

	protected override void Start ()
	{ 
		clicked = false;
		m_WordPosition.gameObject.SetActive (false);
		base.Start ();
        // A new record means reaching a floor above the best, or the same floor in less time.
        // arrived + 1 is the floor reached by this fight.
        if (SkyPath.instance.highestArrived < SkyPath.instance.arrived + 1 ) {
            mNewHighestRecord = true;
        } else if (SkyPath.instance.highestArrived == SkyPath.instance.arrived + 1 && timeShow < SkyPath.instance.highestTime) {
            mNewHighestRecord = true;
        }
		
		if (SkyPath.instance!=null)
				SkyPath.instance.NotifyFightResult(DataManager.instance.userData.result, timeShow);
		
		// A collider that covers the screen stays off until the rollups finish.
		mCollider = gameObject.AddComponent<BoxCollider>();
		mCollider.size = new Vector3(1000,1000,0);

		mCollider.enabled = false;
		if (DataManager.instance.userData.result)
        {
            mCtrlWin.eventTween = onWin;
            mCtrlWin.Play(default(TweenCtrl.PlayMode));
        }
        else
        {
            mCtrlFail.eventTween = onFail;
            mCtrlFail.Play(default(TweenCtrl.PlayMode));
        }
	}

    void onWin(TweenCtrl.PlayMode dir, bool finish)
    {
        if (finish)
        {
            mCtrlWin.eventTween = null;
            StartCoroutine(ShowResultInfo());
        }
    }

    void onFail(TweenCtrl.PlayMode dir, bool finish)
    {
        if (finish)
        {
            mCtrlFail.eventTween = null;
            Invoke("OnClick", 1.5f);
        }
    }

	protected override void Update () 
	{
		// Ends the time rollup once the shown value reaches the rounded-up seconds. It stops the
		// clock sound and the repeating ShowTowerTime call, then lets ShowResultInfo continue.
		if (m_iTimeCurShow == Mathf.CeilToInt(timeShow / 1000f))
		{
			finish_time = System.DateTime.Now;
			m_iTimeCurShow = 0;
			if (clock != null) {
				clock.stop();
			}
			CancelInvoke("ShowTowerTime");
			m_bShowLevelFinish = true;
		}
	}
	
	IEnumerator ShowResultInfo()
	{
		m_bShowLevelFinish = false;
		yield return new WaitForSeconds(1.0f);
		m_WordPosition.gameObject.SetActive (true);
		StartCoroutine (ShowTowerLevel ());

		m_iTimeCurShow = 0;
		int showTime = Mathf.CeilToInt(timeShow / 1000f);//传过来的是整数，向上取整
		// The step grows by one second for every 200 seconds shown, so 450 seconds gives a step of
		// 3.
		m_iTimeCurOffset += showTime / 200;
        start_time = System.DateTime.Now;
	    clock = AudioSystem.mgr.play(214, null, type:AudioSystem.SwitchType.Fade);
		// The repeat interval spreads the rollup over about m_max_time seconds. For example, 3
		// seconds for 450 seconds with a step of 3 gives 0.02 seconds per tick over 150 ticks.
		InvokeRepeating("ShowTowerTime",0,m_max_time / showTime * m_iTimeCurOffset);

		while (!m_bShowLevelFinish)
			yield return null;

		if (mNewHighestRecord && mCtrlNewRecord != null)
			mCtrlNewRecord.Play(default(TweenCtrl.PlayMode));
		mCollider.enabled = true;
		Invoke("OnClick", 3f);
	}

	override protected bool OnCloseThisClick()
	{
		return false;
	}

	void OnClick()
	{
        // Keeps OnClick from running twice, such as a timed call arriving after an earlier one.
        if (clicked) return;
        clicked = true;

        GGameLogic.lastDoorID = 0;
		closeWindow();
        DataManager.instance.notify.addNotify(NotifyData.NotifyType.ShowWindow, TowerWindow.id, false);
        ActivityManager.instance.currentAID = ActivityManager.instance.towerId;
        SceneManager.instance.loadScene("Main");
	}
	
	//升级楼层数字滚动效果
	IEnumerator ShowTowerLevel() 
	{				
		int level = 0;
		int temp = (int)SkyPath.instance.arrived + 1;//结束层数比之前的层数多1，就是说之前在1层，会显示2层
		// Counts from 0 up to the reached floor inclusive, one step every m_range_interval
		// seconds.
		while (level <= temp)
		{
			m_TxtLevel.text =  level.ToString ();
			level++;
			yield return new WaitForSeconds(m_range_interval);
		}
	}
		
	//时间数字滚动效果
	private void ShowTowerTime ()
	{
		int finalTime = Mathf.CeilToInt(timeShow / 1000f);
		if (m_iTimeCurShow < finalTime)
		{
			m_iTimeCurShow += m_iTimeCurOffset;		//每（offset）秒为单位增加
			// Clamps any overshoot, so a step of 3 from 447 toward 449 shows 449. The value prints
			// as minutes and seconds, so 449 shows as 07:29.
			m_iTimeCurShow = m_iTimeCurShow <= finalTime ? m_iTimeCurShow : finalTime;
			m_TxtTime.text = string.Format("{0:D2}:{1:D2}", m_iTimeCurShow / 60, m_iTimeCurShow % 60);
		}
	}
}
