/*
 * Runs one arena battle scene as a per-frame state machine: Waiting builds the scene once
 * resources are ready, Spawn fills HP and MP, PreFight and Fighting watch the connection, and
 * PostFight does nothing. Two lists, m_friends and m_enemies, hold the actor dummies; setup,
 * summon, restore and KO code all work on them, and the many list properties return these same two
 * lists. In a live fight a heartbeat timer, a ping coroutine and a disconnect timer drive the
 * weak-network and back-button UI, while a replay advances its record by elapsed milliseconds
 * instead. When the last hero dies, three chained coroutines run the camera rush, the KO effect
 * and the camera move; the last one sets ArenaSummaryWindow.IsShowWindow, which ShowPayoffWindow
 * waits on before jumping to a summary window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ElviTix.TableUtility;
using ElviTix.CommonDefine;
using com.elvitix.mo.message;

public class PVPArenaBattleCtrl : BattleSceneManager
{
	public Transform m_friends_object;
	public Transform m_enemies_object;
	
	protected Transform m_fight_camera;
	protected Transform m_fight_round;
	/// <summary>
	/// Dummies created with the friend flag by CreateArenaDummy or AddSummonDummy; RestoreBattle
	/// prunes it. MyHeros, m_attackerTeamHeros, mAList, myTeamEntity and heroList all return this
	/// same list object.
	/// </summary>
	protected List<ActorDummy> m_friends = new List<ActorDummy>();
	protected List<ActorDummy> m_enemies = new List<ActorDummy>();
	/// <summary>
	/// Seconds counted toward the next heartbeat in a live fight; it goes back to 0 on each send,
	/// and FightTime can overwrite it.
	/// </summary>
	protected float m_battle_timeVal = 0.0f;
	
	/// <summary>
	/// Seconds since OnRecieveMessage last reset it; past GameDefines.s_Arena_Disconnect_Time it
	/// brings up the back button.
	/// </summary>
	protected float m_iTotalTime = 0.0f;

	public int m_hero_pos_idx;
	public bool m_is_win;
	public float m_position_x;
	public float m_position_y;
	public float m_position_z;
	/// <summary>
	/// Position of the first dummy on the side opposite the dead hero, saved in
	/// PlayLastHeroDieEffect for MoveCameraToVictor.
	/// </summary>
	private Vector3 m_friendDummyPos;
	/// <summary>
	/// True when the dead hero's IsMonster is false; it picks the camera offsets, which pet is
	/// hidden and which list gets its animator speed restored at the end.
	/// </summary>
	private bool HeroDummyisLeft;
	public bool m_bIsCameraMoveOver;
	public bool m_bIsBackForward;
	/// <summary>
	/// Created in PlayLastHeroDieEffect, reused as the second camera target, and destroyed when
	/// MoveCameraToVictor ends.
	/// </summary>
	private GameObject m_tempTarget;
	private GameObject m_guiKo;
	private Effect m_effKO;

	public float m_delay_start_time = 1.0f;
	public float m_show_waiting_delay = 2.0f;
	public float m_first_distance_shift= 0.5f;

	public float m_target_height = 1.6f;
	/// <summary>
	/// Animator speed set on every dummy once the camera rush begins.
	/// </summary>
	public float m_start_time_scale = 0.08f;
	public float m_effect_speed = 0.1f;
	public float m_animation_speed = 0.5f;
	public float m_camera_back_time = 1.0f;
	public float m_camera_move_time = 1.0f;
	public float m_camer_slowdown_time = 0.7f;
	public float m_lookat_pos = 1.5f;
	/// <summary>
	/// Compared with the curve output, not with time: at 0.5 the die animation starts once the
	/// camera is half way along its curved path.
	/// </summary>
	public float m_duration = 0.5f;
	public float m_ko_duration = 0.5f; 
	public float m_ko_play_time = 0.2f;
	public float m_ko_white_delay_time = 0.2f;
	public float m_die_animation_time = 0.5f;
	
	public float m_shake_offset_x = 0.2f;
	public float m_shake_offset_y = 0.2f;
	public float m_shake_duration = 0.5f;
	public float m_window_shake_first = 0.1f;
	public float m_window_shake_end = 0.6f;

	/// <summary>
	/// Maps normalised time 0..1 to the blend factor for the rush toward the dead hero;
	/// m_camera_move_curve does the same for the later move.
	/// </summary>
	public AnimationCurve m_camera_speed_curve = new AnimationCurve();
	public AnimationCurve m_camera_move_curve = new AnimationCurve();

	/// <summary>
	/// -1 means no measurement yet. PingCheckProcess sets it to Int32.MaxValue when a ping is still
	/// outstanding after one heartbeat interval.
	/// </summary>
	public static int s_iDetectedPingTimeMS = -1;
	/// <summary>
	/// DateTime.MaxValue means no ping is outstanding; any other value left after a wait counts as
	/// an unanswered ping.
	/// </summary>
	public static DateTime s_PingStartTime = DateTime.MaxValue;
	public BattleWindow PVPAI { get { return BeheadSystem.GetInstance().CurBattleWindow; } }

	/// <summary>
	/// The as cast yields null when the shared instance is another BattleSceneManager subclass.
	/// </summary>
	public static PVPArenaBattleCtrl GetPVPInstance()
		{
		return s_instance as PVPArenaBattleCtrl;
	}

	public List<ActorDummy> MyHeros
	{
		get
		{
			return m_friends;
		}
		set
		{
			m_friends = value;
		}
	}

	public List<ActorDummy> EnemyHeros
	{
		get
		{
			return m_enemies;
		}
		set
		{
			m_enemies = value;
		}
	}
	public List<ActorDummy> m_attackerTeamHeros { get { return m_friends; } }
	public List<ActorDummy> m_defenderTeamHeros { get { return m_enemies; } }
	public List<ActorDummy> mAList { get { return m_friends; } }
	public List<ActorDummy> mBList { get { return m_enemies; } }
	public List<ActorDummy> myTeamEntity { get { return m_friends; } }
	public List<ActorDummy> enemTeamEntity { get { return m_enemies; } }
	public List<ActorDummy> heroList { get { return m_friends; } }
	public bool isReplay { get { return ArenaProcessManager.GetInstance().IsReplay; } }
	public BattleWindow HeroBar { get { return _battle_window; } }
	protected GameObject m_camera { get { return _main_camera; } }
	protected BattleState m_battle_state { get { return _battle_state; } set { _battle_state = value; } }
	protected static BattleSceneManager s_instance { get { return _instance; } }
	//! GRoot 资源就绪后在 Waiting 中处理一次
	protected bool resouce_ready;
	public bool mbFinalPlayer;
	public bool isResultCameraWork;
	public float appendingTime;
	/// <summary>
	/// Write-only, so callers can reset or shift the heartbeat counter.
	/// </summary>
	public float FightTime
	{
		set
		{
			m_battle_timeVal = value;
		}
	}

	/// <summary>
	/// Fills in a talent group amount when it is zero and marks the process as an arena battle, all
	/// before base.Start runs.
	/// </summary>
	protected override void Start()
		{
		if (GGameLogic.m_iTalentGroupAmmount == 0) 
			{
			GGameLogic.m_iTalentGroupAmmount = 131073;      
			}

		// An arena battle: the kind that a replay started from the last fight's summary saw reset
		// as that fight's level went (StopFight).
		GGameLogic.mEditProcess = (int)GameProcessType.GAME_PROCESS_ARENA_BATTLE;
		// For a replay that has no profile yet, record info is loaded here, ahead of the
		// MyPlayProfile check in the Waiting state.
		if (ArenaProcessManager.GetInstance().IsReplay == true) 
			{
			if (ArenaProcessManager.GetInstance().MyPlayProfile == null) 
				{
			 	ArenaProcessManager.GetInstance().InitPlayerRecordInfo();
				}
			}
		base.Start();

		}
	/// <summary>
	/// Clears performance data and stops the arena fight before the base teardown.
	/// </summary>
	protected override void OnDestroy()
		{
		DataManager.Instance.PerformanceData.clear();
		ArenaProcessManager.GetInstance().StopFight();
		base.OnDestroy();
		}

	protected override void Update()
		{
		switch (m_battle_state)
			{
			case BattleState.Waiting:			
				// The state leaves Waiting in this same frame, so this block runs once even though
				// only this class's resouce_ready, not GRoot's, is cleared.
				if (GRoot.instance.resouce_ready == true)
					{
					resouce_ready = false;
					// With no player profile the scene is not built: message 73 is shown, and
					// PostFight stops further work; OnDisconnectMsgOK handles the reply.
					if (ArenaProcessManager.GetInstance().MyPlayProfile == null)
						{
						MsgCenter.ShowMessage(73, new MsgCenter.MsgResult(this.OnDisconnectMsgOK), new string[0]);
						this.m_battle_state = BattleState.PostFight;
						return;
						}
					InitBattleScene();
					PlayBackGroudMusic();
					m_battle_state = BattleState.Spawn;

					//创建战斗界面窗口
					CreateBattleWindow();

					// Only live fights ping; CheckNetworkConnectTime also returns early during
					// replays.
					if(!ArenaProcessManager.GetInstance().IsReplay)
						{
						//开始Ping操作
						StartCoroutine(PingCheckProcess());
						}
					}
				break;
			case BattleState.Spawn:
				// Spawn lasts exactly one frame and then hands over to PreFight; only StartFight
				// moves the state on to Fighting.
				for (int i = 0; i < m_enemies.Count; i++)
					{
					m_enemies[i].InitHpMpInfo();
					}	
				for (int i = 0; i < m_friends.Count; i++)
					{
					m_friends[i].InitHpMpInfo();
					}
			
				HeroBar.onDataChanged(0,null);

				m_battle_state = BattleState.PreFight;
				break;
			case BattleState.PreFight:
				CheckNetworkConnectTime();
				CheckNetworkState();
				break;
			case BattleState.Fighting:
				if(ArenaProcessManager.GetInstance().IsReplay == true)
					{
					// The replay advances by frame time in whole milliseconds, truncated: 0.0166 s
					// becomes 16.
					ArenaProcessManager.GetInstance().PlayingRecordUpdate((int)(Time.deltaTime*1000));
					}
				else
					{
					m_battle_timeVal += Time.deltaTime;
					// With an interval of 1 s, a count of 1.02 sends a heartbeat and restarts from
					// 0, so the extra 0.02 s is dropped.
					if (m_battle_timeVal >= GameDefines.s_iArenaHeartBeatDeltaTime)
						{
						m_battle_timeVal = 0;
						ArenaProcessManager.GetInstance().SendMessage_HeartBeat();
						}
					//判断网络状态			
					CheckNetworkConnectTime();
					CheckNetworkState();
					}
				BeheadSystem.GetInstance().ArenaUpdate();
				break;
			case BattleState.PostFight:
				//战斗已经结束	
				break;
			}
		}

	/// <summary>
	/// Skipped for PVE. A reading of -1 never lights the weak-network effect, while Int32.MaxValue
	/// meets any int limit.
	/// </summary>
	private void CheckNetworkState()
		{
		if (!BeheadSystem.GetInstance().IsPVE)
			HeroBar.arenaLayout.SetWeekNetworkEffect(s_iDetectedPingTimeMS >= GameDefines.s_Arena_PingTime_Limit);
		}

	/// <summary>
	/// Each pass sends a ping, waits one heartbeat interval, then marks the ping as lost if
	/// s_PingStartTime is still set. The state is checked only after each wait.
	/// </summary>
	public IEnumerator PingCheckProcess()
		{
		s_iDetectedPingTimeMS = -1;
		s_PingStartTime = DateTime.MaxValue;

		WaitForSeconds delay = new WaitForSeconds(GameDefines.s_iArenaHeartBeatDeltaTime);
		while (this.m_battle_state != BattleState.PostFight)
			{
			ArenaProcessManager.GetInstance().SendMessage_Ping();
			yield return delay;
			if (PVPArenaBattleCtrl.s_PingStartTime != DateTime.MaxValue)
				{
				PVPArenaBattleCtrl.s_iDetectedPingTimeMS = Int32.MaxValue;
				}
		}

		}



	/// <summary>
	/// With root motion off, animation clips no longer move the actor transforms. The waiting
	/// indicator is hidden because the fight has started.
	/// </summary>
	public void StartFight()
		{
		DataManager.Instance.BattleDummy.FightStart = true;
		BattleCameraDummy.GetInstance().ResetCameraOrbit();
		m_battle_state = BattleState.Fighting;
		for (int i = 0; i < m_enemies.Count; i++)
			{
			m_enemies[i].m_ActorAnimator.applyRootMotion = false;
			}
		for (int i = 0; i < m_friends.Count; i++)
			{
			m_friends[i].m_ActorAnimator.applyRootMotion = false;
			}
		StopCoroutine(ShowWaitingMessageImp());
		HeroBar.arenaLayout.go_waiting.SetActive(false);
		}
	/// <summary>
	/// Any open dialog is answered with 0, and both teams lose their effects and porkerManager
	/// display. PostFight ends the ping loop after its current wait, and then the payoff wait
	/// begins.
	/// </summary>
	public void EndFight()
		{
		MsgCenter.MsgDialog dialog = MsgCenter.instance.GetCurMsgDialog;
		if (dialog != null)
			{
			MsgCenter.Submit(dialog.id, 0);
			}

		for (int i = 0; i < m_enemies.Count; i++)
			{
			m_enemies[i].RemoveAllEffect();
			m_enemies[i].porkerManager.show(false);
			}

		for (int i = 0; i < m_friends.Count; i++)
			{
			m_friends[i].RemoveAllEffect();
			m_friends[i].porkerManager.show(false);
			}
		DropManager.dropItemList.clear();
		m_battle_state = BattleState.PostFight;
		StartCoroutine(ShowPayoffWindow());
		}

	/// <summary>
	/// Polls every frame until MoveCameraToVictor sets IsShowWindow, then opens the summary window
	/// that matches the arena type.
	/// </summary>
	protected IEnumerator ShowPayoffWindow()
		{
		while (ArenaSummaryWindow.IsShowWindow == false)
			{
			yield return null;
			}
		if (ArenaSummaryWindow.IsGodsWar == ArenaType.GODSWARS)
			{
			WindowActor.CurrentStack.JumpToWindow("GodsWarsSummary", WindowActor.JumpType.forward, null, null);
			}
		else
			{
			WindowActor.WindowStack.Instance.JumpToWindow("ArenaSummaryWindow", WindowActor.JumpType.forward, null, null);
			}
		}

	/// <summary>
	/// Order matters: InitStage sets m_fight_round, which InitPet and InitPlayerHero then use for
	/// placement.
	/// </summary>
	protected override void InitBattleScene()
		{
		InitCamera();
		InitLight();
		InitStage();
		InitPet();
		InitPlayerHero();

		ArenaCameraAnim cameraAnim = this.GetComponent<ArenaCameraAnim>();
		// Without an ArenaCameraAnim on this object, the older ArenaCameraAnimOld is added to the
		// camera instead.
		if (cameraAnim == null)
		{
			m_camera.AddComponent<ArenaCameraAnimOld>();
		}
		else
		{
			cameraAnim.m_Camera = m_camera;
			cameraAnim.enabled = true;
		}

		

		DataManager.Instance.SkillSystem.ResetSlashLimit();
		}

	protected override void InitStage()
		{
		// The round is found by name in the loaded scene. The camera snaps to its "Camera Fight"
		// child, the same pose that PlayKoEffect restores later.
		m_fight_round = GameObject.Find("Round 1").transform;
		
		m_fight_camera = m_fight_round.FindChild("Camera Fight");
		if (null != m_fight_camera)
			{
			m_camera.transform.position = m_fight_camera.transform.position;
			m_camera.transform.rotation = m_fight_camera.transform.rotation;
			}	
		}
	
	/// <summary>
	/// CreateArenaDummy adds each dummy to its team list itself. FindPosition then lays out the
	/// whole team, and each dummy syncs to the round and faces forward.
	/// </summary>
	protected override void InitPlayerHero()
		{
		var players = ArenaProcessManager.GetInstance().MyPlayProfile.GetSortedArray();
		for (int i =0; i< players.Count;i++)
			{
			PVPArenaDummy actor = CreateArenaDummy(players[i],true);
			}			
		BattlePerform.FindPosition(m_fight_round, m_friends, true);

		for (int i = 0; i < m_friends.Count; i++)
			{
			 m_friends[i].UpdatePosition(GetFightRoundTrans());
			 m_friends[i].FaceToForward();
			}

		//Enemies
		var opponents = ArenaProcessManager.GetInstance().MyOpponentProfile.GetSortedArray();

		for (int i = 0; i < opponents.Count; i++)
			{
			PVPArenaDummy actor = CreateArenaDummy(opponents[i],false);
			}
		BattlePerform.FindPosition(m_fight_round, m_enemies, false);

		for (int i = 0; i < m_enemies.Count; i++)
			{
			 m_enemies[i].UpdatePosition(GetFightRoundTrans());
			 m_enemies[i].FaceToForward();
			}
		}
	/// <summary>
	/// Each pet, when one is created, is put at a spot found for it on the round and turned to face
	/// the round.
	/// </summary>
	protected override void InitPet()
		{	
		PetManager.GetInstance().SpawnObject();
		PetManager.GetInstance().CreatePVEArenaPetDummy_Hero();
		if (null != PetManager.GetInstance().m_pPvEArenaFriendPetDummy)
			{
			Vector3 hero_pet_pos = BattlePerform.FindHeroPetPosition(m_fight_round, PetManager.GetInstance().m_pPvEArenaFriendPetDummy);
			PetManager.GetInstance().m_pPvEArenaFriendPetDummy.transform.position= hero_pet_pos;
			PetManager.GetInstance().m_pPvEArenaFriendPetDummy.transform.LookAt(m_fight_round);
			}

		PetManager.GetInstance().CreatePVEArenaPetDummy_Monster();
		if (null != PetManager.GetInstance().m_pPvEArenaEnemyPetDummy)
			{
			Vector3 monster_pet_pos = BattlePerform.FindMonsterPetPosition(m_fight_round, PetManager.GetInstance().m_pPvEArenaEnemyPetDummy);
			PetManager.GetInstance().m_pPvEArenaEnemyPetDummy.transform.position= monster_pet_pos;
			PetManager.GetInstance().m_pPvEArenaEnemyPetDummy.transform.LookAt(m_fight_round);
			}	
		}

	public override void PauseActors()
		{
		}
	public override void ResumeActors()
		{
		}
	public override Transform GetFightCameraTrans()
		{
		return m_fight_camera;
		}
	public override Transform GetFightRoundTrans()
		{
		return m_fight_round;
		}

	/// <summary>
	/// Both teams and any existing pet move to the given layer.
	/// </summary>
	public override void SetActorLayer(int target)
	{
		for (int i = 0; i < m_friends.Count; i++)
		{
			m_friends[i].SetLayer(target);
		}
		for (int i = 0; i < m_enemies.Count; i++)
		{
			m_enemies[i].SetLayer(target);
		}
		if (null != PetManager.GetInstance().m_pPvEArenaFriendPetDummy)
		{
			PetManager.GetInstance().m_pPvEArenaFriendPetDummy.SetLayer(target);
		}
		if (null != PetManager.GetInstance().m_pPvEArenaEnemyPetDummy)
		{
			PetManager.GetInstance().m_pPvEArenaEnemyPetDummy.SetLayer(target);
		}
	}


	
	/// <summary>
	/// Builds an empty object named "#" plus the table id, adds the dummy, loads its model at once,
	/// and parents and lists it by side.
	/// </summary>
	protected PVPArenaDummy CreateArenaDummy(ChsHeroInfo chsHeroInfo, bool isMyHero)
		{
		GameObject new_object = new GameObject("#" + chsHeroInfo.m_Tid);
		Transform monsterObj = new_object.transform;
		PVPArenaDummy actorDataComponent = monsterObj.gameObject.AddComponent<PVPArenaDummy>();
		if (null != actorDataComponent)
			{
			actorDataComponent.ani = isMyHero;
			actorDataComponent.InitActorData(chsHeroInfo.m_Tid,chsHeroInfo.m_Job,chsHeroInfo.m_Level);
			actorDataComponent.actorData.ResetTalentSkill(chsHeroInfo.m_Talents);
			actorDataComponent.actorData.UpdateFightAttribute(null);
			CreateModelResourceImmediately(actorDataComponent);	
			if (isMyHero)
				{
				monsterObj.parent = m_friends_object.transform;
				m_friends.Add(actorDataComponent);
				}
			else
				{
				monsterObj.parent = m_enemies_object.transform;
				m_enemies.Add(actorDataComponent);
				}
			}
		return actorDataComponent;
		}
	
	/// <summary>
	/// A position equal to ArenaProcessManager Value means the player's own team. For example,
	/// Value 1 with position 2 searches m_enemies for a matching ActorIndex and returns null when
	/// there is no match.
	/// </summary>
	public PVPArenaDummy GetArenaDummy(int iPosition, int iRoleID)
		{
		List<ActorDummy> dummies = new List<ActorDummy>();
		if (ArenaProcessManager.GetInstance().Value == iPosition)
			{
			dummies = m_friends;	
			}	
		else
			{
			dummies= m_enemies;	
			}
		for (int i = 0; i < dummies.Count; ++i)
			{
			if (dummies[i].actorData.ActorIndex== iRoleID)
				{
				return dummies[i] as PVPArenaDummy;
				}
			}
		return null;
		}
	public PetDummy GetPetDummy(int iPosition)
		{
		if (ArenaProcessManager.GetInstance().Value == iPosition)
			{
			return PetManager.GetInstance().m_pPvEArenaFriendPetDummy;	
			}	
		else
			{
			return PetManager.GetInstance().m_pPvEArenaEnemyPetDummy;	
			}
		}

	/// <summary>
	/// The side is chosen by the same Value rule as GetArenaDummy. Stats come from the Monster row
	/// at job 1 and level 1, and ActorIndex is set to the role id so that GetArenaDummy can find
	/// the summon.
	/// </summary>
	public void AddSummonDummy(int iPosition, int iRoleID, int iTableID, float fPosX, float fPosZ)
		{
		GameObject new_object = new GameObject("#" + iRoleID);
		Transform monsterObj = new_object.transform;
		PVPArenaDummy actorDataComponent = monsterObj.gameObject.AddComponent<PVPArenaDummy>();
		if (null != actorDataComponent)
			{
			if (ArenaProcessManager.GetInstance().Value == iPosition)
				{
				actorDataComponent.ani = true;
				}
			else
				{
				actorDataComponent.ani = false;
				}

			Monster monsterData = TableManager.GetInstance().GetData<Monster>(iTableID);
			actorDataComponent.InitActorData(monsterData.NameID, 1, 1);
			actorDataComponent.actorData.ResetTalentSkill(monsterData.Talent1);
			actorDataComponent.actorData.UpdateFightAttribute(null);
			CreateModelResourceImmediately(actorDataComponent);	
			
			actorDataComponent.actorData.ActorIndex = iRoleID;

			if (actorDataComponent.ani)
				{
				monsterObj.parent = m_friends_object.transform;
				m_friends.Add(actorDataComponent);
				}
			else
				{
				monsterObj.parent = m_enemies_object.transform;
				m_enemies.Add(actorDataComponent);
				}

			// The x coordinate is mirrored when Value is not 1: fPosX 3 becomes -3. Unlike
			// RestoreDummy, it is not scaled by 0.01.
			if (ArenaProcessManager.GetInstance().Value != 1)
				{
				fPosX = -fPosX;
				}
			actorDataComponent.SetLayer(11);
			actorDataComponent.ActorPosition = new Vector3(fPosX, 0, fPosZ);

			actorDataComponent.m_ActorAnimator.applyRootMotion = false;
			actorDataComponent.UpdatePosition(GetFightRoundTrans());
			}
		}


	/// <summary>
	/// Any incoming message resets the disconnect timer. If the limit had been passed, dialog 336
	/// is submitted and the back button plays forback, and OnBackTweenPlayOver hides it when the
	/// reverse leg ends.
	/// </summary>
	public void OnRecieveMessage()
		{
		if (m_iTotalTime > GameDefines.s_Arena_Disconnect_Time)
			{
			MsgCenter.Submit(336, 0);
			HeroBar.arenaLayout.go_back_button.m_Tween.onFinished = new TweenCtrl.VoidDelegate(this.OnBackTweenPlayOver);
			HeroBar.arenaLayout.go_back_button.m_Tween.Play(new TweenCtrl.PlayMode[] { TweenCtrl.PlayMode.forback });
			}
		m_iTotalTime = 0;
		}

	/// <summary>
	/// Counts seconds without a message. The activeSelf check shows the back button and hides the
	/// waiting indicator just once for each outage.
	/// </summary>
	public void CheckNetworkConnectTime()
		{
		if (ArenaProcessManager.GetInstance().IsReplay == true)
			{
			return;
			}
		if (HeroBar == null)
			{
			return;

			}
		m_iTotalTime += Time.deltaTime;
		if (m_iTotalTime > GameDefines.s_Arena_Disconnect_Time && HeroBar.arenaLayout.go_back_button.gameObject.activeSelf == false)
			{
			HeroBar.arenaLayout.go_back_button.gameObject.SetActive(true);
			HeroBar.arenaLayout.go_back_button.m_Tween.Play(new TweenCtrl.PlayMode[] { TweenCtrl.PlayMode.once });
			HeroBar.arenaLayout.go_waiting.SetActive(false);
			}
		}

	private void OnBackTweenPlayOver(TweenCtrl.PlayMode mode, bool reverse)
		{
		if (reverse && mode == TweenCtrl.PlayMode.forback)
			{
			HeroBar.arenaLayout.go_back_button.gameObject.SetActive(false);
			}
		}
	/// <summary>
	/// Always returns true; only code 3 loads the Main scene.
	/// </summary>
	public bool OnDisconnectMsgOK(int code)
		{
		if (code == 3)
			{
			SceneManager.instance.loadScene("Main", null, true);
			}
		return true;
		}

	/// <summary>
	/// The camera offsets are fixed per arena type and side: in a normal arena with the left hero
	/// dead they are (-7, 2, 0).
	/// </summary>
	public void PlayLastHeroDieEffect(ActorDummy deadHero)
		{
		HeroDummyisLeft = !deadHero.IsMonster();
		
		//[WARNING]此处硬写数据，如果策划修改摄像机位置，需要调整这里
		//弹头位置
		if(ArenaSummaryWindow.IsGodsWar==ArenaType.GODSWARS)
			{
			if (HeroDummyisLeft)
				{
				m_position_x = -3f;
				m_position_y = 1f;
				m_position_z = -5f;
				}
			else
				{
				m_position_x = -3f;
				m_position_y =1f;
				m_position_z = 5f;
				}
		}
		else
			{
			if (HeroDummyisLeft)
				{
				m_position_x = -7f;
				m_position_y = 2f;
				m_position_z=0f;
				}
			else
				{
				m_position_x = 7;
				m_position_y =2;
				m_position_z=0;
				}
		}

		// The opposite team's first dummy becomes the target for the later camera move.
		m_friendDummyPos = (!HeroDummyisLeft) ? m_friends[0].dummyObject.transform.position : m_enemies[0].dummyObject.transform.position;
		//隐藏Hydra界面
		BattleWindow bw = (WindowManager.instance.findWindow("BattleWindow")) as BattleWindow;
		if (null != bw)
			{
			bw.gameObject.SetActive(false);
			}


		//创建临时目标
		GameObject temp_target_obj= new GameObject("Temp Target");
		Vector3 targetPos = deadHero.dummyObject.transform.position; 
		targetPos.y += m_lookat_pos;
		// The target starts at the dead hero, moves the m_first_distance_shift fraction toward the
		// camera (0.5 is half way), is lifted to m_target_height above the hero, and looks at a
		// point m_lookat_pos above the hero.
		temp_target_obj.transform.position = deadHero.dummyObject.transform.position;
		temp_target_obj.transform.position = Vector3.Slerp(temp_target_obj.transform.position, m_camera.transform.position, m_first_distance_shift);
		temp_target_obj.transform.position = new Vector3(temp_target_obj.transform.position.x, deadHero.dummyObject.transform.position.y + m_target_height, temp_target_obj.transform.position.z);
		temp_target_obj.transform.LookAt(targetPos);
		m_tempTarget = temp_target_obj;
		StartCoroutine(CamerFastMove(temp_target_obj.transform,deadHero));
		}



	/// <summary>
	/// Waits until the dead actor's friend list has at most one member, then slows all animators
	/// and slerps the camera along m_camera_speed_curve. If the curve never rises above m_duration,
	/// the die animation and KO never start.
	/// </summary>
	IEnumerator CamerFastMove(Transform targetPosTransform,ActorDummy deadActorTemp)
		{
		while (deadActorTemp.GetFriendList().Count > 1)
			{
			yield return null;
			}
		//设置Animator速度
		for (int i = 0; i < m_friends.Count; i++)
			{
			m_friends[i].SetAnimatorSpeed(m_start_time_scale);
			}
		for (int i = 0; i < m_enemies.Count; i++)
			{
			m_enemies[i].SetAnimatorSpeed(m_start_time_scale);
			}
		Vector3 cur_pos = m_camera.transform.position;
		Quaternion cur_rotation = m_camera.transform.rotation;
		float cur_localTime = 0.0f;
		bool bIsDeadPlayed = true;		
		while (cur_localTime < m_camera_move_time)
			{

			cur_localTime += Time.deltaTime;
			
				
			float interp = m_camera_speed_curve.Evaluate(cur_localTime/ m_camera_move_time);
			m_camera.transform.position = Vector3.Slerp(cur_pos, targetPosTransform.position, interp);
			m_camera.transform.rotation = Quaternion.Slerp(cur_rotation, targetPosTransform.rotation, interp);
			
			

			// bIsDeadPlayed makes the die animation, dead skill and KO coroutine fire only on the
			// first frame past the threshold.
			if (bIsDeadPlayed == true && interp > m_duration)
				{
				//死亡动作
				deadActorTemp.SetAnimatorSpeed(m_animation_speed);
				deadActorTemp.PlayAnimation("Die",true,null);
				deadActorTemp.m_isDieAnimating = true;

				//弹开效果
				deadActorTemp.PlayDeadSkill();

				StartCoroutine(PlayKoEffect(deadActorTemp));
				bIsDeadPlayed = false;
				}
			
			yield return 0;
			}
		}


	/// <summary>
	/// With the default fields the waits add up to 0.2+0.1+0.6+0.5+0.2+1.0+0.5 = 3.1 s before
	/// MoveCameraToVictor starts. All animators are frozen between the two shakes and restored
	/// after the KO effect stops.
	/// </summary>
	IEnumerator PlayKoEffect(ActorDummy deadActor)
	{
		yield return new WaitForSeconds(m_ko_play_time);
		//设置KO动画
		//遮罩
		m_guiKo = GameObject.Find("UI_Root/Camera/UIEffects");
		m_effKO = EffectManager.Instance.play(1129, null, m_guiKo);
		m_effKO.SetPlaybackSpeed(m_effect_speed);

		AudioSystem.instance.play(217, null, AudioSystem.SwitchType.Fade);

		yield return new WaitForSeconds(m_window_shake_first);

		AudioSystem.instance.play(126, null, AudioSystem.SwitchType.Fade);
	
		iTween.ShakePosition(m_camera, iTween.Hash("amount", new Vector3(m_shake_offset_x, m_shake_offset_y, 0), "time", m_shake_duration));

		//远程大招冲击弹运动停止
		if (deadActor)
		{
			deadActor.m_ActorAnimator.enabled = false;
		}


		for (int i = 0; i < m_friends.Count; i++)
		{
			m_friends[i].SetAnimatorSpeed(0);
		}
		for (int i = 0; i < m_enemies.Count; i++)
		{
			m_enemies[i].SetAnimatorSpeed(0);
		}



		yield return new WaitForSeconds(m_window_shake_end);

		AudioSystem.instance.play(126, null, AudioSystem.SwitchType.Fade);
		
		iTween.ShakePosition(m_camera, iTween.Hash("amount", new Vector3(m_shake_offset_x, m_shake_offset_y, 0), "time", m_shake_duration));

		// When the dead actor's IsMonster is false, the enemies list is cleared; otherwise the
		// friends list is.
		List<ActorDummy> heroList = deadActor.IsMonster() ? m_friends : m_enemies;
		
		for (int i = 0; i < heroList.Count; i++)
		{
			heroList[i].RemoveAllEffect();
			heroList[i].porkerManager.show(false);
		}

		PetDummy sidePet = HeroDummyisLeft ? PetManager.GetInstance().m_pPvEArenaFriendPetDummy : PetManager.GetInstance().m_pPvEArenaEnemyPetDummy;
		if (null != sidePet)
			sidePet.ShowRenderObject(false);
		//删除所有的Effect
		
		GameObject battleEffects = GameObject.Find("Effects");
		if (battleEffects != null)
		{
			// The loop runs backward because DestroyImmediate removes each child at once, which
			// would shift the indices of a forward loop.
			for (int i = battleEffects.transform.childCount - 1; i >= 0; i--)
				GameObject.DestroyImmediate(battleEffects.transform.GetChild(i).gameObject);
		}
		
		yield return new WaitForSeconds(m_ko_duration);
		
		//屏幕恢复
		m_effKO.stop();
		
		//开启被动画
		if (deadActor)
		{
			deadActor.m_ActorAnimator.enabled = true;
		}
		
		//恢复动作时间
		for (int i = 0; i < m_friends.Count; i++)
		{
			m_friends[i].SetAnimatorSpeed(m_animation_speed);
		}
		for (int i = 0; i < m_enemies.Count; i++)
		{
			m_enemies[i].SetAnimatorSpeed(m_animation_speed);
		}

		//白光效果
		yield return new WaitForSeconds(m_ko_white_delay_time);


		EffectManager.Instance.play(1128, null, m_guiKo);

		yield return new WaitForSeconds(m_camera_back_time);
		// The camera returns to the stage camera pose set up in InitStage.
		m_camera.transform.position = m_fight_camera.transform.position;
		m_camera.transform.rotation = m_fight_camera.transform.rotation;
		
		yield return new WaitForSeconds(m_die_animation_time);
		StartCoroutine(MoveCameraToVictor());

	}
	/// <summary>
	/// Reuses the temporary target: it is placed at m_friendDummyPos, pulled toward the camera and
	/// shifted by the offsets. In a normal arena with the left hero dead it ends 7 units toward -x
	/// and 2 units higher than usual.
	/// </summary>
	IEnumerator MoveCameraToVictor()
	{
		if (!HeroDummyisLeft)
		{
			AudioSystem.instance.play(19, null, AudioSystem.SwitchType.Fade);
		}
		else
		{
			AudioSystem.instance.play(20, null, AudioSystem.SwitchType.Fade);
		}


		GameObject ObjTemp = m_tempTarget;  

		Vector3 targetPosTemp = m_friendDummyPos;
		targetPosTemp.y += m_lookat_pos;
		
		ObjTemp.transform.position = m_friendDummyPos;
		ObjTemp.transform.position = Vector3.Slerp(ObjTemp.transform.position, m_camera.transform.position, m_first_distance_shift);

		//根据左右弹头，修改临时相机位置	
		ObjTemp.transform.position = new Vector3(ObjTemp.transform.position.x + m_position_x, m_friendDummyPos.y + m_target_height + m_position_y,ObjTemp.transform.position.z+m_position_z);

		ObjTemp.transform.LookAt(targetPosTemp);
		Transform targetPosTransform = ObjTemp.transform;
		Vector3 cur_pos = m_camera.transform.position;
		Quaternion cur_rotation = m_camera.transform.rotation;
		float cur_localTime = 0.0f;
		
		while (cur_localTime < m_camera_move_time)
			{

			cur_localTime += Time.deltaTime;
			float interp = m_camera_move_curve.Evaluate(cur_localTime / m_camera_move_time);
			m_camera.transform.position = Vector3.Slerp(cur_pos, targetPosTransform.position, interp);
			m_camera.transform.rotation = Quaternion.Slerp(cur_rotation, targetPosTransform.rotation, interp);
			yield return 0;
			}

		Destroy(m_tempTarget);
		// The dead hero's side picks which list returns to speed 1 and idles; IsShowWindow then
		// releases ShowPayoffWindow.
		List<ActorDummy> heroList = HeroDummyisLeft ? m_enemies : m_friends;
		
		for (int i = 0; i < heroList.Count; i++)
		{
			heroList[i].SetAnimatorSpeed(1);
		}

		m_bIsCameraMoveOver = true;
		for (int i = 0; i < heroList.Count; i++)
			heroList[i].OnIdel();
		ArenaSummaryWindow.IsShowWindow = true;

	}
	public void ShowWaitingMessage()
	{
		StartCoroutine(ShowWaitingMessageImp());
	}
	/// <summary>
	/// After m_show_waiting_delay (2 s by default), shows the waiting indicator only if the fight
	/// still has not started.
	/// </summary>
	IEnumerator ShowWaitingMessageImp()
	{
			yield return new WaitForSeconds(m_show_waiting_delay);

			if (m_battle_state != BattleState.Fighting)
			{
				HeroBar.arenaLayout.go_waiting.SetActive(true);
			}

	}

	/// <summary>
	/// Pending slash and pile states are closed and skill UI comes back. Each dummy then takes its
	/// server state, matched by m_HeroPos against ActorIndex, or is removed when none matches.
	/// </summary>
	public void RestoreBattle(SCRestoreBattle info)
		{		
		BeheadSystem.GetInstance().ArenaPileFinish();
		BeheadSystem.GetInstance().ArenaSlashCancel();
		BattleSceneManager.GetInstance().ResumeActors();
		EffectManager.Instance.resume();

		if (null != BattleSceneManager.GetInstance().m_battle_window)
			{
			BattleSceneManager.GetInstance().m_battle_window.showSkillButton(true);		
			BattleSceneManager.GetInstance().m_battle_window.beheadUI.OnEnable();
			}

		
		// The loop runs backward so that RemoveAt does not skip the next dummy.
		for (int i = m_friends.Count - 1; i >= 0; i--)
			{
			ActorDummy dummy = m_friends[i];
			ChsHeroState state = null;
			// state goes back to null on each miss, so a search with no match leaves it null.
			for(int j=0;j< info.my_herostateLength;j++)
				{
				state  = info.GetMy_hero_state(j);
				if (state.m_HeroPos == dummy.actorData.ActorIndex)
					{
					break;
					}
				else 
					{
					state = null;
					}
				}
			
			if (state != null)
				{
				RestoreDummy(dummy, state);
				}
			else
				{
				dummy.RemoveActor();
				m_friends.RemoveAt(i);
				}
			}

		for (int i = m_enemies.Count - 1; i >= 0; i--)
			{
			ActorDummy dummy = m_enemies[i];
			ChsHeroState state = null;
			for(int j=0;j< info.his_herostateLength;j++)
				{
				state= info.GetHis_hero_state(j);
				if (state.m_HeroPos == dummy.actorData.ActorIndex)
					{
					break;
					}
				else 
					{
					state = null;
					}
				}
			if (state != null)
				{
				RestoreDummy(dummy, state);
				}
			else
				{
				dummy.RemoveActor();
				m_enemies.RemoveAt(i);
				}
			}
		DataManager.Instance.BattleDummy.changeMyHp();
		DataManager.Instance.BattleDummy.changeHisHp();
		

		// The maximum HP bars are rebuilt from the server totals, also sent in hundredths: 250000
		// becomes 2500.
		if (BeheadSystem.GetInstance().Hydra != null && BeheadSystem.GetInstance().Hydra.arenaLayout!= null)
			{
			BeheadSystem.GetInstance().Hydra.arenaLayout.myBlood.SetMaxBlood(info.m_MyTotalHp*0.01f);
			BeheadSystem.GetInstance().Hydra.arenaLayout.hisBlood.SetMaxBlood(info.m_HisTotalHp*0.01f);
			BeheadSystem.GetInstance().Hydra.arenaLayout.myBlood.DebugBlood();
			BeheadSystem.GetInstance().Hydra.arenaLayout.hisBlood.DebugBlood();
			}
		}

	/// <summary>
	/// Server values arrive in hundredths: an m_Hp of 12345 becomes 123.45. A job mismatch
	/// transforms the dummy from the other job (0 or 1) into the sent one.
	/// </summary>
	public void RestoreDummy(ActorDummy dummy, ChsHeroState state)
		{
		dummy.actorData.SetHp(state.m_Hp*0.01f);
		dummy.actorData.SetMp(state.m_Mp*0.01f);
		dummy.actorData.Attributes[0].CurrentValue = (MyFloat)(state.m_SlashDamage*0.01f);
		dummy.EnableEndingSkill((state.m_UltimateSkill>0));
		dummy.EnableTransformSkill((state.m_TransformSkill>0));
		if (dummy.dummyJob != state.m_Job)
			{
			dummy.TransformFromTo(state.m_Job == 1 ? 0 : 1, state.m_Job);
			}
		// The x coordinate is mirrored on the state object itself when Value is not 1. After
		// scaling, an m_PosX of 350 lands at 3.5 or -3.5, and z stays where it was.
		if (ArenaProcessManager.GetInstance().Value != 1)
			{
			state.m_PosX = -state.m_PosX;

			}
		dummy.ActorPosition = new Vector3(state.m_PosX * 0.01f, 0, dummy.ActorPosition.z);

		// Root motion and Run are switched off so that the actor stands at the restored position.
		dummy.m_ActorAnimator.applyRootMotion = false;
		dummy.m_ActorAnimator.SetBool("Run", false);
		dummy.UpdatePosition(GetFightRoundTrans());
		}


}
