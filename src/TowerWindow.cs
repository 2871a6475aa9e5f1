/*
 * Builds and runs an interactive tower view from SkyPath stage data. Stones and role markers are
 * placed on a zigzag path and come from reusable pools. The view scrolls to the stage the self
 * player stands on, and the window drives the monster portrait roll, the VS effect, treasure
 * boxes, the rewards popup and the reset dialog. Start wires the popups and runs StartProcess,
 * which waits for SkyPath's full sync and then calls InitTowerWorld to size the scroll layer and
 * build one RoleInTowerWorld per stage; ShowTowerWorld fades the world in and hands control to
 * SelfInTowerWorld.ReadyStage. Each frame, Update ticks the monster roll, lets the self driver
 * decide whether to fight, dig up a box or climb, recycles stones that left the view and eases the
 * progress bar. SkyPath events come back through OnSkyPathEvent, and a reset ends in
 * ResetFinished, which rewinds the roles and the self driver.
 */
using UnityEngine;
using System.Collections;
using com.u1.slg.tower;
using ElviTix.Common;
using ElviTix.Manager;
using ElviTix.TableUtility;
using System.Collections.Generic;
using com.elvitix.mo.message;
using ElviTix.Store;

/// <summary>
/// Window actor registered under WindowName; the nested TowerRedirection routes jumps to it through
/// the window manager.
/// </summary>
public class TowerWindow : WindowActor
{
	public const string WindowName = "TowerWindow";
	// The window manager that help clicks and the redirection go through.
	static WindowManager mInstance { get { return WindowManager.Instance; } }
	public const string id = WindowName;
	public override string WindowClassName {
		get { return WindowName; }
	}
	
	public UILabel m_TxtTitle;
	
	public ButtonAgent m_BtnReset;
	public ButtonAgent m_BtnFight;
	public ButtonAgent m_BtnCharts;
	public ButtonAgent m_BtnShop;
	public ButtonAgent m_BtnHelp;
	
	public UIProgressBar m_StageProcessBar;
	public UILabel m_TxtMonsterGroupName;
	public UILabel m_TxtResetTimes;
	/// <summary>
	/// Scrolling world that holds every stone and role node; positions passed to it are local to
	/// its layer1, whose height InitTowerWorld derives from the stage count.
	/// </summary>
	public Fake3D m_TowerWorld;
	public UIWidget m_TowerBG;
	/// <summary>
	/// Template copied by GetStoneNode when the stone pool is empty; StartProcess deactivates it so
	/// the template itself never shows as a stage.
	/// </summary>
	public TowerNode m_TowerNode;
	/// <summary>
	/// Template copied for role drivers and the self player when the player pool is empty; also
	/// hidden in StartProcess, and its Size feeds the VS height and the slide offsets.
	/// </summary>
	public TowerNode m_PlayerNode;
	/// <summary>
	/// Portrait slots for the current monster group, paired by index with m_RollEffect in
	/// OnMonsterScrollProcess and with the node's heroes in the group setters.
	/// </summary>
	public Artascope[] m_MonsterArtascope;
	public FadeEffect[] m_RollEffect;	
	public UILabel m_MoneyNum;
	public TreasureDisplay m_TreasureDisplay;
	
	/// Space of bottom world bound and bottom node.
	public float m_BottomSpace;
	/// The vertical space between two nodes
	public float m_VSpace;
	/// <summary>
	/// Added, together with m_BottomSpace, to the tower height in InitTowerWorld, leaving room
	/// above the top stone.
	/// </summary>
	public float m_TopSpace;
	/// The horizon space between two nodes
	public float m_HSpace;
	/// monster flip rolling cycle
	public int cycle = 3;
	/// <summary>
	/// Acceleration, cruise and deceleration times handed to each Artascope.PhysicalRoate built in
	/// ChangeMonsterGroup.
	/// </summary>
	public float rollSpeedUpTime = 0.5f;
	public float rollAvgTime = 2f;
	public float rollSlowDownTime = 1f;
	/// <summary>
	/// Lower limit for portrait alpha during a roll, so a slot never fades completely while the
	/// roll effect plays over it.
	/// </summary>
	public float rollMinAlpha = 0.3f;
	/// <summary>
	/// Passed with 1 and the roll fraction to MainToolkit.FactorValue; a clamped result of zero
	/// hides that slot's roll effect.
	/// </summary>
	public float rollEmptyPercent = 0.3f;
	/// <summary>
	/// Extra node spacings added to the height of nodesBounds and of the editor gizmo. Because
	/// Bounds.size is changed around a fixed center, half of the extra height goes above the area
	/// and half below it, so stones just outside it are kept.
	/// </summary>
	public int m_PrepareNodeCount;
	
	/// <summary>
	/// Last flag applied by EnableUIEvent; FocusStage and ShowRewards also read it to decide
	/// whether dragging and the popup are allowed.
	/// </summary>
	private bool m_EnableUIEvent;
	
	// ==========
	
	public Popup m_RewardPopup;
	public ButtonAgent m_BtnCloseRewardPop;
	public MapChildrenTrans m_RewardMap;
	public UILabel m_RewardTitle;
	
	public Popup m_ResetDialog;
	public ButtonAgent m_ResetYes;
	public ButtonAgent m_ResetNo;
	public UIToggle m_ResetSkip;
	
	// =========
	
	private ActivityObject m_TowerAct;
	/// <summary>
	/// Stone per stage index, null where no stone is spawned; filled lazily by
	/// UpdateVisibleItemProcess and the activeStage setter.
	/// </summary>
	private TowerNodeStone[] m_TowerBlocks;
	/// <summary>
	/// Inactive stones waiting for reuse; RevokeNode appends and GetNode takes from the front.
	/// </summary>
	private LinkedList<TowerNode> m_PrepareStones = new LinkedList<TowerNode>();
	private RoleInTowerWorld[] m_Players;
	private LinkedList<TowerNode> m_PreparePlayers = new LinkedList<TowerNode>();
	/// <summary>
	/// Stage the view is focused on, or -1 when no stage is focused and the world may be dragged
	/// again.
	/// </summary>
	private int m_CurrentRollingIdx = -1;
	private ItemView[] m_RewardItems;
	
	private SelfInTowerWorld m_SelfDriver;
	private string[] m_TreasureBoxAssets;
	/// <summary>
	/// Highest stage up to which a shop tip is pending; -1 means none, and Update only checks
	/// values above 0.
	/// </summary>
	private int m_GoodsTipStage = -1;
	private int m_GoodsTipItem;
	private GameObject m_VsEffect;
	/// <summary>
	/// Stage the VS effect is attached to, -1 when none; ShowVS returns early when asked for the
	/// same stage again.
	/// </summary>
	private int m_VsIndex = -1;
	private bool m_focusable;
	/// <summary>
	/// Target fraction for the progress bar; Update moves the bar toward it instead of setting it
	/// at once.
	/// </summary>
	private float m_DefualtStageProcess;
	private int m_ActiveStage = -1;
	private bool m_Resetting;
	/// <summary>
	/// Node whose monster group the portraits show; it gates the fight button in EnableUIEvent and
	/// portrait clicks in MonsterSurface_Click.
	/// </summary>
	private SkyPath.SkyNode m_MonsterTarget;
	
	// =========
	
	private bool skipResetEffect {
		// False while no toggle is assigned, so the animated reset path is taken by default.
		get { return m_ResetSkip && m_ResetSkip.value; }
	}
	
	public int activeStage {
		get { return m_ActiveStage; }
		// Besides storing the stage, this spawns a stone for it at once if none exists, even off
		// screen. UpdateVisibleItemProcess skips the active stage when revoking, so that stone
		// stays until another stage becomes active.
		set {
			m_ActiveStage = value;
			if (m_ActiveStage >= 0 && !m_TowerBlocks[m_ActiveStage]) {
				Vector3 pos = NodePositionAt(m_ActiveStage);
				m_TowerBlocks[m_ActiveStage] = GetStoneNode() as TowerNodeStone;
				m_TowerBlocks[m_ActiveStage].gameObject.SetActive(true);
				m_TowerWorld.SetTransLocalPosition(m_TowerBlocks[m_ActiveStage].transform, pos);
				m_TowerBlocks[m_ActiveStage].node = SkyPath.instance[m_ActiveStage];
				// The win marker shows only on a stage that has a monster but whose role is no
				// longer an opponent, meaning it was killed.
				m_TowerBlocks[m_ActiveStage].SetWinVisible(!GetRole(m_ActiveStage).isMonster && SkyPath.instance[m_ActiveStage].hasMonster, false);
				m_Players[m_ActiveStage].ShowNode();
			}
		}
	}
	
	public TowerNode activeStone {
		// Null when no stage is active, and also null when the active stage's stone was never
		// spawned.
		get { return (m_ActiveStage < 0) ? null : m_TowerBlocks[m_ActiveStage]; }
	}
	
	/// <summary>
	/// Returns null before InitTowerWorld has built the role array; an out-of-range stage is not
	/// checked.
	/// </summary>
	public RoleInTowerWorld GetRole (int stage)
	{
		if (m_Players != null)
			return m_Players[stage];
		return null;
	}
	
	private TowerNode GetStoneNode ()
	{
		return GetNode(m_TowerNode, m_PrepareStones);
	}
	
	private void RevokeStoneNode (TowerNode node)
	{
		RevokeNode(node, m_PrepareStones);
	}
	
	private TowerNode GetPlayerNode ()
	{
		return GetNode(m_PlayerNode, m_PreparePlayers);
	}
	
	private void RevokePlayerNode (TowerNode node)
	{
		RevokeNode(node, m_PreparePlayers);
	}
	
	/// <summary>
	/// Reuses the oldest pooled node if there is one, otherwise copies the template. Callers
	/// activate and position the node themselves.
	/// </summary>
	private TowerNode GetNode (TowerNode template, LinkedList<TowerNode> pool)
	{
		if (pool.Count > 0) {
			TowerNode node = pool.First.Value;
			pool.RemoveFirst();
			return node;
		}
		GameObject obj = ComponentToolkit.Copy(template.gameObject);
		return obj.GetComponent<TowerNode>();
	}
	
	/// <summary>
	/// Deactivates the node and queues it at the back of the pool, so the pool hands nodes out in
	/// the order they were returned.
	/// </summary>
	private void RevokeNode (TowerNode node, LinkedList<TowerNode> pool)
	{
		node.gameObject.SetActive(false);
		pool.AddLast(node);
	}
	
	/// <summary>
	/// Attaches the VS effect to a stage. An effect already named for another stage is destroyed
	/// and loaded again with the new name. It is then raised by half the player node's height above
	/// the stage position, and the opponent's driver and the self driver get effect ids that
	/// DontShowVS later clears with -1.
	/// </summary>
	public void ShowVS (int index)
	{
		if (m_VsIndex == index)
			return;
		
		string vsName = "VS" + index;
		if (m_VsEffect && m_VsEffect.name != vsName) {
			DestroyImmediate(m_VsEffect, true);
			m_VsEffect = null;
			m_VsIndex = -1;
		}
		if (m_VsEffect == null) {
			m_VsEffect = ResManager.Instance.loadSync("Game/Effect/ui_tt_vs01", ResManager.ResideType.None);
			ComponentToolkit.ResetGameObj(m_VsEffect, m_TowerWorld.transform, vsName);
			m_VsIndex = index;
		}
		// update position
		Vector3 localPos = NodePositionAt(index);
		localPos.y += m_PlayerNode.Size.y * 0.5f;
		m_TowerWorld.SetTransLocalPosition(m_VsEffect.transform, localPos);
		
		RoleInTowerWorld other = GetRole(index);
		if (other != null && other.Driver != null)
			other.Driver.UpdateEffect(1086);
		
		m_SelfDriver.selfDriver.UpdateEffect(1084);
		
		AudioSystem.instance.play(186, null, AudioSystem.SwitchType.Fade, null);
	}
	
	/// <summary>
	/// Does nothing while no VS effect exists. It reads the opponent via m_VsIndex before clearing
	/// that index, so the right role's effect is reset.
	/// </summary>
	public void DontShowVS ()
	{
		if (m_VsEffect) {
			DestroyImmediate(m_VsEffect, true);
			m_VsEffect = null;
			
			RoleInTowerWorld other = GetRole(m_VsIndex);
			if (other != null && other.Driver != null)
				other.Driver.UpdateEffect(-1);
			
			if (m_SelfDriver != null && m_SelfDriver.selfDriver)
				m_SelfDriver.selfDriver.UpdateEffect(-1);
			
			m_VsIndex = -1;
		}
	}
	
	/// <summary>
	/// Declares the four named parameters the localized format string refers to, then fills the
	/// label. When no VIP level raises the reset count any further, nextSrt is 0 and nextVIP is -1.
	/// </summary>
	private void UpdateResetTimes ()
	{
		if (m_TxtResetTimes) {
			VipBase currentVip = HeroToolkit.player_vip;
			VipBase nextVip = SkyPath.FindNextVIP2RaiseResetTime(currentVip);
			
			UIParamsPool.paramsPool.Declare("restSrt", SkyPath.instance.restResetSRT);
			UIParamsPool.paramsPool.Declare("currentSrt", (currentVip != null) ? currentVip.skyResetTimes : 0);
			UIParamsPool.paramsPool.Declare("nextSrt", (nextVip != null) ? nextVip.skyResetTimes : 0);
			UIParamsPool.paramsPool.Declare("nextVIP", (nextVip != null) ? nextVip.level : -1);
			
			string fmt = Strings.LookUpDictionary(240237);
			m_TxtResetTimes.txtContent = Strings.DefaultComplateStr(fmt);
		}
	}
	
	/// <summary>
	/// Skips repeats of the same flag unless forceApply is set. Forcing matters because the fight
	/// and reset buttons also depend on m_MonsterTarget and SkyPath state, which can change while
	/// the flag stays the same; OnMonsterChanged forces true, and StartProcess and ResetConfirmed
	/// force false.
	/// </summary>
	private void EnableUIEvent (bool flag, bool forceApply = false)
	{
		if (!forceApply && flag == m_EnableUIEvent)
			return;
		
		m_EnableUIEvent = flag;
		
		if (m_BtnFight)
			m_BtnFight.EnableBtn = flag && m_MonsterTarget != null && m_MonsterTarget.isFightable;
		
		if (m_BtnReset)
			m_BtnReset.EnableBtn = flag && SkyPath.instance != null && SkyPath.instance.canReset;
		
		if (m_BtnCharts)
			m_BtnCharts.EnableBtn = flag;
		
		if (m_BtnShop)
			m_BtnShop.EnableBtn = flag;
		
		if (m_BtnHelp)
			m_BtnHelp.EnableBtn = flag;
		
		// drag
		LayeredViewport slideScroll = m_TowerWorld.scroll;
		if (slideScroll)
			slideScroll.enableting = flag;
	}
	
	/// <summary>
	/// Hides the reward popup and reset dialog and hooks their buttons before the coroutine starts,
	/// so those popups are ready even while tower data is still syncing.
	/// </summary>
	protected override void Start ()
	{
		base.Start();
		
		// ============
		
		if (m_RewardPopup)
			m_RewardPopup.gameObject.SetActive(false);
		
		if (m_BtnCloseRewardPop)
			m_BtnCloseRewardPop.clickEvent = CloseRewardPop_Click;
		
		if (m_ResetDialog) {
			m_ResetDialog.InactiveThis();
		}
		if (m_ResetYes) {
			m_ResetYes.clickEvent = ResetYes_Click;
		}
		if (m_ResetNo) {
			m_ResetNo.clickEvent = ResetNo_Click;
		}
		
		// start
		StartCoroutine(StartProcess());
	}
	
	/// <summary>
	/// Fixed setup order: UI events are disabled before the button handlers are attached, the
	/// progress bar is set from the stored record, and the world is built only after SkyPath
	/// reports a full sync. Portrait clicks are hooked and focusable becomes true only after
	/// InitTowerWorld has run.
	/// </summary>
	IEnumerator StartProcess ()
	{
		m_TowerAct = ActivityManager.mInstance.FindActivity(9);
		
		SkyPath.instance.SyncLadderInfo();
		
		// disable event
		EnableUIEvent(false, true);
		if (m_BtnFight)
			m_BtnFight.clickEvent = Fight_Click;
		
		if (m_BtnReset)
			m_BtnReset.clickEvent = Reset_Click;
		if (m_BtnCharts)
			m_BtnCharts.clickEvent = Charts_Click;
		if (m_BtnShop)
			m_BtnShop.clickEvent = Shop_Click;
		if (m_BtnHelp)
			m_BtnHelp.clickEvent = Help_Click;
		
		m_PlayerNode.gameObject.SetActive(false);
		m_TowerNode.gameObject.SetActive(false);
		// clear world alpha
		m_TowerWorld.panel.alpha = 0f;
		// init reward popup
		m_TreasureDisplay.Init(this);
		
		// init process bar at current stage
		int startStage = Mathf.Clamp((int)SkyPath.instance.currentRecord, 0, SkyPath.instance.onTowerStageCount);
		m_DefualtStageProcess = startStage / (float)SkyPath.instance.onTowerStageCount;
		if (m_StageProcessBar)
			m_StageProcessBar.value = m_DefualtStageProcess;
		
		// sync tower info
		while (!SkyPath.instance.isSyncFullInfo)
			yield return null;
		
		yield return null;
		
		UpdateResetTimes();
		InitTowerWorld();
		
		yield return null;
			
		for (int i = 0; i < m_MonsterArtascope.Length; i++)
			m_MonsterArtascope[i].EventOnSurfaceClick = MonsterSurface_Click;
		
		m_focusable = true;
	}
	
	public bool focusable {
		get { return m_focusable; }
	}
	
	private void UpdateTitle (SkyPath.SkyNode node)
	{
		if (m_TxtTitle) {
			// A null node empties the title; otherwise the localized format receives the node's
			// toStage written via Strings.ChineseNumber.
			m_TxtTitle.txtContent = (node != null) ? string.Format(Strings.LookUpDictionary(240238), Strings.ChineseNumber(node.toStage, false)) : string.Empty;
		}
	}
	
	/// <summary>
	/// m_LastCount keeps SkyPath's previous countOnTower before it is overwritten with nodeCount;
	/// SelfInTowerWorld.OnProcess treats stages from m_LastCount up to restageCount as dig-up
	/// stages. lastCurFloor is clamped to 0..restageCount and written back.
	/// </summary>
	private void InitTowerWorld ()
	{
		m_LastCount = SkyPath.instance.countOnTower;
		SkyPath.instance.countOnTower = (int)SkyPath.instance.nodeCount;
		int rectifyStage = Mathf.Clamp(SkyPath.instance.lastCurFloor, 0, SkyPath.instance.restageCount);
		SkyPath.instance.lastCurFloor = rectifyStage;
		
		if (m_MoneyNum) {
			m_MoneyNum.txtContent = GoodsManager.instance.GetCurrency(5).ToString();
		}
		
		// title
		UpdateTitle(SkyPath.instance.currentNode);
		
		int stages = SkyPath.instance.onTowerStageCount;
		// Example: 20 stages, m_VSpace 100, stone height 80, m_BottomSpace 40 and m_TopSpace 60
		// give 19 * 100 + 80 + 100 = 2080.
		float height = (stages - 1) * m_VSpace;
		height += m_TowerNode.Size.y;
		height += m_BottomSpace + m_TopSpace;
		
		// set tower height
		m_TowerWorld.layer1.height = Mathf.CeilToInt(height);
		LayeredViewport slideScroll = m_TowerWorld.scroll;
		if (slideScroll)
			slideScroll.ResetSlideSize(new Vector2(m_TowerWorld.layer1.width, m_TowerWorld.layer1.height), true);
		if (m_TowerBG)
			m_TowerBG.height = m_TowerWorld.layer1.height;
		
		// prepare roles
		MainToolkit.TryMalloc<RoleInTowerWorld>(ref m_Players, SkyPath.instance.onTowerStageCount, false);
		for (int i = 0; i < SkyPath.instance.onTowerStageCount; i++)
			m_Players[i] = new RoleInTowerWorld(this, SkyPath.instance[i], i >= (int)SkyPath.instance.currentRecord);
		
		// Stone slots are only allocated here; stones appear once UpdateVisibleItemProcess or
		// activeStage spawns them.
		MainToolkit.TryMalloc<TowerNodeStone>(ref m_TowerBlocks, SkyPath.instance.onTowerStageCount, false);
		
		// locate to bottom stage
		slideScroll.SpringPositionToScreen(BottomOffset(0), 0, new Vector2(0.5f, 0f), 0f);
		
		// The self player comes from the same pool as role drivers and is visible only when the
		// role at the rectified stage is still an opponent.
		PlayerInSkyPath self = GetPlayerNode() as PlayerInSkyPath;
		if (self) {
			self.name = "Self Player";
			self.gameObject.SetActive(m_Players[rectifyStage].isMonster);
			
			m_TowerWorld.SetTransLocalPosition(self.transform, NodePositionAt(SkyPath.instance.lastCurFloor));
			self.SetAsSelfPlayer();
			m_SelfDriver = new SelfInTowerWorld(this, self);
		}
		
		// Removed again in OnDestroy, so SkyPath stops calling back into a destroyed window.
		SkyPath.instance.EventOnSpkPathEvent.Add(OnSkyPathEvent);
		
		// show tower world
		StartCoroutine("ShowTowerWorld");
	}
	
	/// <summary>
	/// Alpha follows elapsed time, so the fade takes about one second. Until the first fade frame
	/// raises alpha above zero, UpdateVisibleItemProcess spawns nothing. After the fade, ReadyStage
	/// starts the self driver's per-frame logic.
	/// </summary>
	IEnumerator ShowTowerWorld ()
	{
		m_TowerWorld.scroll.SpringPositionToScreen(BottomOffset(SkyPath.instance.lastCurFloor), 0, new Vector2(0.5f, 0f), 0f);
		
		yield return null;
		
		float time = 0f;
		while (m_TowerWorld.panel.alpha < 1f) {
			time += Time.deltaTime;
			// fade tower
			m_TowerWorld.panel.alpha = Mathf.Clamp01(1f * time);
			
			yield return null;
		}
		
		m_EnterSlideScrollUpdate = true;
		
		// start
		m_SelfDriver.ReadyStage(SkyPath.instance.lastCurFloor);
	}
	
	/// <summary>
	/// Set to true once the fade-in ends.
	/// </summary>
	private bool m_EnterSlideScrollUpdate;
	private bool enterSlideScrollUpdate {
		get { return m_EnterSlideScrollUpdate; }
	}
	
	/// <summary>
	/// Stone center for a stage in world-layer coordinates: even stages sit at -m_HSpace and odd
	/// stages at +m_HSpace, rising by m_VSpace per stage. Example: height 2080, pivot y 0.5, bottom
	/// space 40, stone height 80 and m_VSpace 100 give stage 3 a y of -1040 + 40 + 40 + 300 = -660,
	/// on the right side.
	/// </summary>
	public Vector3 NodePositionAt (int stage)
	{
		Vector3 pos = Vector3.zero;
		pos.y = -m_TowerWorld.layer1.height * m_TowerWorld.layer1.pivotOffset.y + m_BottomSpace + m_TowerNode.Size.y * 0.5f + stage * m_VSpace;
		pos.x = (stage % 2 != 0) ? m_HSpace : -m_HSpace;
		
		return pos;
	}
	
	/// <summary>
	/// Editor-only outline of the area nodesBounds computes, drawn in the tower world's space.
	/// </summary>
	void OnDrawGizmosSelected ()
	{
		if (!m_TowerWorld)
			return;
		
		Bounds bd = m_TowerWorld.layer1Bounds;
		if (m_PrepareNodeCount > 0) {
			Vector3 sz = bd.size;
			sz.y += m_PrepareNodeCount * m_VSpace;
			bd.size = sz;
		}
		
		Gizmos.color = Color.blue;
		Gizmos.matrix = m_TowerWorld.transform.localToWorldMatrix;
		Gizmos.DrawWireCube(bd.center, bd.size);
	}
	
	private Bounds nodesBounds {
		get {
			Bounds bd = m_TowerWorld.layer1Bounds;
			if (m_PrepareNodeCount > 0) {
				Vector3 sz = bd.size;
				sz.y += m_PrepareNodeCount * m_VSpace;
				bd.size = sz;
			}
			return bd;
		}
	}
	
	/// <summary>
	/// Overlap test of a node's rectangle, shifted by node.center and half its Size, against the
	/// bounds. An edge that only touches the bounds counts as not visible because the comparisons
	/// use &lt;= and &gt;=.
	/// </summary>
	private bool IsNodeVisibleInBounds (Vector2 nodeCenter, TowerNode node, Bounds bounds)
	{
		Vector2 min = bounds.min;
		Vector2 max = bounds.max;
		Vector2 atLocalPos = nodeCenter + node.center;
		Vector2 targetSize = node.Size * 0.5f;
		
		if (atLocalPos.x + targetSize.x <= min.x || atLocalPos.x - targetSize.x >= max.x ||
			atLocalPos.y + targetSize.y <= min.y || atLocalPos.y - targetSize.y >= max.y)
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// World position the scroll springs to so that a stage sits near the bottom of the clip area.
	/// Example: height 2080, m_VSpace 100, bottom 40 and clip height (w in NGUI's x, y, width,
	/// height region) 600: stage 3 gives 300 - 40 - 1040 = -780, which is kept; stage 19 gives 820,
	/// but ymax = min(1040, 1420) = 1040 and the pivot drops to 440 so the window stays inside the
	/// top.
	/// </summary>
	public Vector3 BottomOffset (int stage)
	{
		int stageIndex = stage;
		float pivot = stageIndex * m_VSpace;
		pivot -= m_BottomSpace;
		float half = m_TowerWorld.layer1.height * 0.5f;
		pivot -= half;
		
		if (pivot < -half) {
			pivot = -half;
		}
		
		// the offset must ensure bounds of suitcase overlap with window
		Vector4 pd = m_TowerWorld.panel.baseClipRegion;
		float ymax = Mathf.Min(m_TowerWorld.layer1.height * 0.5f, pivot + pd.w);
		pivot = Mathf.Min(ymax - pd.w, pivot);
		
		Vector3 localPos = new Vector3(0f, pivot);
		localPos = m_TowerWorld.transform.localToWorldMatrix.MultiplyPoint(localPos);
		return localPos;
	}
	
	/// <summary>
	/// Same clamp as BottomOffset. It then asks the panel for the offset that would keep a
	/// stone-wide box from the pivot up to ymax inside its clip area, drops the horizontal part and
	/// returns the panel's local position plus that offset.
	/// </summary>
	public Vector3 BottomPosition (int stage)
	{
		int stageIndex = stage;
		float pivot = stageIndex * m_VSpace;
		pivot -= m_BottomSpace;
		float half = m_TowerWorld.layer1.height * 0.5f;
		pivot -= half;
		
		if (pivot < -half) {
			pivot = -half;
		}
		
		// the offset must ensure bounds of suitcase overlap with window
		Vector4 pd = m_TowerWorld.panel.baseClipRegion;
		float ymax = Mathf.Min(m_TowerWorld.layer1.height * 0.5f, pivot + pd.w);
		pivot = Mathf.Min(ymax - pd.w, pivot);
		
		Vector2 vmin = new Vector2(-m_TowerNode.Size.x * 0.5f, pivot);
		Vector2 vmax = new Vector2(vmin.x + m_TowerNode.Size.x, ymax);
		Vector3 suitcaseAreaOffset = m_TowerWorld.panel.CalculateConstrainOffset(vmin, vmax);
		
		suitcaseAreaOffset.x = 0f;
		Vector3 nodeTarget = m_TowerWorld.panel.gameObject.transform.localPosition + suitcaseAreaOffset;
		
		return nodeTarget;
	}
	
	public void SpringItemToBottom (int stage, float speed)
	{
		// Uses BottomOffset as the spring target with a fixed strength of 1000.
		Vector3 target = BottomOffset(stage);
		m_TowerWorld.scroll.SpringPositionToScreen(target, 0, new Vector2(0.5f, 0f), 1000f);
	}
	
	public bool IsActive {
		// False while the user drags the tower, which holds back the self player's moves in
		// OnProcess and the stage-0 climb.
		get { return !m_TowerWorld.scroll.isDragging; }
	}
	
	/// <summary>
	/// Per-frame order: role hooks, monster roll visuals, self-player logic, stone recycling,
	/// progress bar, shop tip.
	/// </summary>
	protected override void Update ()
	{
		OnRoleProcess();
		OnMonsterScrollProcess();
		
		if (m_SelfDriver != null)
			m_SelfDriver.OnProcess();
		
		UpdateVisibleItemProcess();
		
		if (m_StageProcessBar && m_StageProcessBar.value != m_DefualtStageProcess) {
			// Moves the bar at most 0.5 per second toward its target without overshooting; from
			// 0.35 to 0.40 takes 0.1 s.
			float delta = Mathf.Min(0.5f * Time.deltaTime, Mathf.Abs(m_DefualtStageProcess - m_StageProcessBar.value));
			if (m_StageProcessBar.value > m_DefualtStageProcess) {
				delta = -delta;
			}
			m_StageProcessBar.value += delta;
		}
		
		// The shop tip waits until no treasure display or message box is showing. It is retried on
		// later frames while CheckGoodsTip returns true, and cleared once it returns false.
		if (m_GoodsTipStage > 0 && !m_TreasureDisplay.isShowing && MsgCenter.showCount == 0) {
			if (!CheckGoodsTip(m_GoodsTipStage))
				m_GoodsTipStage = -1;
		}
	}
	
	public bool IsNodeVisible (int stage)
	{
		Vector3 pos = NodePositionAt(stage);
		return IsNodeVisibleInBounds(pos, m_TowerNode, nodesBounds);
	}
	
	/// <summary>
	/// Two passes. The first revokes stones and role drivers of stages outside nodesBounds, except
	/// the active stage, and records the first visible stage and one past the last visible stage.
	/// The second spawns stones for visible stages that lack one. With nothing visible, both ends
	/// stay -1 and the second loop does not run.
	/// </summary>
	private void UpdateVisibleItemProcess ()
	{
		//udpate visible items while dragging
		if (m_TowerBlocks == null || m_TowerBlocks.Length == 0 || m_TowerWorld.panel.alpha == 0f)
			return;
		
		Bounds viewArea = nodesBounds;
		
		int stageBegin = -1;
		int stageEnd = -1;
		
		for (int stage = 0; stage < SkyPath.instance.onTowerStageCount; stage++) {
			Vector3 pos = NodePositionAt(stage);
			bool isVisible = IsNodeVisibleInBounds(pos, m_TowerNode, viewArea);
			
			if (isVisible) {
				stageBegin = stageBegin == -1 ? stage : stageBegin;
				stageEnd = stage + 1;
			} else {
				if (m_TowerBlocks[stage] && stage != activeStage) {
					m_TowerBlocks[stage].node = null;
					RevokeStoneNode(m_TowerBlocks[stage]);
					m_Players[stage].RevokeNode();
					m_TowerBlocks[stage] = null;
				}
			}
		}
		
		for (int i = stageBegin; i < stageEnd; i++) {
			Vector3 pos = NodePositionAt(i);
			if (!m_TowerBlocks[i]) {
				m_TowerBlocks[i] = GetStoneNode() as TowerNodeStone;
				m_TowerBlocks[i].gameObject.SetActive(true);
				m_TowerWorld.SetTransLocalPosition(m_TowerBlocks[i].transform, pos);
				m_TowerBlocks[i].node = SkyPath.instance[i];
				m_TowerBlocks[i].SetWinVisible(!GetRole(i).isMonster && SkyPath.instance[i].hasMonster, false);
				
				m_Players[i].ShowNode();
			}
		}
	}
	
	/// <summary>
	/// Ticks each role's per-frame hook once the roles exist.
	/// </summary>
	private void OnRoleProcess ()
	{
		if (m_Players == null)
			return;
		
		for (int i = 0; i < m_Players.Length; i++)
			m_Players [i].OnUpdate();
	}
	
	/// <summary>
	/// Roll-finished state of the previous frame; it starts true so the first frame does not count
	/// as the end of a roll.
	/// </summary>
	private bool emptyShowing = true;
	
	/// <summary>
	/// A slot counts as rolling while its Artascope controller is a PhysicalRoate, and its fraction
	/// is the angle turned over the target angle. Portrait alpha is max(rollMinAlpha, 1 -
	/// fraction); for example, a fraction of 0.8 gives max(0.3, 0.2) = 0.3. On the frame all rolls
	/// have ended after some were running, the group name is shown with its tween and the self
	/// driver is notified.
	/// </summary>
	private void OnMonsterScrollProcess ()
	{
		bool rollFinish = true;
		if (m_RollEffect != null) {
			for (int i = 0; i < m_RollEffect.Length; i++) {
				Artascope.PhysicalRoate roll = (i >= m_MonsterArtascope.Length || !m_MonsterArtascope[i]) ? null : m_MonsterArtascope[i].controller as Artascope.PhysicalRoate;
				if (roll != null)
					rollFinish = false;
				
				float percent = (roll != null) ? roll.curTotalAngle / roll.targetTotalAngle : 0f;
				percent = Mathf.Clamp01(MainToolkit.FactorValue(rollEmptyPercent, 1f, percent));
				if (m_RollEffect[i]) {
					bool show = percent != 0f;
					if (m_RollEffect[i].gameObject.activeSelf != show) {
						m_RollEffect[i].gameObject.SetActive(show);
					}
					if (show) {
						m_RollEffect[i].percentFactor = percent;
					}
					
					float alpha = Mathf.Max(rollMinAlpha, 1f - percent);
					if (m_MonsterArtascope [i]) {
						m_MonsterArtascope[i].alpha = alpha;
					}
				}
			}
		}
		
		if (!emptyShowing) {
			if (rollFinish && m_TxtMonsterGroupName) {
				m_TxtMonsterGroupName.gameObject.SetActive(rollFinish);
				
				TweenCtrl anim = m_TxtMonsterGroupName.GetComponent<TweenCtrl>();
				if (anim) {
					anim.PlayForward();
				}
			}
		}
		
		if (!emptyShowing) {
			if (rollFinish)
				m_SelfDriver.OnMonsterChanged(m_MonsterTarget.stage);
		}
		
		emptyShowing = rollFinish;
	}
	
	/// <summary>
	/// Shows a monster group at once, without a roll. Each slot's front surface gets the hero's
	/// head, or a placeholder head when the slot has no hero, plus a level box when a hero exists.
	/// An empty group leaves the portraits unchanged. The self driver is notified directly, since
	/// no roll end will do it.
	/// </summary>
	private void SetMonsterGroup (int toStage)
	{
		SkyPath.SkyNode node = SkyPath.instance.GetNode(toStage);
		m_MonsterTarget = node;
		
		if (node == null)
			return;
		
		if (!node.emptyMonsterGroup) {
			HeroStruct[] heros = node.heros;
			for (int i = 0; i < m_MonsterArtascope.Length; i++) {
				bool check = (heros != null) && i < heros.Length;
				
				m_MonsterArtascope[i].ResetSurfaceFront();
				int index = m_MonsterArtascope[i].frontIndex;
				
				ArtascopeSurface roll = m_MonsterArtascope[i].SurfaceAt(index);
				string headIconSprName = !check ? "heroheads.xman" : heros[i].headSprName;
				GHelper.setSprite(roll.m_Sprite, headIconSprName);
				if (roll.m_Sprite2) {
					if (check) {
						GHelper.setSprite(roll.m_Sprite2, Formatter.ReflectLevelBoxSpr(node.monsterGroup.levels[i], false));
					}
				}
			}
			
			if (m_TxtMonsterGroupName) {
				m_TxtMonsterGroupName.txtContent = node.nameOfGroup;
				m_TxtMonsterGroupName.gameObject.SetActive(true);
			}
		}
		
		m_SelfDriver.OnMonsterChanged(m_MonsterTarget.stage);
	}
	
	/// <summary>
	/// Animated group change. For each slot, a random surface that is not currently in front is
	/// chosen and given the new sprite: the hero head, a box icon for an empty group, or a
	/// placeholder when there are no heroes. When heroes exist but the slot has none, the surface
	/// is left as it is. The rest of the Artascope then gets random sprites.
	/// </summary>
	private void ChangeMonsterGroup (int toStage, bool playSound)
	{
		// set monster group
		SkyPath.SkyNode node = SkyPath.instance.GetNode(toStage);
		m_MonsterTarget = node;
		
		if (node == null)
			return;
		
		HeroStruct[] heros = node.heros;
		for (int i = 0; i < m_MonsterArtascope.Length; i++) {
			bool check = node.emptyMonsterGroup || (heros != null && i < heros.Length);
			
			m_MonsterArtascope[i].ResetSurfaceFront();
			int mask = 0;
			List<int> candidates = new List<int>();
			for (int k = m_MonsterArtascope[i].length - 1; k >= 0; k--) {
				if (!m_MonsterArtascope[i].IsFrontSurface(k)) {
					candidates.Add(k);
				}
			}
			int index = candidates[Random.Range(0, candidates.Count)]; // End value is exclusive
			candidates.Remove(index);
			
			ArtascopeSurface roll = m_MonsterArtascope[i].SurfaceAt(index);
			if (check) {
				string headIconSprName = (!node.emptyMonsterGroup) ? heros[i].headSprName : "itemicons0.chengzhuanglibaoda";
				GHelper.setSprite(roll.m_Sprite, headIconSprName);
				if (roll.m_Sprite2) {
					GHelper.setSprite(roll.m_Sprite2, Formatter.ReflectLevelBoxSpr(node.monsterGroup.levels[i], false));
				}
				// The chosen surface's bit, wrapped to 0..31, is passed to SetSameAtlasWith and
				// RandomSurfaceSprite.
				mask |= 1 << (index & 31);
			} else if (heros == null) {
				GHelper.setSprite(roll.m_Sprite, "heroheads.xman");
				mask |= 1 << (index & 31);
			}
			
			if (!node.emptyMonsterGroup) {
				m_MonsterArtascope[i].SetSameAtlasWith(index, playSound, mask);
			}
			m_MonsterArtascope[i].RandomSurfaceSprite(playSound, mask);
			
			// Total turn is the angle that brings the chosen surface to the front plus cycle full
			// turns; with cycle 3 and a 90-degree delta the slot turns 1170 degrees.
			float deltaAngle = m_MonsterArtascope[i].DeltaAngleToFront(index, 1);
			m_MonsterArtascope[i].StartRotate(new Artascope.PhysicalRoate(deltaAngle + 360f * cycle,
						rollSpeedUpTime, rollAvgTime, rollSlowDownTime));
		}
		
		if (m_TxtMonsterGroupName) {
			m_TxtMonsterGroupName.txtContent = node.nameOfGroup;
			// The name is filled in now but hidden until OnMonsterScrollProcess sees the roll end.
			m_TxtMonsterGroupName.gameObject.SetActive(false);
		}
		
		AudioSystem.instance.play(187, null, AudioSystem.SwitchType.Fade, null);
	}
	
	/// <summary>
	/// First surface that is not in front, or 0 when every surface counts as front.
	/// </summary>
	private int GetAnyBackSurfaceIndex (Artascope artascope)
	{
		for (int i = 0; i < artascope.length; i++) {
			if (!artascope.IsFrontSurface(i))
				return i;
		}
		return 0;
	}
	
	/// <summary>
	/// Reacts to SkyPath notifications: reset starts the reset flow, getReward refreshes the
	/// on-tower count and currency label, and synced refreshes the reset-times text.
	/// </summary>
	private void OnSkyPathEvent (SkyPath.SkyEvent ev, object param)
	{
		switch (ev) 
		{
		case SkyPath.SkyEvent.reset:
		{
			m_Resetting = true;
			
			// Both values take nodeCount here, so no stage falls in the m_LastCount..restageCount
			// dig-up range right after a reset.
			m_LastCount = (int)SkyPath.instance.nodeCount;
			SkyPath.instance.countOnTower = (int)SkyPath.instance.nodeCount;
			
			// update reset times
			UpdateResetTimes();
			
			// hide vs
			if ((MyInt)SkyPath.instance.lastCurFloor != SkyPath.instance.currentRecord) {
				DontShowVS();
			}
			
			// With the skip toggle on, ResetFinished runs at once with no effect object; otherwise
			// ResetTowerEffect calls it when the effect completes.
			if (skipResetEffect) {
				ResetFinished(null);
			} else {
				ResetTowerEffect.Display(transform, SkyPath.instance.restageCount, ResetFinished);
			}
			
			if (m_MoneyNum) {
				m_MoneyNum.txtContent = GoodsManager.instance.GetCurrency(5).ToString();
			}
		}
			break;
		case SkyPath.SkyEvent.getReward:
		{
			SkyPath.instance.countOnTower = (int)SkyPath.instance.nodeCount;
			
			// update money
			if (m_MoneyNum) {
				m_MoneyNum.txtContent = GoodsManager.instance.GetCurrency(5).ToString();
			}
		}
			break;
		case SkyPath.SkyEvent.synced:
		{
			UpdateResetTimes();
		}
			break;
		}
	}
	
	/// <summary>
	/// With the reset effect, lastCurFloor goes back to 0 and every stage from 0 up is rewound.
	/// With the skip toggle on, only stages from currentRecord up are rewound, and the stage
	/// rewards of passed stages below it are merged and shown. Example: a skip with a record of 6
	/// rewinds stages 6 and up and collects rewards from passed stages 0 to 5.
	/// </summary>
	private void ResetFinished (GameObject effect)
	{
		m_Resetting = false;
		
		// Clears any pause left by a shop tip or an open box, so the self driver can move again
		// after the reset.
		m_SelfDriver.focusMonsterPolicy = false;
		
		if (m_TreasureDisplay.isShowing) {
			m_TreasureDisplay.StopShow();
		}
		if (effect) {
			Object.Destroy(effect);
		}
		
		// reset current stage
		if (!skipResetEffect)
			SkyPath.instance.lastCurFloor = 0;
		UpdateTitle(SkyPath.instance.currentNode);
		
		// revoke node
		int recordLine = (!skipResetEffect) ? 0 : (int)SkyPath.instance.currentRecord;
		if (m_TowerBlocks != null) {
			for (int i = recordLine; i < m_TowerBlocks.Length; i++) {
				if (m_TowerBlocks[i]) {
					m_TowerBlocks[i].SetWinVisible(false, false);
				}
			}
		}
		if (m_Players != null) {
			for (int i = recordLine; i < m_Players.Length; i++) {
				m_Players[i].Reset();
			}
		}
		
		if (m_SelfDriver != null)
			m_SelfDriver.Reset();
		
		// show reward
		if (skipResetEffect) {
			List<TaskReward> allRewards = new List<TaskReward>();
			for (int l = 0; l < recordLine; l++) {
				SkyPath.SkyNode node = SkyPath.instance[l];
				if (!node.passed)
					continue;
				
				TaskReward[] normalReward = node.stageReward;
				if (normalReward != null) {
					for (int j = 0; j < normalReward.Length; j++) {
						AppendReward(allRewards, normalReward[j]);
					}
				}
			}
			if (allRewards.Count > 0) {
				for (int i = 0; i < allRewards.Count; i++) {
					TaskManager.ShowHasReward(allRewards[i]);
				}
			}
		}
	}
	
	/// <summary>
	/// Rewards with a uniqueID are listed as they are. Others are offered to existing entries from
	/// the newest backward and dropped once TaskReward.TryCombieReward accepts one; if none does, a
	/// copy is appended.
	/// </summary>
	private void AppendReward (List<TaskReward> list, TaskReward reward)
	{
		if (reward == null)
			return;
		
		if (!string.IsNullOrEmpty(reward.uniqueID)) {
			list.Add(reward);
			return;
		}
		
		for (int i = list.Count - 1; i >= 0; i--) {
			TaskReward cand = list [i];
			if (TaskReward.TryCombieReward(cand, reward))
				return;
		}
		// A copy is listed, so a later merge does not change the stage's own reward.
		list.Add(reward.CloneRaw());
	}
	
	public RoleInTowerWorld player {
		// Role and stone of the focused stage; both are null when no stage is focused, and
		// playerStone is also null if that stone is not spawned.
		get { return (m_CurrentRollingIdx < 0) ? null : m_Players[m_CurrentRollingIdx]; }
	}
	
	public TowerNodeStone playerStone {
		get { return (m_CurrentRollingIdx < 0) ? null : m_TowerBlocks[m_CurrentRollingIdx]; }
	}
	
	public int currentRollingIdx {
		get { return m_CurrentRollingIdx; }
	}
	public bool isRolling {
		get { return m_CurrentRollingIdx >= 0; }
	}
	
	/// <summary>
	/// Ignored when the stage is already focused. Dragging is allowed only with no focused stage
	/// and UI events enabled; -1 releases focus without scrolling, any other stage scrolls the view
	/// to it.
	/// </summary>
	public void FocusStage (int stage, float speed = 5f)
	{
		if (m_CurrentRollingIdx == stage)
			return;
		
		m_CurrentRollingIdx = stage;
		m_TowerWorld.scroll.enableting = (m_CurrentRollingIdx < 0 && m_EnableUIEvent);
		
		if (m_CurrentRollingIdx >= 0) {
			SpringItemToBottom(m_CurrentRollingIdx, speed);
		}
	}
	
	/// <summary>
	/// Called when the self player arrives. On the restage stage or a treasure node, the monster
	/// group is shown at once if that stage is the last floor or already passed, and rolled in
	/// otherwise; the title follows. The progress bar target becomes stage / stage count, clamped.
	/// </summary>
	private void OnReachStage (int stage)
	{
		SkyPath.SkyNode node = SkyPath.instance.GetNode(stage);
		
		if (stage == SkyPath.instance.restageCount || (node != null && node.isTreasureNode)) {
			if (stage == SkyPath.instance.lastCurFloor || node.passed) {
				SetMonsterGroup(stage);
			} else {
				ChangeMonsterGroup(stage, false);
			}
			
			UpdateTitle(SkyPath.instance.GetNode(stage));
		}
		
		int clampStage = Mathf.Clamp(stage, 0, SkyPath.instance.onTowerStageCount);
		m_DefualtStageProcess = clampStage / (float)SkyPath.instance.onTowerStageCount;
		
		node = SkyPath.instance.additionalNode;
		if (node == null || node.hasMonster) {
			// Example: a record of 8 raises the pending tip stage to at least 7 when there is no
			// additional node or it has a monster.
			m_GoodsTipStage = Mathf.Max(m_GoodsTipStage, (int)SkyPath.instance.currentRecord - 1);
		}
	}
	
	/// <summary>
	/// toStages and goodsGroupID are parallel arrays. The first stage match returns true even if
	/// the group or goods are missing, in which case goods stays null; otherwise the goods are the
	/// group's first id.
	/// </summary>
	private bool UseTipGoods (TableTowerShop genre, int stageOrder, out GoodsObject goods)
	{
		if (genre == null) {
			goods = null;
			return false;
		}
		
		goods = null;
		for (int i = 0; i < genre.toStages.Length; i++) {
			if (genre.toStages[i] == stageOrder) {
				ShopGroup sg = TableManager.GetInstance().GetData<ShopGroup>(genre.goodsGroupID[i]);
				if (sg != null) {
					goods = GoodsManager.instance.FindGoods(sg.ids[0]);
				}
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// The shop row comes from the week index mod 4, with 0 mapped to 4, so rows 1 to 4 rotate:
	/// week 8 uses row 4 and week 9 uses row 1. Stages up to the given one are scanned for the
	/// first untriggered stage with tip goods, and the stage where the scan stopped is marked
	/// triggered. The result is false only when the row or a node is missing; otherwise Update
	/// retries on a later frame.
	/// </summary>
	private bool CheckGoodsTip (int stage)
	{
		SkyPath.SkyNode node = null;
		int cycle = MoDateUtil.GetCurWeekIdx() % 4;
		if (cycle == 0) {
			cycle = 4;
		}
		TableTowerShop startShop = TableManager.GetInstance().GetData<TableTowerShop>(cycle);
		GoodsObject goods = null;
		
		if (startShop == null) {
			return false;
		}
		
		int upperBound = Mathf.Min(SkyPath.instance.onTowerStageCount, stage + 1);
		for (int i = 0; i < upperBound; i++) {
			node = SkyPath.instance.GetNode(i);
			if (node == null)
				break;
			
			if (!node.bonusTriggered && UseTipGoods(startShop, node.toStage, out goods)) {
				break;
			}
		}
		if (node == null) {
			return false;
		}
		node.bonusTriggered = true;
		
		if (goods == null || !goods.isExchangeable) {
			return true;
		}
		
		// The first item subtype is used as a Compose key, and that Compose's heroID gives the
		// hero whose rarity icon the tip shows.
		Compose hero = TableManager.GetInstance().GetData<Compose>(goods.itemInfo.itemSubType[0]);
		HeroBase heroData = (hero != null) ? TableManager.GetInstance().GetData<HeroBase>(hero.heroID) : null;
		if (heroData == null) {
			return true;
		}
		
		m_GoodsTipItem = goods.shopGroup.genre;
		UIParamsPool.paramsPool.Declare("itemIcon", goods.itemIcon);
		UIParamsPool.paramsPool.Declare("rarity", Formatter.ReflectRarityIcon(heroData.rarity));
		MsgCenter.ShowMessage(112, GoodsTipConfirmed);
		// Holds the self player in place while the tip is open; GoodsTipConfirmed releases it.
		m_SelfDriver.focusMonsterPolicy = true;
		
		return true;
	}
	private bool GoodsTipConfirmed (int idx)
	{
		// Result 1 opens the store at the goods' shop genre saved by CheckGoodsTip; any other
		// result only releases the hold.
		if (idx == 1) {
			GameStore.OpenStore(m_GoodsTipItem, JumpType.forward, 0);
		}
		m_SelfDriver.focusMonsterPolicy = false;
		
		return false;
	}
	
	/// <summary>
	/// Finds the stage index of a spawned stone by reference, or -1 when it is not in the stone
	/// array.
	/// </summary>
	public int FindStoneIndex (TowerNodeStone stone)
	{
		if (m_TowerBlocks != null) {
			for (int i = 0; i < m_TowerBlocks.Length; i++) {
				if (stone == m_TowerBlocks [i])
					return i;
			}
		}
		return -1;
	}
	
	// =======
	
	public void ShowRewards (SkyPath.SkyNode node)
	{
		// Ignored while UI events are off or the popup is already open. Item views are reused,
		// extra ones are copied from slot 0, and slots beyond the reward count are hidden before
		// the map is laid out again.
		if (node == null || !m_EnableUIEvent || m_RewardPopup.gameObject.activeSelf)
			return;
		
		TaskReward[] rewards = node.normalRewards;
		if (rewards == null || rewards.Length == 0)
			return;
		
		// infuse data
		MainToolkit.TryMalloc<ItemView>(ref m_RewardItems, rewards.Length, false);
		// Slot 0 is taken from the map's first child on each call and is the source that extra
		// slots are copied from.
		m_RewardItems[0] = m_RewardMap.transform.GetChild(0).GetComponent<ItemView>();
		for (int i = 0; i < m_RewardItems.Length; i++) {
			if (i < rewards.Length) {
				ItemView item = m_RewardItems[i];
				if (!item) {
					GameObject obj = ComponentToolkit.Copy(m_RewardItems[0].gameObject);
					item = obj.GetComponent<ItemView>();
					m_RewardItems[i] = item;
				}
				item.SetReward(rewards[i], false, true);
				item.gameObject.SetActive(true);
			} else if (m_RewardItems[i]) {
				m_RewardItems[i].gameObject.SetActive(false);
			}
		}
		m_RewardMap.Remap();
		
		// show popup
		if (m_RewardTitle) {
			m_RewardTitle.txtContent = string.Format(Strings.LookUpDictionary(240645), node.toStage);
		}
		
		UIResize anim = m_RewardMap.GetComponent<UIResize>();
		if (anim) {
			anim.isDirty = true;
		}
		
		m_RewardPopup.ActiveThis(false);
	}
	
	private void CloseRewardPop_Click (GameObject obj)
	{
		m_RewardPopup.InactiveThis();
	}
	
	/// <summary>
	/// Stage whose box is open, or -1; ShowBox opens one box at a time and OpenBoxTrigger clears
	/// this when the display closes.
	/// </summary>
	private int m_OpeningBox = -1;
	private void ShowBox (int stage)
	{
		if (m_OpeningBox >= 0 || stage < 0 || stage >= SkyPath.instance.onTowerStageCount)
			return;
		
		m_OpeningBox = stage;
		
		Object box = TreasureBoxPrefab(SkyPath.instance.GetNode(m_OpeningBox).boxIdx);
		m_TreasureDisplay.StartShow(OpenBoxTrigger, null, box as GameObject, true, (m_SelfDriver.selfDriver == null) ? null : m_SelfDriver.selfDriver.transform);
	}
	
	private bool OpenBoxTrigger (bool btnEvent)
	{
		// prepare rewards
		if (btnEvent) {
			SkyPath.SkyNode node = SkyPath.instance[m_OpeningBox];
			// A stage that is not passed gets one reward list, its normal rewards. A passed stage
			// gets two, with the monster rewards first and the normal rewards last.
			TaskReward[][] rewards = new TaskReward[!node.passed ? 1 : 2][];
			rewards [rewards.Length - 1] = node.normalRewards;
			if (rewards.Length > 1)
				rewards [0] = node.hateMonsterRewards;
			
			m_TreasureDisplay.SetRewards(rewards, true);
		} else {
			// A non-button trigger is taken as the box closing: movement resumes and another box
			// may open.
			m_SelfDriver.focusMonsterPolicy = false;
			m_OpeningBox = -1;
		}
		return true;
	}
	
	public Object TreasureBoxPrefab (int boxIcon)
	{
		// Asset names are cached per box icon in an array sized through TryMalloc to boxIcon + 10.
		// A missing table row returns null without caching.
		MainToolkit.TryMalloc<string>(ref m_TreasureBoxAssets, boxIcon + 10, false);
		if (string.IsNullOrEmpty(m_TreasureBoxAssets[boxIcon])) {
			ItemGroupSpecial ig = TableManager.GetInstance().GetDataByKey(typeof(ItemGroupSpecial), boxIcon) as ItemGroupSpecial;
			if (ig == null)
				return null;
			m_TreasureBoxAssets[boxIcon] = ig.Description;
		}
		return ResManager.Instance.loadAssetSync(m_TreasureBoxAssets[boxIcon], ResManager.ResideType.InView);
	}
	
	public Object StoneEffectPrefab (SkyPath.SkyNode foe)
	{
		return null;
	}
	
	private void Fight_Click (GameObject obj)
	{
		// Fights only through SkyPath's additional node, and only when it reports it is fightable.
		if (SkyPath.instance.additionalNode!=null && SkyPath.instance.additionalNode.isFightable)
			SkyPath.instance.additionalNode.StartFight(null, null);
	}
	
	private void Reset_Click (GameObject obj)
	{
		if (SkyPath.instance!=null && SkyPath.instance.canReset) {
			// Uses the in-window dialog when assigned, otherwise a message box that calls
			// ResetConfirmed with its result.
			if (m_ResetDialog) {
				m_ResetDialog.ActiveThis(false);
			} else {
				MsgCenter.ShowMessage(92, ResetConfirmed);
			}
		} else {
			MsgCenter.ShowMessage(316);
		}
	}
	private void ResetYes_Click (GameObject obj)
	{
		// Passes 1, the same value a confirming message box gives, so both dialogs go through the
		// same path.
		ResetConfirmed(1);
		if (m_ResetDialog) {
			m_ResetDialog.InactiveThis();
		}
	}
	private void ResetNo_Click (GameObject obj)
	{
		if (m_ResetDialog) {
			m_ResetDialog.InactiveThis();
		}
	}
	private bool ResetConfirmed (int result)
	{
		// UI events are turned off only when SkyPath accepts the reset; OnMonsterChanged turns
		// them back on later.
		if (result == 1 && SkyPath.instance.Reset()) {
			// disable event
			EnableUIEvent(false, true);
		}
		return false;
	}
	
	private void Charts_Click (GameObject obj)
	{
		ChartsMainWindow.OpenSelectCharts(RankMethod.rank_ladder);
	}
	
	private void Shop_Click (GameObject obj)
	{
		// Opens the store configured on the activity found in StartProcess; nothing happens if
		// that activity was not found.
		if (m_TowerAct != null) {
			GameStore.OpenStore(m_TowerAct.config.storeType, JumpType.forward, 0);
		}
	}
	
	private void Help_Click (GameObject obj)
	{
		mInstance.JumpToWindow("TowerHelp", JumpType.forward, this, obj);
	}
	
	private void MonsterSurface_Click (GameObject obj)
	{
		// Clicks on an empty group are ignored. The slot is found by matching the clicked object's
		// parent to a portrait transform, and slots past the hero count are ignored too.
		if (m_MonsterTarget == null || m_MonsterTarget.emptyMonsterGroup)
			return;
		
		int idx = -1;
		for (int i = 0; i < m_MonsterArtascope.Length; i++) {
			if (obj.transform.parent == m_MonsterArtascope[i].transform) {
				idx = i;
				break;
			}
		}
		if (idx == -1 || idx >= m_MonsterTarget.heros.Length)
			return;
		
		HeroInfoPopWindow.ShowHeroInfo(m_MonsterTarget.heros [idx], JumpType.forward, this, obj);
	}
	
	protected override void OnDestroy ()
	{
		// Unsubscribes from SkyPath and saves its state before dropping references and emptying
		// the pools.
		if (SkyPath.instance != null) {
			SkyPath.instance.EventOnSpkPathEvent.Remove(OnSkyPathEvent);
			SkyPath.instance.SaveToLocalMachine(true);
		}
		
		m_TowerAct = null;
		m_TowerBlocks = null;
		m_Players = null;
		
		m_PrepareStones.Clear();
		m_PreparePlayers.Clear();
		
		m_SelfDriver = null;
		
		if (m_TreasureDisplay.m_BoxEffect != null) {
			m_TreasureDisplay.m_BoxEffect.stop();
		}
		
		base.OnDestroy();
	}
	
	/// container of role and node in tower world
	public class RoleInTowerWorld
	{
		private TowerWindow m_Host;
		private SkyPath.SkyNode m_Node;
		private Effect deadEffect;
		private PlayerInSkyPath m_Driver;
		private Vector3 m_InitPos;
		private Vector4 m_ClickablePadding;
		private bool m_LocalDriverEnable;
		private bool m_ShowIcon;
		
		/// <summary>
		/// The initial position comes from the node's stage. The clickable padding packs the player
		/// template's center into x and y and its size into z and w. playable becomes the flag
		/// isMonster reports, where true means the stage is still to be beaten.
		/// </summary>
		public RoleInTowerWorld (TowerWindow window, SkyPath.SkyNode node, bool playable)
		{
			m_Host = window;
			m_Node = node;
			m_InitPos = window.NodePositionAt(m_Node.stage);
			m_ClickablePadding = new Vector4(m_Host.m_PlayerNode.center.x, m_Host.m_PlayerNode.center.y, m_Host.m_PlayerNode.Size.x, m_Host.m_PlayerNode.Size.y);
			m_LocalDriverEnable = playable;
		}
		
		public SkyPath.SkyNode node {
			get { return m_Node; }
		}
		public PlayerInSkyPath Driver {
			get { return m_Driver; }
		}
		public int stage {
			get { return m_Node.stage; }
		}
		public Vector3 localPos2D {
			get { 
				// Reads the spawned driver's position when there is one, and the stored position
				// otherwise.
				return (!m_Driver) ? m_InitPos : m_Host.m_TowerWorld.TransLocalPosition(m_Driver.transform);
			}
			set {
				if (m_InitPos == value)
					return;
				m_InitPos = value;
				
				if (m_Driver && m_Host) {
					m_Host.m_TowerWorld.SetTransLocalPosition(m_Driver.transform, m_InitPos);
				}
			}
		}
		
		/// <summary>
		/// Makes the role an opponent again at its stage position, respawning its driver if the
		/// stage is visible, and glides an existing driver back. Roles above stage 0 also drop
		/// their icon.
		/// </summary>
		public void Reset ()
		{
			m_LocalDriverEnable = true;
			m_InitPos = m_Host.NodePositionAt(stage);
			
			if (m_Host.IsNodeVisible(stage)) {
				ShowNode();
			}
			
			if (m_Driver) {
				m_Driver.controller.StopSinAnimation();
				m_Driver.SetTargetPosition(m_InitPos, 0.3f, 0.2f);
				m_Driver.SetNode(m_Node, m_Node.passed, false);
			} else {
				OnUpdate();
			}
			
			if (stage > 0) {
				ShowIcon(false);
			}
		}
		
		// @return true to final position, otherwise false
		public bool CloseToPosition (Vector3 worldTarget, float time = 0.3f, float threshold = 0.2f)
		{
			Vector3 oldPos = localPos2D;
			Vector3 newPos = Vector3.Lerp(oldPos, worldTarget, time);
			if (Vector3.Distance(newPos, worldTarget) < threshold) {
				newPos = worldTarget;
				localPos2D = newPos;
				return true;
			}
			
			localPos2D = newPos;
			return false;
		}
		
		public bool isMonster {
			get { return m_LocalDriverEnable; }
		}
		
		/// <summary>
		/// Marks the role defeated. If a driver is spawned and the node has a monster, the win
		/// marker animates in, the death effect plays, and each dead controller starts with its
		/// rotation target mirrored to the side of the tower the role is on. If the node has no
		/// monster, the driver is switched to the passed display and the stone's first reward is
		/// refreshed.
		/// </summary>
		public void Kill ()
		{
			m_LocalDriverEnable = false;
			
			if (m_Driver && node.hasMonster) {
				
				if (m_Host.m_TowerBlocks[stage]) {
					m_Host.m_TowerBlocks[stage].SetWinVisible(true, true);
				}
				
				deadEffect = EffectManager.instance.play(1063, null, m_Driver.gameObject, null, null, 0);
				
				TowerNode.Controller[] deadActions = m_Driver.GetControllers(new SampleStrFilter("dead", false));
				 if (deadActions != null && deadActions.Length > 0) {
					for (int i = 0; i < deadActions.Length; i++) {
						deadActions [i].Reset();
						
						if (deadActions [i].type == TowerNode.AnimType.rotation) {
							deadActions [i].target.x = (localPos2D.x < 0f) ? -Mathf.Abs(deadActions [i].target.x) : Mathf.Abs(deadActions [i].target.x);
						}
						
						bool found = deadActions [i].Init();
						if (found) {
							deadActions [i].ActiveIt = true;
						}
					}
				}
			} else if (m_Driver) {
				m_Driver.SetNode(m_Node, true, true);
				
				if (m_Host.m_TowerBlocks[stage]) {
					m_Host.m_TowerBlocks[stage].UpdateFirstReward();
				}
			}
		}
		
		public Bounds clickablePanel {
			get {
				// Click area centered on the stored position plus the template center offset,
				// sized to the template.
				Vector3 center = new Vector3(m_InitPos.x + m_ClickablePadding.x, m_InitPos.y + m_ClickablePadding.y);
				Vector3 size = new Vector3(m_ClickablePadding.z, m_ClickablePadding.w);
				return new Bounds(center, size);
			}
		}
		
		/// <summary>
		/// Acts only when the flag actually changes, a driver exists and the node is not passed.
		/// The icon shows for stages below lastCurFloor or when requested, and an empty group's
		/// driver is glided back to its stage position.
		/// </summary>
		public void ShowIcon (bool show)
		{
			bool current = m_ShowIcon;
			m_ShowIcon = show;
			if (m_Driver && m_ShowIcon ^ current && !m_Node.passed) {
				m_Driver.SetNode(m_Node, stage < SkyPath.instance.lastCurFloor || m_ShowIcon, !isMonster);
				if (m_Node.emptyMonsterGroup) {
					m_Driver.SetTargetPosition(m_Host.NodePositionAt(stage), 0.3f, 0.2f);
				}
			}
		}
		
		/// <summary>
		/// Spawns a driver only for opponents or empty groups that lack one. The driver's rotation
		/// and scale are reset so a reused pooled node carries nothing over, and any effect is
		/// cleared unless this stage is the current record.
		/// </summary>
		public void ShowNode ()
		{
			if (!m_Driver) {
				if (isMonster || m_Node.emptyMonsterGroup) {
					m_Driver = m_Host.GetPlayerNode() as PlayerInSkyPath;
					if (m_Node.passed) {
						m_Driver.SetNode(m_Node, true, !isMonster);
					} else {
						m_Driver.SetNode(m_Node, stage < SkyPath.instance.lastCurFloor || m_ShowIcon, !isMonster);
					}
					
					m_Driver.gameObject.SetActive(true);
					m_Driver.gameObject.name = "R" + stage;
					m_Driver.transform.localRotation = Quaternion.identity;
					m_Host.m_TowerWorld.SetTransLocalScale(m_Driver.transform, Vector3.one);
					m_Host.m_TowerWorld.SetTransLocalPosition(m_Driver.transform, m_InitPos);
					
					if ((MyInt)stage != SkyPath.instance.currentRecord)
						m_Driver.UpdateEffect(-1);
				}
			}
		}
		
		/// <summary>
		/// Destroys the death effect, detaches the node and returns the driver to the player pool.
		/// </summary>
		public void RevokeNode ()
		{
			if (deadEffect != null) {
				DestroyImmediate(deadEffect.effectObject, true);
				deadEffect = null;
			}
			
			if (m_Driver) {
				m_Driver.gameObject.name = "_";
				m_Driver.node = null;
				
				m_Host.RevokePlayerNode(m_Driver);
				m_Driver = null;
			}
		}
		
		public void OnUpdate ()
		{
		}
	}
	
	/// container of player in tower world
	public class SelfInTowerWorld
	{
		private TowerWindow m_Host;
		private PlayerInSkyPath m_SelfDriver;
		/// <summary>
		/// True once the player has arrived at a stage, and set back to false when a step up or
		/// down begins; OnProcess acts on the current stage only while it is set.
		/// </summary>
		private bool move;
		/// <summary>
		/// One-shot flag for the first frame at a stage, used to start the VS, the slide or the box
		/// logic once.
		/// </summary>
		private bool stageReached;
		/// <summary>
		/// Requests that the next OnDigUpTreasure frame open the treasure for the current stage.
		/// </summary>
		private bool onTable;
		private Vector3 target;
		/// <summary>
		/// Spots beside the stone where the self player and the opponent face off; both are
		/// computed whenever the player arrives at or targets an opponent stage.
		/// </summary>
		private Vector3 slideLeftTarget;
		private Vector3 slideRightTarget;
		private bool pauseMove;
		private int m_SelectedStage = -1;
		
		public SelfInTowerWorld (TowerWindow host, PlayerInSkyPath defaultSelf)
		{
			m_Host = host;
			m_SelfDriver = defaultSelf;
		}
		
		public PlayerInSkyPath selfDriver {
			get { return m_SelfDriver; }
		}
		
		public int currentStage {
			get { return m_SelectedStage; }
		}
		
		public bool focusMonsterPolicy {
			get { return pauseMove; }
			set { pauseMove = value; }
		}
		
		public Vector3 Position {
			get { return m_SelfDriver.transform.localPosition; }
		}
		
		/// <summary>
		/// First placement after the fade: the player snaps to the stage, the view focuses on it,
		/// its stone is activated and arrival runs at once. On a defeated empty-group stage the
		/// self player is hidden.
		/// </summary>
		public void ReadyStage (int stage)
		{
			m_SelectedStage = stage;
			Vector3 local = m_Host.NodePositionAt(m_SelectedStage);
			m_Host.m_TowerWorld.SetTransLocalPosition(m_SelfDriver.transform, local);
			
			RoleInTowerWorld role = m_Host.GetRole(stage);
			m_Host.FocusStage(stage);
			
			target = m_Host.NodePositionAt(stage);
			
			m_Host.activeStage = stage;
			
			OnReachStage();
			
			if (role.isMonster) {
				SkyPath.SkyNode node = SkyPath.instance [stage];
				if (node.hasMonster) {
					// Example: a player width of 100 gives an offset of 70. On a left stage at x =
					// -150, the self target is -80, toward the center, and the opponent target is
					// -220, outward.
					float offset = m_Host.m_PlayerNode.Size.x * 0.5f + 20f;
					slideLeftTarget = target;
					slideLeftTarget.x += (slideLeftTarget.x < 0f) ? offset : -offset;
					slideRightTarget = target;
					slideRightTarget.x += (slideRightTarget.x < 0f) ? -offset : offset;					
				}
			} else if (role.node.emptyMonsterGroup) {
				m_SelfDriver.gameObject.SetActive(false);
			}
		}
		
		/// <summary>
		/// Stops movement and targets stage 0, or currentRecord when the reset effect is skipped.
		/// Arrival runs here only if the player already stands on that stage; otherwise OnProcess
		/// walks there once the scroll settles.
		/// </summary>
		public void Reset ()
		{
			m_Host.DontShowVS();
			
			move = false;
			
			int stage = !m_Host.skipResetEffect ? 0 : (int)SkyPath.instance.currentRecord;
			
			m_Host.FocusStage(stage);
			
			target = m_Host.NodePositionAt(stage);
			
			m_Host.activeStage = stage;
			
			if (SkyPath.instance [stage].hasMonster) {
				float offset = m_Host.m_PlayerNode.Size.x * 0.5f + 20f;
				slideLeftTarget = target;
				slideLeftTarget.x += (target.x < 0f) ? offset : -offset;
				slideRightTarget = target;
				slideRightTarget.x += (target.x < 0f) ? -offset : offset;
			}
			
			if (stage == m_SelectedStage) {
				OnReachStage();
			}
		}
		
		/// <summary>
		/// Acts only at rest and below the top stage. The next stone is activated only if that
		/// stage is still an opponent. The position controller filtered as jump is used when the
		/// next stage is the current record, and the one filtered as reset otherwise.
		/// </summary>
		private void StageUp ()
		{
			if (m_SelectedStage >= SkyPath.instance.onTowerStageCount - 1 || !move)
				return;
			
			m_SelfDriver.gameObject.SetActive(true);
			
			move = false;
			int stage = m_SelectedStage + 1;
			
			RoleInTowerWorld role = m_Host.GetRole(stage);
			m_Host.FocusStage(stage);
			
			target = m_Host.NodePositionAt(stage);
			if (role.isMonster) {
				m_Host.activeStage = stage;
				float offset = m_Host.m_PlayerNode.Size.x * 0.5f + 20f;
				slideLeftTarget = target;
				slideLeftTarget.x += (slideLeftTarget.x < 0f) ? offset : -offset;
				slideRightTarget = target;
				slideRightTarget.x += (slideRightTarget.x < 0f) ? -offset : offset;
				
			}
			
			TowerNode.Controller tranCtrl = m_SelfDriver.GetController(TowerNode.AnimType.position, new SampleStrFilter(((MyInt)stage != SkyPath.instance.currentRecord) ? "reset" : "jump", false));
			if (tranCtrl != null) {
				tranCtrl.Reset();
				tranCtrl.target = target;
				bool found = tranCtrl.Init();
				if (found) {
					tranCtrl.ActiveIt = true;
				}
			}
			
			m_Host.DontShowVS();
		}
		
		/// <summary>
		/// Returns false without moving when the player is not at rest.
		/// </summary>
		public bool StageDown (int stage)
		{
			if (!move)
				return false;
			
			move = false;
			
			m_Host.FocusStage(stage);
			
			target = m_Host.NodePositionAt(stage);
			m_Host.activeStage = stage;
			
			RoleInTowerWorld role = m_Host.GetRole(stage);
			if (role.isMonster && role.node.hasMonster) {
				float offset = m_Host.m_PlayerNode.Size.x * 0.5f + 20f;
				slideLeftTarget = target;
				slideLeftTarget.x += (target.x < 0f) ? offset : -offset;
				slideRightTarget = target;
				slideRightTarget.x += (target.x < 0f) ? -offset : offset;
			}
			
			if (stage == m_SelectedStage) {
				OnReachStage();
			}
			return true;
		}

		/// <summary>
		/// At rest, the current stage is a dig-up stage if its group is empty or it lies in
		/// m_LastCount..restageCount, and a challenge otherwise. While the focus points at another
		/// stage and the view is not dragged, the player glides toward it until it touches that
		/// stage's opponent or arrives, then takes it as the current stage.
		/// </summary>
		public void OnProcess ()
		{
			if (move) {
				RoleInTowerWorld current = m_Host.GetRole(m_SelectedStage);
				// click anywhere
				if (current.node.emptyMonsterGroup || (current.node.stage >= m_Host.m_LastCount && current.node.stage < SkyPath.instance.restageCount)) {
					OnDigUpTreasure(current);
				} else {
					OnChallengeMonster(current);
				}
			} else if (m_Host.currentRollingIdx != m_SelectedStage && m_Host.isRolling) {
				if (m_Host.IsActive) {
					if (InCollision(m_Host.GetRole(m_Host.currentRollingIdx)) ||
						m_SelfDriver.CloseToPosition(target, 0.3f, 0.2f)) {
						m_SelectedStage = m_Host.currentRollingIdx;
						m_SelfDriver.DisableController(null);
						OnReachStage();
					}
				}
			}
		}
		
		private bool InCollision (RoleInTowerWorld target)
		{
			// Only spawned, undefeated, non-empty opponents can be touched; the overlap is judged
			// with a 0.7 factor.
			if (!target.Driver|| !target.isMonster || target.node.emptyMonsterGroup)
				return false;
			
			Bounds thisBounds = m_SelfDriver.clickablePanel;
			Bounds targetBounds = target.Driver.clickablePanel;
			
			return MainToolkit.IsBoundsInCollision(thisBounds, targetBounds, 0.7f);
		}
		
		private void OnReachStage ()
		{
			move = true;
			stageReached = true;
			onTable = false;
			
			m_Host.OnReachStage(m_SelectedStage);
			
			// Stored on SkyPath after the host has handled arrival, so the host's last-floor
			// checks still see the previous floor.
			SkyPath.instance.lastCurFloor = m_SelectedStage;
		}
		
		/// <summary>
		/// Runs when a roll ends or a group is set at once. A treasure node hides the VS and asks
		/// for the box to open. UI events come back for non-empty groups or the top stage, and the
		/// current record stage shows its warning.
		/// </summary>
		public void OnMonsterChanged (int stage)
		{
			RoleInTowerWorld role = m_Host.GetRole(stage);
			role.ShowIcon(true);
			
			if (role.node.isTreasureNode) {
				m_Host.DontShowVS();
				onTable = true;
			}
			
			if (!role.node.emptyMonsterGroup || stage == SkyPath.instance.onTowerStageCount - 1) {
				m_Host.EnableUIEvent(true, true);
			}
			
			if ((MyInt)stage == SkyPath.instance.currentRecord)
				m_Host.m_TreasureDisplay.ShowWarning(SkyPath.instance.GetNode(stage));
		}
		
		/// <summary>
		/// On the first frame at a stage it chooses: open the treasure for a passed opponent, slide
		/// into VS for an empty-group opponent, open a box in the dig-up range, or hide the player.
		/// An opened treasure shows in the display when the role is still an opponent; otherwise
		/// its box opens and the role is killed. Once nothing is showing and the role is defeated,
		/// the player climbs, or beyond restageCount releases focus.
		/// </summary>
		private void OnDigUpTreasure (RoleInTowerWorld monster)
		{
			if (stageReached) {
				stageReached = false;
				if (monster.node.passed && monster.isMonster) {
					onTable = true;
				} else if (monster.node.emptyMonsterGroup && monster.isMonster) {
					m_Host.ShowVS(monster.stage);
					m_SelfDriver.SetTargetPosition(slideLeftTarget, 0.3f, 0.2f);
					monster.Driver.SetTargetPosition(slideRightTarget, 0.3f, 0.2f);
				} else if (monster.node.stage >= m_Host.m_LastCount && monster.node.stage < SkyPath.instance.restageCount) {
					onTable = true;
				} else {
					m_SelfDriver.gameObject.SetActive(false);
				}
			}
			
			if (onTable) {
				m_SelfDriver.gameObject.SetActive(false);
				m_SelfDriver.ClearTargetPosition();
				m_SelfDriver.localPos2D = target;
				
				if (monster.isMonster) {
					Object box = m_Host.TreasureBoxPrefab(monster.node.boxIdx);
					m_Host.m_TreasureDisplay.StartShow(monster.node, m_SelfDriver.transform, box);
				} else {
					m_Host.ShowBox(monster.node.stage);
					monster.Kill();					
				}
				
				onTable = false;
			}
			
			if (m_Host.m_TreasureDisplay.isShowing || monster.isMonster)
				return;
			
			if (m_SelectedStage < SkyPath.instance.restageCount) {
				// Stage 0 climbs on only while the view is not being dragged.
				if (m_SelectedStage > 0 || m_Host.IsActive) {
					m_SelfDriver.gameObject.SetActive(true);
					StageUp();
				}
			} else {
				m_Host.FocusStage(-1, 5f);
				m_Host.OnReachStage(m_SelectedStage + 1);
			}
			
			// The dig-up range starts at SkyPath's current count from here on.
			m_Host.m_LastCount = SkyPath.instance.countOnTower;
		}
		
		/// <summary>
		/// Below restageCount, opponents are killed and the player climbs unless paused or a
		/// display is open. Above it, the player steps back down to restageCount. On the record
		/// stage while focused, the VS starts, the pair slide apart, bob and release focus, or the
		/// player holds at the stone while paused. Other cases release focus once and report the
		/// next stage.
		/// </summary>
		private void OnChallengeMonster (RoleInTowerWorld monster)
		{
			if (m_SelectedStage < SkyPath.instance.restageCount) {
				if (!focusMonsterPolicy && !m_Host.m_TreasureDisplay.isShowing) {
					if (monster.isMonster) {
						monster.Kill();
					}
					
					StageUp();
				}
			} else if (m_SelectedStage > SkyPath.instance.restageCount) {
				if (!focusMonsterPolicy && !m_Host.m_TreasureDisplay.isShowing) {
					StageDown(SkyPath.instance.restageCount);
				}
			} else if ((MyInt)m_SelectedStage == SkyPath.instance.currentRecord && m_Host.isRolling) {
				if (!monster.Driver)
					return;
				
				if (stageReached) {
					m_Host.ShowVS(m_SelectedStage);
					monster.Driver.ClearTargetPosition();
					stageReached = false;
				}
				
				if (focusMonsterPolicy) {
					m_SelfDriver.CloseToPosition(target, 0.3f, 0.2f);
				} else {
					bool go = m_SelfDriver.CloseToPosition(slideLeftTarget, 0.3f, 0.2f);
					go &= monster.CloseToPosition(slideRightTarget, 0.3f, 0.2f);
					
					if (go) {
						m_SelfDriver.controller.StartSinAnimation();
						monster.Driver.controller.StartSinAnimation();
						m_Host.FocusStage(-1, 5f);
					}
				}
			} else if (stageReached) {
				stageReached = false;
				m_Host.FocusStage(-1, 5f);
				m_Host.OnReachStage(m_SelectedStage + 1);
			}
		}
	}
	
	public class TowerRedirection : IWindowRedirect
	{
		#region IWindowRedirect implementation
		public bool RedirectToWindow (string name, WindowActor.JumpType type)
		{
			// Declines the redirect while the download window is shown; otherwise asks the window
			// manager to open this window.
			if (DownloadWindow.showDownloadWindow(null))
				return false;
			
			mInstance.RedirectBy(this, WindowName);
			return true;
		}
		#endregion
	}
	
	/// <summary>
	/// Stage count recorded before the latest sync, reset or dig-up; stages at or above it and
	/// below restageCount are handled as dig-up stages.
	/// </summary>
	private int m_LastCount = 0;
}
