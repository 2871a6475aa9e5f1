/*
 * Runs one battle scene as a singleton base class whose virtual hooks subclasses fill in for the
 * stage, actors, camera transforms and win/lose checks. Actor models are loaded into the hero and
 * monster lists that HeroManager and MonsterManager keep. Most batch operations walk those lists
 * plus _originalHeroData, and often the pets. _battle_state drives Update, which only does work
 * while Fighting. The battle window arrives later through a load callback, so the window is null
 * until then and is cleared again by BattleOver. A whole class of aliases exposes the same few
 * fields under the names other callers use.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ElviTix;
using ElviTix.Sociaty;
using ElviTix.TableUtility;

/// <summary>
/// 战斗场景管理器[对象挂载在BattleScene中]
/// </summary>
public class BattleSceneManager : MonoBehaviour
{
	/// <summary>
	/// 是否从剧情或副本引导进行战斗
	/// </summary>
	public bool m_guide;
	/// <summary>
	/// 直接战斗
	/// </summary>
	public bool m_sitcom;
	/// <summary>
	/// 是否开启技能免费
	/// </summary>
	public bool m_skill_free;
	/// <summary>
	/// 场景根节点
	/// </summary>
	public GameObject m_scene_root;
	/// <summary>
	/// 单例
	/// </summary>
	protected static BattleSceneManager _instance;
	/// <summary>
	/// 主摄像机对象
	/// </summary>
	protected GameObject _main_camera;
	/// <summary>
	/// 仅攻击场景的根据摄像机位置变换
	/// </summary>
	protected RefTransform _transform_only_attack = null;
	/// <summary>
	/// 指令列表的当前指针（下一条执行的指令）
	/// </summary>
	protected int _current_command_index;
	/// <summary>
	/// 战局是否停止
	/// </summary>
	protected bool m_isBattleStop = false;
	/// <summary>
	/// 已经结束存活英雄（包括召唤兽）的数量
	/// </summary>
	private int _iDeadCountOfHero = 0;
	/// <summary>
	/// 灯光对象
	/// </summary>
	protected GameObject _light;
	/// <summary>
	/// 评分音乐
	/// </summary>
	protected AudioSystem.Audio score_audio = null;
	/// <summary>
	/// 战斗窗口：为了显示隐藏方便，设置一个对象
	/// </summary>
	protected BattleWindow _battle_window;
	/// <summary>
	/// 是否在修罗战场
	/// </summary>
	protected bool _isSlash = false;
	/// <summary>
	/// 加速时间，模拟3次连击时间
	/// </summary>
	protected float m_speedUpTime = 0;
	/// <summary>
	/// Index into _slash_hero_attack_count, which has ten slots, so it must stay within 0 to 9 when
	/// OnSlashButtonClick runs.
	/// </summary>
	protected int _current_slash_hero_index;

	/// <summary>
	/// Static, so the flag is shared by every scene and outlives this instance; m_bAutoFight and
	/// AutoSlash both read and write this one field.
	/// </summary>
	public static bool m_autoFight = false;
	public static bool m_bAutoFight { get { return m_autoFight; } set { m_autoFight = value; } }
	public static bool AutoSlash { get { return m_autoFight; } }
	public static BattleSceneManager Instance { get { return _instance; } }

	/// <summary>
	/// One transfer flag per side; GetFriendsTransfer and SetFriendsTransfer pick between them by
	/// IsMonster.
	/// </summary>
	protected bool m_heroTransfer;
	protected bool m_enemyTransfer;

	/// <summary>
	/// 战斗状态：指令串行
	/// </summary>
	protected BattleState _battle_state = BattleState.Waiting;
	/// <summary>
	/// 当前回合状态
	/// </summary>
	protected int _current_round_state = -1;
	/// <summary>
	/// 当前回合
	/// </summary>
	protected int _current_round = -1;

	/// <summary>
	/// 失败时用来保存角色的数据
	/// /添加角色后换
	/// </summary>
	[NonSerialized] // 屏蔽序列化存储
	public List<ActorDummy> _originalHeroData = new List<ActorDummy> ();
	/// <summary>
	/// 复活回合
	/// </summary>
	protected Queue<int> relive_round = new Queue<int> ();

	protected List<ActorDummy> _slash_hero_list = new List<ActorDummy> ();
	protected int[] _slash_hero_attack_count = new int[10];
	/// <summary>
	/// 主动方AI
	/// /区分AI类型，因为战场是AI状态，而副本是参照状态
	/// </summary>
	protected AISystem _ai_initiative = new AISystem ();
	/// <summary>
	/// 被动方AI
	/// </summary>
	protected AISystem _ai_passivity = new AISystem ();

	/// <summary>
	/// 获取单例
	/// </summary>
	public static BattleSceneManager GetInstance ()
	{
		// Null until Start runs and again after OnDestroy.
		return _instance;
	}

	/// <summary>
	/// 获取战斗场景根变换
	/// </summary>
	public RefTransform itransformOnlyAttack { get { return _transform_only_attack; } }
	public bool isBattleStop { get { return m_isBattleStop; } set { m_isBattleStop = value; } }
	public BattleState _battle_state_prop { get { return _battle_state; } set { _battle_state = value; } }
	/// <summary>
	/// 获取当前回合状态
	/// </summary>
	public int currentRoundState { get { return _current_round_state; } }
	public int curRound { get { return _current_round; } set { _current_round = value; } }
	public int _deadCountOfHero { get { return _iDeadCountOfHero; } }
	/// <summary>
	/// 引导或副本实现战斗的UI控制交互
	/// </summary>
	public BattleWindow _battle_window_prop { get { return _battle_window; } }
	/// <summary>
	/// 英雄复活记录列表（只有1次复活）
	/// </summary>
	public Queue<int> itemRelieveRound { get { return relive_round; } }
	public bool isSlash { get { return _isSlash; } }

	// The same members under the names other callers use.
	public BattleState State { get { return _battle_state; } }
	public BattleState CurBattleState { get { return _battle_state; } }
	public BattleState battleState { get { return _battle_state; } }
	public BattleState m_battleState { get { return _battle_state; } }
	public BattleState mBattleState { get { return _battle_state; } }
	public BattleState mCurBattleState { get { return _battle_state; } }
	protected BattleState m_BattleState { get { return _battle_state; } set { _battle_state = value; } }
	/// <summary>Count of dead heroes: 0 gives three stars, 1 two stars, more one star.</summary>
	public int CurrentMissionResult { get { return _iDeadCountOfHero; } set { _iDeadCountOfHero = value; } }
	/// <summary>Index of the wave (round) being fought, -1 before the first.</summary>
	protected int m_RoundCompleted { get { return _current_round; } set { _current_round = value; } }
	/// <summary>
	/// Both of these return the round index, not a separate batch or battle-type value.
	/// </summary>
	public int mCurrentBatch { get { return _current_round; } }
	public int currentBattleType { get { return _current_round; } }
	/// <summary>Number of waves of the battle.</summary>
	protected int m_MaxRound;
	public int mBatch { get { return m_MaxRound; } }
	/// <summary>
	/// DeadList and _originalHeroData are the same list object, so changes made through either are
	/// seen by both.
	/// </summary>
	public List<ActorDummy> DeadList { get { return _originalHeroData; } }
	/// <summary>Monsters that died in this battle.</summary>
	public List<ActorDummy> mDiedMonster = new List<ActorDummy> ();
	/// <summary>Money each dying monster drops, in order; it adds up to the copy's reward coins.</summary>
	public Queue<int> mDropMoney = new Queue<int> ();
	protected Queue<int> m_CoinDropPool { get { return mDropMoney; } }
	/// <summary>Whether the copy rewards equipment, so that dying monsters drop it.</summary>
	protected bool m_bRewardLeft;
	public bool isPlayDropEquip { get { return m_bRewardLeft; } }
	public bool isBattleJBD;
	protected RefTransform m_pReferenceTransform { get { return _transform_only_attack; } set { _transform_only_attack = value; } }
	public RefTransform m_battle_motion { get { return _transform_only_attack; } }
	protected RefTransform m_BattleCamera { get { return _transform_only_attack; } }
	protected GameObject m_WorldCamera { get { return _main_camera; } }
	public BattleWindow m_battle_window { get { return _battle_window; } }
	public BattleWindow bottom { get { return _battle_window; } }
	public BattleWindow mWJXTipWindow { get { return _battle_window; } }
	public BattleWindow mBattleStat { get { return _battle_window; } }
	public BattleWindow mFightController { get { return _battle_window; } }
	protected BattleWindow m_FightEnergy { get { return _battle_window; } }
	/// <summary>The heroes' AI (the active side).</summary>
	public AISystem AIHeroCtrl { get { return _ai_initiative; } }
	public AISystem m_AIManager { get { return _ai_initiative; } }
	public AISystem m_lucklyRewardKiller { get { return _ai_initiative; } }
	public AISystem mAddBuffController { get { return _ai_initiative; } }
	/// <summary>The monsters' AI (the passive side).</summary>
	public AISystem AIMonsterCtrl { get { return _ai_passivity; } }
	public AISystem m_BattleLogic { get { return _ai_passivity; } }
	public AISystem bgmManager { get { return _ai_passivity; } }
	public AISystem soundManager { get { return _ai_passivity; } }

	/// <summary>
	/// 构建角色模型：需要定制，动态角色或静态角色
	/// </summary>
	/// <param name="actor"></param>
	public void CreateModelResourceAsync (ActorDummy actor)
	{
		// The actor stays disabled until OnActorResourceDone has both asset slots: slot 0 is the
		// base model and slot 1 the transform model. For an actor that cannot transform, slot 1 is
		// marked loaded here so that only the base load is awaited.
		actor.enabled = false;
		// 主角色
		if (actor._iCurActor.ActorTransforable ()) {
			ResManager.GetInstance ().load (actor._iCurActor.icurtAModel._iAssetHudiex, new ResManager.OnLoadFinish (OnActorResourceDone), 1, actor, null, ResManager.ResideType.None);
		} else {
			actor._aHasLoadedAssets [1] = true;
		}
		// 方向基座
		ResManager.GetInstance ().load (actor._iCurActor.icurtAModel._iModel, new ResManager.OnLoadFinish (OnActorResourceDone), 0, actor, null, ResManager.ResideType.None);
		
	}

	/// <summary>
	/// Shared callback for both async loads; ResManager hands back the slot number as index and the
	/// actor as actor.
	/// </summary>
	protected void OnActorResourceDone (GameObject go, object index = null, object actor = null, object extra = null)
	{
		int iIndex = (int)index;
		ActorDummy dummy = (ActorDummy)actor;
		dummy.InitActorResource (iIndex, go);
		dummy._aHasLoadedAssets[iIndex] = true;
		
		// The callbacks may arrive in either order. If slot 1 comes first the flags are [false,
		// true] and nothing is enabled; when slot 0 follows they become [true, true] and the actor
		// is set up and enabled.
		if (dummy._aHasLoadedAssets [0] && dummy._aHasLoadedAssets [1]) {
			dummy.InitStayEffect ();
			dummy.SetLayer (12);
			dummy.enabled = true;
			// Exact type comparison, so subclasses of MonsterDummy do not get the special colour
			// and effect here.
			if (dummy.GetType () == typeof(MonsterDummy)) {
				MonsterDummy iTempDummy = (dummy as MonsterDummy);
				iTempDummy.SetModelSpecialColor (iTempDummy._iMonsterID);
				iTempDummy.SetModelSpecialEffect (iTempDummy._iMonsterID);
			}
		}
		// This runs for every callback, whether or not both slots are done yet. Only the base gets
		// positioned; the transform model in slot 1 is hidden until needed.
		if (iIndex == 0) { // 如果角色基座模型加载完成，则更新模块位置
			Transform transform1 = GetFightRoundTrans ();
			// The base class returns null here, so actors are placed only when a subclass
			// overrides GetFightRoundTrans.
			if (transform1 != null) {
				dummy.UpdatePosition (transform1);
				// The stored base rotation is the round transform's rotation turned a further -90
				// degrees about Y.
				dummy._base_rotation = transform1.rotation * Quaternion.Euler (0, -90f, 0);
			}
		} else {
			go.SetActive (false);
		}
		// An actor that finishes loading while a sitcom plays is kept hidden.
		if (SitcomSystem.GetInstance ().isSitcomPlaying ()) {
			dummy.ShowRenderObject (false);
		}
		
	}
	
	
	/// <summary>
	/// 直接读取角色模型
	/// </summary>
	public void CreateModelResourceImmediately (ActorDummy actor)
	{
		// 方向基座
		GameObject go = ResManager.GetInstance ().loadSync (actor._iCurActor.icurtAModel._iModel, ResManager.ResideType.InScene);
		
		// Synchronous counterpart of CreateModelResourceAsync. It fills the same slots but neither
		// touches _aHasLoadedAssets nor enables the actor.
		actor.InitActorResource (0, go);
		
		// 如果是变身角色
		if (actor._iCurActor.ActorTransforable ()) {
			go = ResManager.GetInstance ().loadSync (actor._iCurActor.icurtAModel._iAssetHudiex, ResManager.ResideType.InScene);
			// 主角色
			actor.InitActorResource (1, go); 
			go.SetActive (false);
		}
		
		// 初始化方向基座位置
		actor.UpdatePosition (GetFightRoundTrans ());
		actor.InitStayEffect ();
		actor.SetLayer (12);
		
		if (actor.GetType () == typeof(MonsterDummy)) {
			MonsterDummy iTempDummy = (actor as MonsterDummy);
			iTempDummy.SetModelSpecialColor (iTempDummy._iMonsterID);
			iTempDummy.SetModelSpecialEffect (iTempDummy._iMonsterID);
		}
	}
	/// <summary>
	/// 开始战斗
	/// </summary>
	protected void OnBattleBegin ()
	{
		// Switching to Fighting is what makes Update start checking win/lose and ticking resident
		// equipment skills.
		ShowHeadInfo (true);
		_battle_state = BattleState.Fighting;
		BeheadSystem.GetInstance ().SumEndingSkillHurt ();

		BattleCameraDummy.GetInstance ().ResetCameraOrbit ();
		
		//初始化各技能效果
		List<ActorDummy> list1 = HeroManager.GetInstance ()._aiItemhero;
		// Heroes and monsters get the same battle-start setup, and both BATTLE_START and
		// ROUND_START buffs. Only monsters additionally refresh their HP/MP info afterwards.
		for (int i = 0; i < list1.Count; i++) {
			list1 [i]._iHpMpModified = list1 [i]._iCurActor._iBaseAttr.hpMpModified;
			list1 [i].NotifyEquipSkillDelegate (EquipmentSkill.BATTLE_START, 1f);
			list1 [i].InitPassivitySkillBuffs ();
			BattleBuffManager.GetInstance ().AddBattleBuff (list1 [i], BattleBuffManager.GetInstance ().BATTLE_START);
			BattleBuffManager.GetInstance ().AddBattleBuff (list1 [i], BattleBuffManager.GetInstance ().ROUND_START);
		}
		
		List<ActorDummy> list2 = MonsterManager.GetInstance ().ActorListEnemyItem;
		for (int i = 0; i < list2.Count; i++) {
			list2 [i]._iHpMpModified = list2 [i]._iCurActor._iBaseAttr.hpMpModified;
			list2 [i].NotifyEquipSkillDelegate (EquipmentSkill.BATTLE_START, 1f);
			list2 [i].InitPassivitySkillBuffs ();
			BattleBuffManager.GetInstance ().AddBattleBuff (list2 [i], BattleBuffManager.GetInstance ().BATTLE_START);
			BattleBuffManager.GetInstance ().AddBattleBuff (list2 [i], BattleBuffManager.GetInstance ().ROUND_START);
			list2 [i].InitHpMpInfo ();
		}
		
	}
	/// <summary>
	/// 如果在AssetBundle下则开启编辑模式
	/// </summary>
	protected void CheckEditorMode ()
	{
		//初始化UI系统执行查找UIRoot全局变量，如果没有预加载UIRoot，则进行处理地址重定向
		if (null == GRoot.inst) {
			// Only when no UI root exists is it loaded and the inspector flags m_guide and
			// m_sitcom copied into GConfig. When a root already exists, those flags are left as
			// they were.
			UnityEngine.Object uiRoot = ResManager.GetInstance ().loadSync ("UI/UI_Root", ResManager.ResideType.None);
			uiRoot.name = "UI_Root";
			GConfig.GUIDE = m_guide;
			GConfig.SITCOM = m_sitcom;
		}
	}
	/// <summary>
	/// 暂停战斗逻辑（不暂停死亡的角色）
	/// </summary>
	public virtual void PauseActors ()
	{
		//如果只观看剧情则不处理
		if (DataManager.GetInstance ().battleEntireData.zfIsOnlyWatchSitcom) {
			// In watch-only sitcom mode no actors were created by InitBattleScene, so there is
			// nothing to pause.
			return;
		}
		List<ActorDummy> heros = HeroManager.GetInstance ()._aiItemhero;
		for (int i = 0; i < heros.Count; i++) {
			heros [i].Pause (true);
		}
		List<ActorDummy> monsters = MonsterManager.GetInstance ().ActorListEnemyItem;
		for (int i = 0; i < monsters.Count; i++) {
			monsters [i].Pause (true);
		}
		// Actors saved in _originalHeroData are paused too, along with the live heroes and
		// monsters.
		for (int i = 0; i < _originalHeroData.Count; i++) {
			_originalHeroData [i].Pause (true);
		}
		//暂停宠物
		PetManager.GetInstance ().PausePet ();
	}
	/// <summary>
	/// 恢复战斗逻辑（不唤醒死亡的角色）
	/// </summary>
	public virtual void ResumeActors ()
	{
		//如果只观看剧情则不处理
		if (DataManager.GetInstance ().battleEntireData.zfIsOnlyWatchSitcom) {
			return;
		}
		List<ActorDummy> heros = HeroManager.GetInstance ()._aiItemhero;
		for (int i = 0; i < heros.Count; i++) {
			heros [i].Resume (true);
		}
		List<ActorDummy> monsters = MonsterManager.GetInstance ().ActorListEnemyItem;
		for (int i = 0; i < monsters.Count; i++) {
			monsters [i].Resume (true);
		}
		for (int i = 0; i < _originalHeroData.Count; i++) {
			_originalHeroData [i].Resume (true);
		}
		//恢复宠物
		PetManager.GetInstance ().ResumePet ();
	}

	public void ResumeDeadActors ()
	{
		//如果只观看剧情则不处理
		if (DataManager.GetInstance ().battleEntireData.zfIsOnlyWatchSitcom) {
			return;
		}
		//恢复英雄（用于黑屏消失）
		for (int i = 0; i < _originalHeroData.Count; i++) {
			_originalHeroData [i].Resume (true);
		}
		
	}

	/// <summary>
	/// 设置头顶信息显隐
	/// </summary>
	public void ShowHeadInfo (bool bshow)
	{
		List<ActorDummy> heros = HeroManager.GetInstance ()._aiItemhero;
		// Unlike ShowActors, this has no sitcom check and skips _originalHeroData and pets; the
		// list variable is reused for the monsters.
		for (int i = 0, len = heros.Count; i < len; i++) {
			heros [i].ShowHeadInfo (bshow);
		}

		heros = MonsterManager.GetInstance ().ActorListEnemyItem;
		for (int i = 0, len = heros.Count; i < len; i++) {
			heros [i].ShowHeadInfo (bshow);
		}
	}

	/// <summary>
	/// 显示或隐藏英雄、怪物、宠物
	/// </summary>
	public void ShowActors (bool bShow)
	{
		//如果只观看剧情则不处理
		if (DataManager.GetInstance ().battleEntireData.zfIsOnlyWatchSitcom) {
			return;
		}
		List<ActorDummy> heros = HeroManager.GetInstance ()._aiItemhero;
		for (int i = 0; i < heros.Count; i++) {
			heros [i].ShowRenderObject (bShow);
		}
		List<ActorDummy> monsters = MonsterManager.GetInstance ().ActorListEnemyItem;
		for (int i = 0; i < monsters.Count; i++) {
			monsters [i].ShowRenderObject (bShow);
		}
		for (int i = 0; i < _originalHeroData.Count; i++) {
			_originalHeroData [i].ShowRenderObject (bShow);
		}
		if (null != PetManager.GetInstance ().ItemPetPlayer) {
			PetManager.GetInstance ().ItemPetPlayer.ShowRenderObject (bShow);
		}
		if (null != PetManager.GetInstance ().ItemPetEnemy) {
			PetManager.GetInstance ().ItemPetEnemy.ShowRenderObject (bShow);
		}
		
		// Drop items are hidden and shown together with the actors.
		DropManager.ManagerGet.SetDropsActive (bShow);
	}
	/// <summary>
	/// 切换英雄、怪物、宠物的渲染层
	/// </summary>
	public virtual void SetActorLayer (int iLayer)
	{
		// No sitcom check here, unlike ShowActors and PauseActors.
		List<ActorDummy> heros = HeroManager.GetInstance ()._aiItemhero;
		for (int i = 0; i < heros.Count; i++) {
			heros [i].SetLayer (iLayer);
		}
		List<ActorDummy> monsters = MonsterManager.GetInstance ().ActorListEnemyItem;
		for (int i = 0; i < monsters.Count; i++) {
			monsters [i].SetLayer (iLayer);
		}
		for (int i = 0; i < _originalHeroData.Count; i++) {
			_originalHeroData [i].SetLayer (iLayer);
		}
		if (null != PetManager.GetInstance ().ItemPetPlayer) {
			PetManager.GetInstance ().ItemPetPlayer.SetLayer (iLayer);
		}
		if (null != PetManager.GetInstance ().ItemPetEnemy) {
			PetManager.GetInstance ().ItemPetEnemy.SetLayer (iLayer);
		}
	}
	/// <summary>
	/// 删除召唤物（战斗结束清理用）
	/// </summary>
	protected virtual void RemoveSummons ()
	{
		List<ActorDummy> heros = HeroManager.GetInstance ()._aiItemhero;
		for (int i = 0; i < heros.Count; i++) {
			heros [i].RemoveSummons (true);
		}
	}
	/// <summary>
	/// 清理自身召唤物列表
	/// </summary>
	public void RemoveSummon (ActorDummy dummy)
	{
		// An actor already playing its death animation is left alone and stays in its list.
		if (dummy.mIsDieForAnimation) {
			return;
		}
		if (dummy.IsMonster ()) {
			MonsterManager.GetInstance ().ActorListEnemyItem.Remove (dummy);
		} else {
			HeroManager.GetInstance ()._aiItemhero.Remove (dummy);
		}
		// The ending-skill totals for both sides are recomputed after the removal, so they no
		// longer include this actor.
		BeheadSystem.GetInstance ().HeroSumEndingSkillHurt ();
		BeheadSystem.GetInstance ().MonsterSumEndingSkillHurt ();
		// A zero id means no exit effect. The effect is played before RemoveActor while _pBody is
		// still there to anchor it.
		if (0 != dummy.mCallbackEffectID) {//弹出动画
			EffectManager.managerEffect.play (dummy.mCallbackEffectID, dummy._pBody, dummy._iEndDirection.value, null, null);
		}
		dummy.RemoveActor ();
	}
	/// <summary>
	/// 获取中心位置
	/// </summary>
	public Vector3 GetCenterPos (List<ActorDummy> list)
	{
		// Averages the body positions of the non-null, active entries. For example, bodies at
		// (0,0,0) and (2,0,4) give (1,0,2).
		Vector3 pos = Vector3.zero;
		int count = 0;
		for (int i = 0; i < list.Count; i++) {
			if (list [i] != null && list [i].gameObject.activeSelf) {
				pos += list [i]._pBody.transform.position;
				count++;
			}
		}
		if (count == 0) {
			// With no active entry the round transform's position is used, which requires a
			// subclass to return a transform from GetFightRoundTrans.
			pos = GetFightRoundTrans ().position;
		} else {
			pos /= count;
		}
		return pos;
	}
	/// <summary>
	/// 玩家手指移开后取消
	/// </summary>
	public void FingerOutDefendSkill ()
	{
		for (int i = 0; i < HeroManager.GetInstance ()._aiItemhero.Count; i++) {
			ActorDummy dummy = HeroManager.GetInstance ()._aiItemhero [i];
			// Looks at the normal-attack skill of the hero's current stance; only heroes whose
			// skill has that type and that can move get the finger-out call.
			if (dummy._iCurActor._iSkills [dummy._iStance] [SkillManager.normalAttackSkillIndex].index.type == 8 && dummy._canMove) {
				BeheadSystem.GetInstance ().ManagerBtn.FingerOutSkillButton (dummy, true);
			}
		}
	}

	/// <summary>
	/// 使用阴影
	/// </summary>
	/// <param name="enableShadow">If set to <c>true</c> enable shadow.</param>
	public void EnableShadows (bool enableShadow)
	{
		// _light comes from InitLight, so this needs InitBattleScene to have run and the light to
		// have been found.
		_light.SetActive (enableShadow);
	}
	/// <summary>
	/// 恢复变换状态
	/// </summary>
	protected void ResetTransformState ()
	{
		List<ActorDummy> heros = HeroManager.GetInstance ()._aiItemhero;
		for (int i = 0; i < heros.Count; i++) {
			heros [i].ResetTransformState ();
		}
	}
	/// <summary>
	/// 启动场景管理
	/// </summary>
	protected virtual void Start ()
	{
		
		// The singleton is set before CheckEditorMode. InitBattleScene is not called here and is
		// left to subclasses.
		_instance = this;
		CheckEditorMode ();
		
	}
	/// <summary>
	/// 释放资源
	/// </summary>
	protected virtual void OnDestroy ()
	{
		// The managers' hero and monster lists are cleared here, so actors never carry over into
		// the next scene.
		_instance = null;
		// 释放战场累积内容
		DataManager.GetInstance ().buffer.clear ();//可能影响下个战斗
		// 清理掉落管理器
		if (DropManager.ManagerGet != null) {
			DropManager.ManagerGet.clear ();
		}
		MonsterManager.GetInstance ().ClearMonsterGroupList ();
		HeroManager.GetInstance ().ClearHeroList ();
	}
	/// <summary>
	/// 逐帧更新
	/// </summary>
	protected virtual void Update ()
	{
		// Only the Fighting state does per-frame work. Win/lose is checked first, before resident
		// skills tick.
		switch (_battle_state) {
		case BattleState.Fighting:
			// 检查专属规则：战斗是否应该直接终止
			CheckWinOrLose ();
			DropManager.ManagerGet.UpdateSoulDropChance ();
			// 检查特殊装备的脚本方法并调用（专门挂载MonoBase上的装备技能）
			if (!BeheadSystem.GetInstance ().iflag_is_slahing) {
				List<ActorDummy> heros = HeroManager.GetInstance ()._aiItemhero;
				for (int i = 0; i < heros.Count; i++) {
					heros [i].NotifyEquipSkillDelegate (EquipmentSkill.RESIDENT, Time.deltaTime);
				}
				List<ActorDummy> monsters = MonsterManager.GetInstance ().ActorListEnemyItem;
				for (int i = 0; i < monsters.Count; i++) {
					monsters [i].NotifyEquipSkillDelegate (EquipmentSkill.RESIDENT, Time.deltaTime);
				}
			}
			
			break;
		}
		
	}

	/// <summary>
	/// 初始化战斗场景
	/// </summary>
	protected virtual void InitBattleScene ()
	{
		// 加载主摄像机
		InitCamera ();
		// 激活灯光效果
		InitLight ();
		// 创建子类战场环境
		InitStage ();
		
		// Watch-only mode disables this component, which stops Update, and hands playback to a
		// SitcomReview. The slash limit below is still reset in both branches.
		if (DataManager.GetInstance ().battleEntireData.zfIsOnlyWatchSitcom) {
			enabled = false;
			
			gameObject.AddComponent<SitcomReview> ();
		} else {
			// 初始化场景角色
			InitMonster ();
			InitPet ();
			InitPlayerHero ();
			// 初始化英雄附加效果
			BattleBuffManager.GetInstance ().InitHeroBuff ();
		}
		//清空本次修罗scene最大连击多盾
		DataManager.GetInstance ().m_slashLimit.ResetSlashLimit ();
		
	}
	/// <summary>
	/// 初始化主摄像机
	/// </summary>
	protected virtual void InitCamera ()
	{
		_main_camera = ResManager.GetInstance ().loadSync ("Battle/Main_Camera", ResManager.ResideType.None);
		// Camera.main is reparented under the loaded camera root with an identity local transform,
		// so moving the root moves the camera.
		Camera.main.gameObject.transform.parent = _main_camera.transform;
		Camera.main.gameObject.transform.localPosition = Vector3.zero;
		Camera.main.gameObject.transform.localScale = Vector3.one;
		Camera.main.gameObject.transform.localRotation = Quaternion.identity;
	}
	/// <summary>
	/// 初始化灯光
	/// </summary>
	protected virtual void InitLight ()
	{
		// Looked up by object name; if no object has that name, _light is null.
		_light = GameObject.Find ("Directional light");
		
	}
	/// <summary>
	/// 初始化战场
	/// </summary>
	protected virtual void InitStage ()
	{
	}
	/// <summary>
	/// 初始化怪物
	/// </summary>
	protected virtual void InitMonster ()
	{
	}
	/// <summary>
	/// 初始化怪物
	/// </summary>
	protected virtual void InitMonster (int i_stage)
	{
		
	}
	/// <summary>
	/// 初始化主人公
	/// </summary>
	protected virtual void InitPlayerHero ()
	{
		
	}
	/// <summary>
	/// 初始化宠物
	/// </summary>
	protected virtual void InitPet ()
	{
		
	}
	/// <summary>
	/// 所有英雄的出场（包括宠物）都已经结束
	/// </summary>
	public virtual void OnHeroShowEnd ()
	{
	}

	/// <summary>
	/// 当角色死亡时记录死亡角色数量（召唤兽不算）
	/// </summary>
	/// <param name="dummy">角色</param>
	public virtual void OnHeroDie (ActorDummy dummy)
	{
		// Each call adds one, so reporting the same hero twice counts it twice. The count also
		// feeds CurrentMissionResult.
		if (!dummy._iCurActor.IsType (ActorType.Pet)) {
			_iDeadCountOfHero++;
		}
	}

	public virtual void OnMonsterDie (ActorDummy self)
	{
	}
	/// <summary>
	/// 角色开始进入战斗器
	/// 计算战力，初始化BUff列表
	/// </summary>
	public virtual void OnHeroReadyFight (GameObject go)
	{
	}

	public virtual void OnFixCameraMoveEnd ()
	{
		
	}

	public virtual void OnActorClick (GameObject go)
	{
		
	}

	protected virtual void CheckWinOrLose ()
	{
	}

	public virtual bool IsBattleFinished ()
	{
		// Both the WinnerShow and Lose states count as finished.
		return _battle_state == BattleState.WinnerShow || _battle_state == BattleState.Lose;
	}

	public virtual bool IsBeforeBattle ()
	{
		// The round stays -1 until the first wave begins.
		return -1 == _current_round;
	}

	public virtual bool IsFighting ()
	{
		return BattleState.Fighting == _battle_state;
	}

	/// <summary>
	/// 英雄出场动画
	/// </summary>
	protected void PlayerHeroShow ()
	{
		List<ActorDummy> heros = HeroManager.GetInstance ()._aiItemhero;
		for (int i = 0; i < heros.Count; i++) {
			// Every hero's action queue is cleared, but only active heroes have their skill broken
			// and the Show trigger fired.
			heros [i].s_Battle_actionQueue.Clear ();
			if (heros [i].gameObject.activeSelf) {
				heros [i].SkillBreak ();
				heros [i].animatorActor.SetTrigger ("Show");
			}
		}
	}
	/// <summary>
	/// 获取战斗场景仅战斗变换（摄像机位置）
	/// </summary>
	/// <returns></returns>
	public virtual Transform GetFightCameraTrans ()
	{
		return null;
	}
	/// <summary>
	/// 获取战斗场景仅战斗底座变换（底座位置）
	/// </summary>
	/// <returns></returns>
	public virtual Transform GetFightRoundTrans ()
	{
		return null;
	}
	/// <summary>
	/// 创建战斗窗口
	/// </summary>
	protected virtual void CreateBattleWindow ()
	{
		if (DataManager.GetInstance ().battleEntireData.zfIsOnlyWatchSitcom) {
			return;
		}
		// The window loads asynchronously; _battle_window stays null until
		// OnBattleWindowLoadFinish runs.
		WindowManager.GetInstance ().showWindow ("BattleWindow", true, "CT", new WindowManager.OnWindowLoadFinish (OnBattleWindowLoadFinish), null, false);
	}

	protected virtual void OnBattleWindowLoadFinish (Window window)
	{
		// The window is fetched by name from the WindowManager rather than taken from the callback
		// argument.
		_battle_window = WindowManager.GetInstance ().findWindow ("BattleWindow") as BattleWindow;
		
		_battle_window.onDataChanged (0, null);
		
		// Pushes the current shared auto-fight flag into the new window.
		_battle_window.enableAutoFight (m_autoFight);
	}
	
	public virtual void OnSlashButtonClick ()
	{
		_slash_hero_attack_count [_current_slash_hero_index]++;
	}

	protected virtual IEnumerator BattleOver ()
	{
		// Sets the stop flag at once, before any of the waits below.
		m_isBattleStop = true;
		yield return new WaitForSeconds (0.5f);
		
		float time = 0;
		// Waits for soul drops to be collected, giving up after about 3 seconds.
		while (DropManager.ManagerGet.itemSoulList.Count != 0 && time < 3) {
			time += Time.deltaTime;
			yield return null;
		}
		// Waits a further 0.5 s per combo item plus 1 s; for example, 4 combo items give 3 s.
		yield return new WaitForSeconds (0.5f * DataManager.GetInstance ().m_slashLimit.comboItemCount () + 1f);
		
		//finish to show result
		if (GGameLogic.fightType == 196609) {//竞技场空闲
			if (DataManager.GetInstance ().m_lCurrOrders.ContainsKey (DataManager.currIndex)) {
				// Sends 1 when the result was forced and 0 otherwise, and only if an order exists
				// at the current index.
				DataManager.GetInstance ().m_lCurrOrders [DataManager.currIndex].SendRunisPayOff (DataManager.GetInstance ().buffer.forcedResult ? 1 : 0);
			}
		} else {
			GGameLogic.reqBattleResult ();
		}
		// Clears the window reference, so SlashFinish and other window users must not run after
		// this point.
		_battle_window = null;
	}
	/// <summary>
	/// 战斗结束后恢复英雄的血量和魔法
	/// </summary>
	protected virtual IEnumerator RecoverHeroAfterFight ()
	{
		List<ActorDummy> heros = HeroManager.GetInstance ()._aiItemhero;
		for (int i = 0; i < heros.Count; i++) {
			// Each hero regains level-0 max HP times RECOVER_HP_RATE times its heal factor. For
			// example, a max HP of 1000, a rate of 0.1 and a factor of 1 restore 100. MP is
			// restored one frame-short delay later.
			heros [i].ChangeHp (heros [i]._iCurActor._iLevelAttrs [0].maxHp * GameDefines.RECOVER_HP_RATE * heros [i]._iCurActor.GetActorHealed (), DamageInfoManager.NumberLevel.Normal, 0);
		}
		yield return new WaitForSeconds (0.05f);
		for (int i = 0; i < heros.Count; i++) {
			heros [i].ChangeMp (GameDefines.RECOVER_MP, DamageInfoManager.NumberLevel.Normal);
		}
	}
	/// <summary>
	/// 加载子类战斗声音
	/// </summary>
	public virtual void PlayBackGroudMusic ()
	{
		if (GGameLogic.fightType == 131073) {
			score_audio = AudioSystem.managerAudio.play(7, null, AudioSystem.SwitchType.Fade, null);
		} else if (GGameLogic.fightType == 4609) {
			// A missing boss node means no music is started for this fight type.
			SkyPath.SkyNode node = SkyPath.GetInstance ().serverBossNode;
			if (null != node) {
				score_audio = AudioSystem.managerAudio.play(node.dataFB.menu_music, null, AudioSystem.SwitchType.Fade, null);
			}
		} else if (GGameLogic.fightType == 196612 && SociatyManager.Instance.ScociatyInfo != null) {
			score_audio = AudioSystem.managerAudio.play(SociatyManager.Instance.ScociatyInfo.sociatyBossApplyData.apply_data.boss_info.index.battleBGM, null, AudioSystem.SwitchType.Fade, null);
		} else {//副本
			// The schedule is looked up by the battle's order-centre value cast to int; no music
			// plays if no row matches.
			DungeonSchedule idungeonSchedule = TableManager.GetInstance ().GetData<DungeonSchedule> ((int)DataManager.GetInstance ().battleEntireData.atimeOrderCenter);
			if (null != idungeonSchedule) {
				score_audio = AudioSystem.managerAudio.play (idungeonSchedule.menu_music, null, AudioSystem.SwitchType.Fade, null);
				// The track is started and then stopped immediately while a sitcom plays, but
				// score_audio keeps the reference.
				if (SitcomSystem.GetInstance ().isPlaying () && null != score_audio) {
					score_audio.stop ();
				}
			}
		}
	}
	/// <summary>
	/// 加载修罗战场背景音乐
	/// </summary>
	public virtual void PlaySlashMusic ()
	{
	
	}
	/// <summary>
	/// 播放战斗结算背景音乐
	/// </summary>
	public virtual void PlayLastBGMusic ()
	{
		score_audio = AudioSystem.managerAudio.playBackgroundMusic ();
	}

	public float itemSpeedUpTime {
		get { return m_speedUpTime; }
		set { m_speedUpTime = value; }
	}
	
	protected virtual void SlashUpdate ()
	{
		List<ActorDummy> heros = HeroManager.GetInstance ()._aiItemhero;
		
		// A non-zero speed-up time makes every finished-showing, non-pet hero fire normal skill 0
		// at the slash list each frame.
		if (m_speedUpTime != 0) {
			for (int i = 0; i < heros.Count; i++) {
				if (heros [i].finish_show && !heros [i]._iCurActor.IsType (ActorType.Pet)) {
					heros [i].PlayNormalSkill (0, _slash_hero_list);
				}
			}
		}
	}

	public IEnumerator SlashStart ()
	{
		//主角死亡
		ActorDummy hero = HeroManager.GetInstance ()._aiItemhero [0];
		// Needs at least one hero in the list. The finally block runs when the iterator completes
		// or is disposed, so the slash always ends through SlashFinish.
		try {
			hero._savedActorRootTrans.position = hero._iParentGameObject.transform.position;
			yield return new WaitForSeconds (1f);
		} finally {
			hero.ChangeHp (float.MinValue, DamageInfoManager.NumberLevel.None, 0);
			SlashFinish ();
			
			BeheadSystem.GetInstance ().isSlashOn = false;
		}
	}

	public void SlashFinish ()
	{
		// Returns the battle to Fighting and needs _battle_window to be set.
		_battle_state = BattleState.Fighting;
		
		_battle_window.showSkillButton (true);
		_battle_window.HideAbyssSlashButton ();
		
		BeheadSystem.GetInstance ().SlashCancel ();
		BattleCameraDummy.GetInstance().HideBaoJianBackground();
		// Drops are moved to layer 9 and then all picked up before the summons are shown again.
		DropManager.ManagerGet.SetDropItemLayer (9);
		DropManager.ManagerGet.pickupAll ();
		
		SlashShowSummon (true);

	}


	public void SlashShowSummon (bool bshow)
	{
		List<ActorDummy> heros = HeroManager.GetInstance ()._aiItemhero;
		for (int i = 0; i < heros.Count; i++) {
			// Only pet-type entries in the hero list are affected, both their models and their
			// head info.
			if (heros [i]._iCurActor.IsType (ActorType.Pet)) {
				heros [i].ShowRenderObject (bshow);
				heros [i].ShowHeadInfo (bshow);
			}
		}
	}

	public AISystem _IAiInitiative {
		get {
			return _ai_initiative;
		}
	}
	
	public AISystem _ai {
		get {
			return _ai_passivity;
		}
	}
	
	public bool GetFriendsTransfer (ActorDummy della)
	{
		// Monsters share the enemy flag and everything else shares the hero flag.
		if (della.IsMonster ()) {
			return m_enemyTransfer;
		}
		return m_heroTransfer;
	}
	public void SetFriendsTransfer (ActorDummy della, bool val)
	{
		if (della.IsMonster ()) {
			m_enemyTransfer = val;
		} else {
			m_heroTransfer = val;
		}
	}
}
