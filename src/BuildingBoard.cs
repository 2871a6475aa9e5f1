/*
 * Drives a panel for one gang building, switching between a normal group and an upgrade group with
 * a countdown and progress slider. SetBuilding stores the target and picks the view, and gang
 * events from SociatyManager pick it again when an upgrade starts or finishes. While the upgrade
 * view is on, Update refreshes the countdown once per second. The speed-up button opens a
 * confirmation, and m_inReq blocks new requests until a matching command result arrives.
 */
using UnityEngine;
using ElviTix.Sociaty;
using com.elvitix.mo.message;

/// <summary>
/// 建筑面板
/// </summary>
public class BuildingBoard : AutoBindMono {
	public Transform normalGrp;
	public Transform upgradeGrp;
	public UILabel lbLevel;
	public UILabel lbCountDn;
	public UISlider sldProg;
	public ButtonAgent btnUpgrade;
	public ButtonAgent btnSpeedup;
	public ButtonAgent btnCancel;

	private GangBuilding m_building;
	private bool m_inReq;
	private bool m_updStat;
	/// <summary>
	/// Seconds gathered since the last countdown refresh; TickUpgrade resets it to zero after each
	/// refresh.
	/// </summary>
	private float m_outCD;

	#region Life Cycle

	public void SetBuilding( GangBuilding _target )
	{
		m_building = _target;
		// A null target is still stored, so the tick and the speed-up handler stop acting on the
		// previous building.
		if ( _target == null )
			return;
		SetUpgradeStat( m_building.upgrading );
		if ( lbLevel )
			lbLevel.text = string.Format("{0}/{1}", _target.level, MainToolkit.ConstInteger(353) );
	} // end SetBuilding

	public void ManageMode( bool isManage )
	{
		if ( btnUpgrade )
			btnUpgrade.gameObject.SetActive( !isManage );
		if ( btnCancel )
			btnCancel.gameObject.SetActive( isManage );
	} // end ManageMode

	private void SetUpgradeStat( bool bUpgrade )
	{
		if ( normalGrp )
			normalGrp.gameObject.SetActive( bUpgrade == false );
		if ( upgradeGrp )
			upgradeGrp.gameObject.SetActive( bUpgrade);
		
		m_updStat = bUpgrade;
		if ( btnCancel )
			btnCancel.interactable = SociatyManager.Instance.mygang.curUpgBuild == null;
		UpdateUpgradeStat();
	} // end SetUpgradeStat

	private void Start(){
		if ( btnSpeedup )
			btnSpeedup.mClickCallback = Speedup_Click;
		if ( SociatyManager.Instance != null )
			SociatyManager.Instance.AddEventListener(Event_Any, GangEvent.none);
	} // end Start

	private void OnDestroy(){
		if ( SociatyManager.Instance != null )
			SociatyManager.Instance.RemoveEventListener(Event_Any, GangEvent.none);
	} // end OnDestroy

	#endregion 

	
	private void Update(){
		TickUpgrade();
	} // end Update


	private void Speedup_Click(GameObject go)
	{
		if ( m_inReq || m_building == null )
			return;
		SociatyGang gang = SociatyManager.Instance.mygang;
		if (gang.curUpgBuild == m_building )
		{
			MsgCenter.ShowMessage(147,ConfirmSpeedUp, "costDiam="+m_building.costDiam);
		}
	} // end Speedup_Click

	private bool ConfirmSpeedUp( int opt )
	{
		if ( opt == 1 )
		{
			GangMember oper = SociatyManager.Instance.me;
			GangBuilding obj = oper.gang.curUpgBuild;
			if ( obj == null )
				return true;
			if ( !oper.HasPermission(GangCMDID.speedup_upd ) )
			{
				MsgCenter.ShowMessageIgnoreSame(183);
				return true;
			}

			if ( (int)PlayerManager.GetInstance().diamond < obj.costDiam )
			{
				int lackAmount = obj.costDiam - (int)PlayerManager.GetInstance().diamond;
				PropShopWindow.BuyDiamond(lackAmount);
				return true;
			}

			m_inReq = SociatyManager.Instance.me.SpeedupUpgrade();
		}
		return true;
	} // end ConfirmSpeedUp

	private void Event_Any( GangEvent evt, object sender, params object[] args )
	{
	
		switch( evt )
		{
		case GangEvent.cmd_result:
			var ret = sender as GangCMD;
			if ( ret != null ){
				if ( ret.optorType == 6 || ret.optorType == 14 ){
					m_inReq = false;
				}
			}
			break;
		case GangEvent.gang_upgraded:
			if ( m_building != null ){
				// The label changes only when the upgraded building is this panel's own, compared
				// by reference, but the view state is refreshed for every upgrade event.
				if ( lbLevel && m_building == args[0] )
					lbLevel.text = string.Format("{0}/{1}", m_building.level, MainToolkit.ConstInteger(353) );
				SetUpgradeStat( m_building.upgrading );
			}
			break;
		case GangEvent.start_upgrade:
			if ( m_building != null )
				SetUpgradeStat( m_building.upgrading );
			break;
		}
	} // end Event_Any

	private void TickUpgrade(){
		if (  m_building == null || ! m_updStat )
			return;
		// Unscaled time keeps the countdown running whatever the time scale is; any excess over
		// one second is dropped on reset.
		m_outCD += Time.unscaledDeltaTime;
		if ( m_outCD >= 1.0f ){
			m_outCD = 0.0f;
			UpdateUpgradeStat();
		}
	} // end TickUpgrade

	private void UpdateUpgradeStat()
	{
		float leftTime = m_building.upgTimeLeft;
		if ( lbCountDn )
			lbCountDn.text = Strings.FormatTime(leftTime);
		if ( sldProg )
		{
			// Progress is one minus the remaining fraction: with 30 seconds left of 120 the slider
			// reads 1 - 0.25 = 0.75, clamped to 0..1.
			float factor = m_building.maxUpgTime <=0 ? 1.0f : Mathf.Clamp01(1.0f-leftTime/m_building.upgTotalTime);
			sldProg.value = factor;
		}
	} // end UpdateUpgradeStat
} // end BuildingBoard
