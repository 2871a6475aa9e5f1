/*
 * Shows a window of grave-field entries, one SocFBItem per grave, with a shared reset countdown
 * and a difficulty button. Start swaps the background music, binds each grid to its grave, and
 * subscribes to grave updates, gang events and two daily timed callbacks. OnDestroy removes those
 * subscriptions, and OnCloseThisClick restores the earlier music. Grave updates only mark a grid
 * for refresh, while Update redraws the countdown each second and, on the first opening, redirects
 * once to the description window.
 */
using UnityEngine;
using ElviTix.Sociaty;
using System.Collections;

public class CooperationFBWindow : WindowActor {
	[SerializeField]
	private string m_winName = "SocFB";
	public SocFBItem[] m_grids;
	public TreasureDisplay m_treasureDisplay;
	public ButtonAgent btnDifficulty;

	private bool m_isDirty;
	private int m_backMusicID;
	private object m_lastCD;
	private string m_cddesc;
	private bool m_cdOn;
	private float m_outCD;

	public override string WindowName { get { return m_winName;}}

	protected override void Start ()
	{
		base.Start ();
		if(AudioSystem.Instance.backgroundMusic != null)
			m_backMusicID = AudioSystem.Instance.backgroundMusic.info.BGMID;
		AudioSystem.Instance.play(55);
		if ( !UIStat.Instance.HasValue<bool>("gravefields.loaded") )
			GraveManager.Instance.SyncDatas();
		for ( int i = 0; i < m_grids.Length; ++i )
		{
			if ( m_grids[i] )
				m_grids[i].SetGrave( GraveManager.Instance.GetGrave(i+1), m_treasureDisplay );
		}
		if ( m_treasureDisplay )
			m_treasureDisplay.Init();
		if ( btnDifficulty ){
			btnDifficulty.mPreCallback = Difficulty_PreClick;
		}
		m_cddesc = Strings.LookUpDictionary(240394);
		UpdateCDTime();
		m_cdOn = true;
		GraveManager.Instance.EventDispatcher.AddEventListener(OnUpdateAtt, 0);
		
		// The stored flag is false only before the first opening, so the description redirect in
		// Update happens once per saved record.
		m_isDirty = !RecordManager.Get.pr.GetBoolean("graveField.isDirty",false);
		RecordManager.Get.pr.SetBoolean("graveField.isDirty", true);

		if ( SociatyManager.Instance != null )
			SociatyManager.Instance.AddEventListener(OnGaneEvent, GangEvent.none);
		
		// Seconds become hours of the day: with resetSeconds 18000 the button state refreshes at
		// about 4.83 h, ten minutes before reset, and again at 5.0 h.
		TimeManager.Instance.RegistAffairs("cp.graveReset.start", UpdateBtnState, TimeCycle.day, (GraveManager.Instance.resetSeconds-600) /3600.0f, true);
		TimeManager.Instance.RegistAffairs("cp.graveReset.end", UpdateBtnState, TimeCycle.day, GraveManager.Instance.resetSeconds /3600.0f, true);
	} // end Start

	private bool Difficulty_PreClick( GameObject go ){
		bool hasAut = SociatyManager.Instance.me.HasPermission(com.elvitix.mo.message.GangCMDID.reduce_grave_dif );
		if ( !hasAut ){
			MsgCenter.ShowMessageIgnoreSame(178);
		}
		// Returns true exactly when the member lacks the permission, after showing the refusal
		// message.
		return !hasAut;
	} // end Difficulty_PreClick


	protected override void OnDestroy()
	{
		base.OnDestroy();
		GraveManager.Instance.EventDispatcher.RemoveEventListener(OnUpdateAtt, 0);

		if ( SociatyManager.Instance != null )
			SociatyManager.Instance.RemoveEventListener(OnGaneEvent, GangEvent.none);
		TimeManager.Instance.UnRegistAffairs( "cp.graveReset.start" );
		TimeManager.Instance.UnRegistAffairs( "cp.graveReset.end" );
	} // end Destroy

	protected override bool OnWindowEvent( WindowEvent evt )
	{
		if ( evt == WindowEvent.onGainedFocus ){
			for ( int i = 0; i < m_grids.Length; ++i )
			{
				if ( m_grids[i] )
					m_grids[i].ResumeAnim();
			}	
		}
		// Runs for every window event, not only focus gain: a difficulty tween that has played
		// forward is triggered again through a simulated click.
		if ( btnDifficulty && btnDifficulty.m_Tween && btnDifficulty.m_Tween.GroupCount > 0 && btnDifficulty.m_Tween.CurPlayMode == TweenCtrl.PlayMode.forward ){
			btnDifficulty.DoBtnClick();
		}

		return true;
	} // end OnWindowEvent
	
	
	private void OnUpdateAtt(int evt, object sender, params object[] args)
	{
		GraveField field = sender as GraveField;
		if ( field == null )
			return;
		SocFBItem item = m_grids[field.id-1];
		if ( item )
			item.m_toUpdate = true;
	} // end OnUpdateAtt


	private void OnClick()
	{
		if( btnDifficulty && btnDifficulty.m_Tween && btnDifficulty.m_Tween.GroupCount > 0 && btnDifficulty.m_Tween.CurPlayMode == TweenCtrl.PlayMode.forward 
			&& !btnDifficulty.m_Tween.IsPlaying )
		{
			btnDifficulty.DoBtnClick();
		}
	} // end OnClick
	
	#region update

	private void UpdateCDTime()
	{
		object nTime = 0;
		// Up to 600 seconds, the countdown placeholder is filled with 0 instead of a formatted
		// time.
		if (GraveManager.Instance.resetCD > 600)
			nTime = Strings.FormatTime(GraveManager.Instance.resetCD);
		
		if (m_lastCD != nTime)
		{
			string str = Strings.DefaultComplateStr(m_cddesc, "CDTime", nTime);
			for (int i = 0; i < m_grids.Length; i++)
			{
				if (m_grids[i] && m_grids[i].m_CDMsg)
					m_grids[i].m_CDMsg.text = str;
			}
		}
		m_lastCD = nTime;
	} // end UpdateCDTime
	
	protected override void Update()
	{
		if (m_cdOn){
			// m_outCD starts at 0, so the first frame refreshes at once and later refreshes follow
			// about once per second.
			if ( m_outCD > 0f ){
				m_outCD-= Time.deltaTime;
			}else{
				m_outCD = 1.0f;
				UpdateCDTime();

			}
		}

		if ( m_isDirty ){
			m_isDirty = false;
			WindowActor.Stack.RedirectToWindow("SocFBDesc", JumpType.forward);
		}
	} // end Update

	private void OnGaneEvent( GangEvent evt, object sender, params object[] args )
	{
		if ( evt == GangEvent.quit_member ){
			if ( (args[0] as GangMember).hasQuit ){
				WindowActor.Stack.CloseWindowTotally("SocFBDesc");
				WindowActor.Stack.CloseWindowTotally("SocFBview");
				WindowActor.Stack.CloseWindowTotally(WindowName);
			}
		}
	} // end OnGaneEvent

	#endregion
	
	#region life cycle
	protected override bool OnCloseThisClick ()
	{
		if(m_backMusicID != 0)
			AudioSystem.Instance.play(m_backMusicID);
		return true;
	} // end OnCloseThisClick

	private void UpdateBtnState(){
		for ( int i = 0; i < m_grids.Length; ++i )
		{
			m_grids[i].UpdateFightBtnState();
		}
	} // end UpdateBtnState

	#endregion

} // end CooperationFBWindow
