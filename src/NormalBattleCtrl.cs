/*
 * Runs a battle of up to three rounds as a per-frame state machine. Update waits for resources and
 * builds the scene, then the party walks to a show point. Once every hero and the pet report their
 * show end, the party walks to the current round's area. Each round's monsters stay hidden until
 * PlayerHeroMove activates their group and AI; heroes reporting ready, or the fixed camera
 * arriving, start the round fight. CheckWinOrLose either ends the battle or enters PostFight,
 * where Update waits for the party to settle and drops to clear before advancing m_RoundCompleted
 * and repeating the walk. m_RoundCompleted indexes the per-round arrays throughout, and
 * m_BattleEventIndex is the arrival counter shared by both counting handlers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.elvitix.mo.message;
using ElviTix.TableUtility;

public class NormalBattleCtrl : BattleSceneManager
{
	/// <summary>
	/// InitStage takes this and m_ShowPos from the first round's object; heroes and the pet start
	/// at the spawn point, and heroes face the show point.
	/// </summary>
	protected Transform m_SpawnPos;
	protected Transform m_ShowPos;
	/// <summary>
	/// Seconds spent in the Moving state for the current walk. PlayerHeroMove resets it, and
	/// UpdateCenterPosInTeam forces positions once it passes GameDefines.s_ForceMoveTime.
	/// </summary>
	protected float m_MoveToFightTime = 0;
	/// <summary>
	/// One entry per round, filled by InitStage from each round object and its "Camera Show" and
	/// "Camera Fight" children. All three arrays are indexed by m_RoundCompleted, so at most three
	/// rounds fit.
	/// </summary>
	protected Transform[] m_RoundMoveCam = new Transform[3];
	protected Transform[] m_RoundFightCam = new Transform[3];
	protected Transform[] m_RoundTransform = new Transform[3];
	/// <summary>Heroes (and pet) that have sent their show-end or ready event in this step.</summary>
	protected int m_BattleEventIndex;
	/// <summary>Failed checks that spoil a perfect win.</summary>
	protected int m_PerfectFightTotalFail;
	/// <summary>Whether battle debug information is shown.</summary>
	public static bool m_debug_info;
	
	/// <summary>
	/// Called through Invoke from the Spawn state 0.1 seconds later; it walks the party toward
	/// m_ShowPos and resets the soul drop chance for the new instance.
	/// </summary>
	protected void StartInstanceFight()
	{
		PlayerHeroMove(m_ShowPos);
		DropManager.Instance.ResetSoulDropChance();
	}
	
	/// <summary>
	/// Started once the battle is in PreFight and the camera is in fight position. If a BattleBegin
	/// sitcom triggers, OnBattleBegin is handed over as its callback; otherwise the battle camera's
	/// wait time passes before OnBattleBegin is called here.
	/// </summary>
	protected IEnumerator StartRoundFight()
	{
		List<ActorDummy> monsterList = MonsterManager.GetInstance().m_MonsterList;
		// [buff][wait] for all monster being ready.
		for (int i = int.MaxValue; i >= 0;)
		{
			while (i < monsterList.Count)
			{
				if (!monsterList[i].m_Flow[(int)BattleFlow.BeforeFight] || !monsterList[i].m_Flow[(int)BattleFlow.AfterBrithTurn])
				{
					yield return null;	//next frame use
					break;
				}
				++i;
			}
			if (i >= monsterList.Count)
				break;
		}

		if (SitcomSystem.Instance.BattleTrigger(SitcomSystem.BattleTriggerType.BattleBegin, OnBattleBegin))
		{
		}
		else
		{
			yield return new WaitForSeconds(m_BattleCamera.m_wait_time);
			OnBattleBegin();
		}
	}
	
	/// <summary>
	/// Called right after m_RoundCompleted is advanced, so it looks up the monster group of the
	/// round about to start. It returns false past the last round or when that group has no
	/// AudioID, leaving the current music playing.
	/// </summary>
	bool playBossBgMusic()
	{
		if(m_RoundCompleted >= m_MaxRound)
			return false;

		MonsterGroup oMonsterGroup = TableManager.GetInstance().GetData<MonsterGroup>(DataManager.Inst.m_FBData.CopyConfig.MonsterGroupIds[m_RoundCompleted]);

		if(oMonsterGroup == null || oMonsterGroup.AudioID == 0)
			return false;

		StartCoroutine(playBossBgMusicFunc(oMonsterGroup));
		return true;
	}

	IEnumerator playBossBgMusicFunc(MonsterGroup oMonsterGroup)
	{
		while(SitcomSystem.Instance.isPlaying())	// hack...
		{
			yield return null;
		}

		// AudioIDs is a comma-separated list played one after another before the looping track,
		// while AudioID is the track kept looping afterwards.
		List<int> playCandidate = null;	// 可能以列表内容播放
		int loopHowMany = oMonsterGroup.AudioID;
		if(string.IsNullOrEmpty(oMonsterGroup.AudioIDs) == false)	// 如果有多个
		{
			playCandidate = new List<int>();
			playCandidate.AddRange(MainToolkit.StringToIntArray(oMonsterGroup.AudioIDs, ',', true));
		}

		AudioSystem.Instance.stopBackgroundMusic();
		if(playCandidate != null)
		{
			for(int j=0, iLen=playCandidate.Count;j<iLen;j++) // 先把能播的尽量播
			{
				if(GConfig.s_bSoundOn)
				{
					AudioSystem.Audio bossAudio = AudioSystem.Instance.play(playCandidate[j]);
					if(bossAudio != null)
					{
						// Each candidate is waited on while it is not yet in the Run state or an
						// audio source for its id can still be found, so the next one starts only
						// after the previous one ends. With sound off, no candidate is played.
						while(bossAudio.m_State != AudioSystem.StateType.Run || SEToolkit.FindAudioSrc(playCandidate[j]) != null)
						{
							yield return null;
						}
					}
				}
			}
		}
		
		yield return new WaitForSeconds(GameDefines.GetInstance().m_BossBGMusicDelayTime);	// 间隔n秒
		AudioSystem.Instance.play(loopHowMany);	// 一直loop指定id
	}

	/// <summary>
	/// Waits a frame, then sends each active hero to its slot from BattlePerform.FindPosition and
	/// the pet to its pet slot. posList is indexed by hero index, so inactive heroes still take up
	/// a slot.
	/// </summary>
	protected IEnumerator StartMove(Transform tf)
	{
		yield return null;

		List<ActorDummy> heroList = HeroManager.GetInstance().m_HeroList;
		List<Vector3> posList = BattlePerform.FindPosition(tf, heroList, true);
		for (int i = 0; i < heroList.Count; ++i)
		{
			if (heroList[i].gameObject.activeSelf)
				heroList[i].StartMove(posList[i]);
		}
		if (null != PetManager.GetInstance().m_PetDummy)
		{
			Vector3 pos = BattlePerform.FindHeroPetPosition(tf, PetManager.GetInstance().m_PetDummy);
			PetManager.GetInstance().m_PetDummy.StartMove(pos);
		}
		// The cam follow the hero's group if it is a monster group now.
		if (m_RoundCompleted >= 0)
			BattleCameraDummy.GetInstance().m_BattleCameraType = BattleCameraDummy.BattleCameraType.FollowCamera;
	}
	
	/// <summary>
	/// Fallback for a walk that took too long: it places heroes and the pet directly at the round
	/// area, then enters PreFight and clears the event counter as OnHeroReadyFight does, starting
	/// the fight at once if the camera is already in fight position.
	/// </summary>
	protected void ResetHeroPosition(Transform round)
	{
		List<ActorDummy> heroList = HeroManager.GetInstance().m_HeroList;
		List<Vector3> posList = BattlePerform.FindPosition(round, heroList, true);
		for (int i = 0; i < heroList.Count; ++i)
		{
			if (heroList[i].gameObject.activeSelf)
				heroList[i].UpdatePosition(round);
		}
		if (null != PetManager.GetInstance().m_PetDummy)
		{
			Vector3 pos = BattlePerform.FindHeroPetPosition(round, PetManager.GetInstance().m_PetDummy);
			PetManager.GetInstance().m_PetDummy.SetPosition(pos);
		}
		m_BattleState = BattleState.PreFight;
		m_BattleEventIndex = 0;
		// 已经在战场当中
		if (BattleCameraDummy.GetInstance().IsInFightPosition())
		{
			StartCoroutine(StartRoundFight());
		}
		else
		{
			MoveToFightCamera();
		}
	}
	
	/// <summary>
	/// Starts the walk to tf and, past the first round, restores heroes after the fight. With a
	/// round index of zero or more it also enters Moving, points m_pReferenceTransform at the round
	/// area, shows that round's monster root, makes its group the live monster list and loads the
	/// group's AI tree. A negative index only starts the walk.
	/// </summary>
	protected void PlayerHeroMove(Transform tf)
	{
		List<ActorDummy> heroList = HeroManager.GetInstance().m_HeroList;

		if(m_RoundCompleted > 0)
			StartCoroutine(StartMove(tf));
		else
			StartCoroutine(StartMove(tf));

		if(m_RoundCompleted > 0)
			StartCoroutine(RecoverHeroAfterFight());

		if (m_RoundCompleted >= 0)
		{
			m_MoveToFightTime = 0;
			m_BattleState = BattleState.Moving;
			m_pReferenceTransform = GetFightRoundTrans().GetComponent<RefTransform>();
			MonsterManager.GetInstance().m_MonsterRoot[m_RoundCompleted].SetActive(true);
			MonsterManager.GetInstance().m_MonsterList = MonsterManager.GetInstance().m_MonsterGroupList[m_RoundCompleted];
			
			BattleBuffManager.GetInstance().InitMonsterBuff();
			FBData fbData = DataManager.Inst.m_FBData;
			int aitreeId = fbData.MonsterGroups[m_RoundCompleted].AIID;
			BattleSceneManager.GetInstance().m_BattleLogic.SetAI(aitreeId, true);
			for(int i = 0, iLen = heroList.Count; i < iLen; ++i)	// 由于英雄也要在满场的时候切换技能，所以这个要放在这里
			{
				heroList[i].m_SkillCommandPool.Clear();
			}
		}
	}
	
	/// <summary>
	/// Per-frame work of the Moving state: the camera reference object follows the party's center
	/// and the first hero's facing.
	/// </summary>
	protected void UpdateCenterPosInTeam()
	{
		m_MoveToFightTime += Time.deltaTime;
		// Once the timer passes the limit, ResetHeroPosition switches the state to PreFight, so
		// Update stops calling this for that walk.
		if(m_MoveToFightTime > GameDefines.s_ForceMoveTime)
		{
			//强制复位
			LogManager.GetInstance().LogError("Reset Hero Position.");
			ResetHeroPosition(GetFightRoundTrans());
		}

		List<ActorDummy> heroList = HeroManager.GetInstance().m_HeroList;
		BattleCameraDummy.GetInstance().m_ReferenceObject.transform.position = GetCenterPos(heroList);
		BattleCameraDummy.GetInstance().m_ReferenceObject.transform.rotation = heroList[0].m_MeshTransform.transform.rotation;

		// set camera in FightRound into FightPosition.
		if(m_pReferenceTransform.m_fix_forward_dist != 0 && BattleCameraDummy.GetInstance().m_BattleCameraType == BattleCameraDummy.BattleCameraType.FollowCamera && heroList.Count > 0)
		{
			float remainingDistance = heroList[0].GetRemainingDistance();
			if(remainingDistance > 0 && remainingDistance < m_pReferenceTransform.m_fix_forward_dist)
			{
				MoveToFightCamera();
			}
		}
	}

	/// <summary>
	/// Callback for battle end and failure sitcoms. Once the battle is finished, a local story
	/// instance where the player's HP is zero or below returns to the start scene; otherwise
	/// BattleOver runs.
	/// </summary>
	private void OnSitcomComplete()
	{
		if(IsBattleFinished())
		{
			if(GConfig.is_local_story_fb && PlayerManager.GetInstance().m_HpCur <= 0)
			{
				GGameLogic.exitStartScene();
			}
			else
			{
				StartCoroutine(BattleOver());
			}
		}
	}

	/// <summary>
	/// Uses the round's "Camera Show" object. With iTween events, the camera tracks its "Camera"
	/// child while every event plays; without them, that object becomes a fixed camera target. A
	/// round with no show camera goes straight to its "Camera Fight" object.
	/// </summary>
	public void MoveToFightCamera()
	{
		Transform cameraFixedAnimation = m_RoundMoveCam[m_RoundCompleted];
		if(null != cameraFixedAnimation)
		{
			iTweenEvent[] events = cameraFixedAnimation.GetComponentsInChildren<iTweenEvent>();
			if(events.Length > 0)
			{
				BattleCameraDummy.GetInstance().SetTrackTransform(cameraFixedAnimation.FindChild("Camera"));
				for(int i = 0, iLen = events.Length;i<iLen;i++)
				{
					events[i].Play();
				}
			}
			else
			{
				BattleCameraDummy.GetInstance().SetFixCamera(cameraFixedAnimation);
			}
		}
		else
		{
			BattleCameraDummy.GetInstance().SetFixCamera(m_RoundFightCam[m_RoundCompleted]);
		}
	}

	/// <summary>
	/// A perfect win needs m_PerfectFightTotalFail at zero and no non-pet hero for which
	/// HpLessThan(0.8f) is true; a pet's HP is not checked.
	/// </summary>
	protected bool IsPerfectWin()
	{
		if(m_PerfectFightTotalFail > 0)
			return false;

		List<ActorDummy> heroList = HeroManager.GetInstance().m_HeroList;
		for(int i = 0, iLen = heroList.Count; i<iLen; i++)
		{
			if(!heroList[i].m_ActorData.IsType(ActorType.Pet) && heroList[i].HpLessThan(0.8f))
				return false;
		}

		return true;
	}

	/// <summary>
	/// A Default fight type is switched to Story before the base start runs.
	/// </summary>
	protected override void Start()
	{
		if(GGameLogic.CurrentFightType == GGameLogic.ENUM_FIGHT_TYPE.Battle_Type_Default)
			GGameLogic.CurrentFightType = GGameLogic.ENUM_FIGHT_TYPE.Battle_Type_Story;
		base.Start();
	}

	/// <summary>
	/// Clears the instance data before the base teardown.
	/// </summary>
	protected override void OnDestroy()
	{
		DataManager.Inst.m_FBData.clear();
		base.OnDestroy();
	}

	// Update is called once per frame
	protected override void Update ()
	{
		base.Update();

		List<ActorDummy> heroList = HeroManager.GetInstance().m_HeroList;
		// Only the states listed here get per-frame work; any other state passes through with
		// nothing done.
		switch (m_BattleState)
		{
		case BattleState.Waiting:	// 在加载战斗资源
			if (GRoot.Instance.resouce_ready)
			{
				NormalBattleCtrl.m_debug_info = (RecordManager.Instance.localData != null && RecordManager.Instance.localData.GetBoolean(RecordManager.DEBUG_INFO));
				// Copy battle type 0 gets the story setup: backing up selector info, synchronously
				// loading the story battle object, and removing the second splash and UI
				// background. Other types skip it.
				if (0 == DataManager.Inst.m_FBData.m_CopyBattleType)
				{
					MannualBattleSelector.BackupInfos();
					ResManager.Instance.loadSync("Battle/Story_Battle_Object", ResManager.ResideType.None);
					if(PlayerManager.GetInstance().HasAnyFunc(16u))
						NormalBattleCtrl.m_debug_info = true;

					if (null != GRoot.Instance.m_SecondSplash)
					{
						GameObject.Destroy(GRoot.Instance.m_SecondSplash);
					}
					if (null != GRoot.Instance.m_UIBg)
					{
						GRoot.Instance.m_UIBg.SetActive(false);
					}
				}
				InitBattleScene();
				PlayBackGroudMusic();
				// Ruins of Sky battles park in WaitRuinsBegin, which Update leaves untouched,
				// instead of going to Spawn.
				if(GGameLogic.CurrentFightType != GGameLogic.ENUM_FIGHT_TYPE.Battle_Type_Ruins_Of_Sky)
					m_BattleState = BattleState.Spawn;
				else
					m_BattleState = BattleState.WaitRuinsBegin;

				CreateBattleWindow();
				SitcomSystem.Instance.BattleTrigger(SitcomSystem.BattleTriggerType.Start);
			}
			break;
		case BattleState.Spawn:	// 加载资源完毕
			// The state moves to FirstMove in the same frame, so Spawn runs only once even though
			// StartInstanceFight is delayed 0.1 seconds. Heroes also get passive skill buffs and
			// their HP/MP info here.
			Invoke("StartInstanceFight", 0.1f);
			m_BattleState = BattleState.FirstMove;
			for (int i = 0; i < heroList.Count; ++i)
			{
				BattleBuffManager.GetInstance().AddBattleBuff(heroList[i], BattleBuffManager.GetInstance().m_PassiveSkillBuffManager);
				heroList[i].InitHpMpInfo();
			}
			m_FightEnergy.onDataChanged(0);
			break;
			
		case BattleState.FirstMove:
		case BattleState.FirstShow:
		case BattleState.WaitRuinsBegin:	// 开始7segi的时候不重置
			break;
		case BattleState.Moving:
			UpdateCenterPosInTeam();
			break;
		case BattleState.PreFight:
			// Shows the round as 1-based: index 1 of 3 rounds is shown as 2 of 3.
			m_FightEnergy.setBattleNum(m_RoundCompleted+1, m_MaxRound);
			break;
		case BattleState.PostFight:	// first FIGHT and end
			// The loop stops at the first hero that is alive and whose m_ActionType is not 1.
			// Reaching the end means every hero is dead or has action type 1; with no drop items
			// left, the next round starts.
			int num = 0;
			for (num = 0; num < heroList.Count; ++num)
			{
				if (!heroList[num].m_IsDie && heroList[num].m_ActionType != 1)
					break;
			}
			if (num == heroList.Count && DropManager.Instance.m_DropItemList.Count == 0)
			{
				// Advancing first makes playBossBgMusic, RemoveSummons and GetFightRoundTrans all
				// see the new round.
				++m_RoundCompleted;

				playBossBgMusic();

				RemoveSummons();
				PlayerHeroMove(GetFightRoundTrans());
			}
			break;
		case BattleState.Slash:
			SlashUpdate();
			break;
		case BattleState.WinnerShow:
			break;
		}
	}

	/// <summary>
	/// Reads RoundRequireFightTimes until the end of the array or the first zero, finding scene
	/// objects by name: a value of 2 finds "Round 2". m_MaxRound ends as the count found; the world
	/// camera copies the show point's "Camera" child if there is one.
	/// </summary>
	protected override void InitStage()
	{
		int[] ARoundRequireFightTime = DataManager.Inst.m_FBData.CopyConfig.RoundRequireFightTimes;
		m_MaxRound = 0;
		while(m_MaxRound < ARoundRequireFightTime.Length)
		{
			if(ARoundRequireFightTime[m_MaxRound] == 0)
				break;
			m_RoundTransform[m_MaxRound] = GameObject.Find("Round " + ARoundRequireFightTime[m_MaxRound]).transform;
			m_RoundMoveCam[m_MaxRound] = m_RoundTransform[m_MaxRound].FindChild("Camera Show");
			m_RoundFightCam[m_MaxRound] = m_RoundTransform[m_MaxRound].FindChild("Camera Fight");
			++m_MaxRound;
		}
		m_SpawnPos = m_RoundTransform[0].FindChild("SpawnPoint").transform;
		m_ShowPos = m_RoundTransform[0].FindChild("ShowPoint").transform;
		
		Transform tranCam = m_ShowPos.transform.FindChild("Camera");
		if(null != tranCam)
		{
			m_WorldCamera.transform.position = tranCam.transform.position;
			m_WorldCamera.transform.rotation = tranCam.transform.rotation;
		}
	}

	// 取得总得到的金币数
	protected int GetTotalRewardCoin()
	{
		// 闯关产生的掉钱
		FBData kData = DataManager.Inst.m_FBData;
		// Base reward coins, plus, at difficulty 2 or below, the DropCount of every item whose
		// type is player coin.
		int totalRewardCoin = kData.CopyConfig.RewardCoin;
		if(kData.copyInfo((int)kData.m_CopyBattleType).m_CopyDifficulty <= 2 && kData.CopyConfig.Items.Count > 0)
		{
			for(int i=0;i<kData.CopyConfig.Items.Count;i++)
			{
				ElviTix.Packet.ProtoGameData.stCopyItems kDropItem = kData.CopyConfig.Items[i];
				if((short)kDropItem.ItemType == (short)GCSV.GameDataType.PLAYER_COIN)
					totalRewardCoin += kDropItem.DropCount;
			}
		}

		return totalRewardCoin;
	}

	/// <summary>
	/// Splits the total coins over all monsters in all groups, with the remainder going to the
	/// last: 100 coins over 3 monsters queues 33, 33 and 34. With zero monsters nothing is queued.
	/// m_bRewardLeft is true when the first reward type is nonzero, then each group is built.
	/// </summary>
	protected override void InitMonster()
	{
		FBData kData = DataManager.Inst.m_FBData;

		MonsterManager.GetInstance().SpawnObject(kData.MonsterGroups.Count);
		MonsterManager.GetInstance().InitMonsterGroupList(kData.MonsterGroups.Count);

		int rewardMonsterCount = 0;
		int totalRewardCoin = GetTotalRewardCoin();
		for(int i=0;i<kData.MonsterGroups.Count;i++)
		{
			rewardMonsterCount += kData.MonsterGroups[i].MonsterCount;
		}
		if(rewardMonsterCount != 0)
		{
			int temp = totalRewardCoin / rewardMonsterCount;
			for(int i=0;i<rewardMonsterCount-1;i++)
			{
				m_CoinDropPool.Enqueue(temp);
			}
			m_CoinDropPool.Enqueue(temp + (totalRewardCoin % rewardMonsterCount));
		}

		if (kData.CopyConfig.RewardTypes[0] == 0)
			m_bRewardLeft = false;
		else
			m_bRewardLeft = true;

		for(int iGroupIndex = 0;iGroupIndex < kData.MonsterGroups.Count; ++iGroupIndex)
		{
			InitMonster(iGroupIndex);
		}
	}

	/// <summary>
	/// Builds one group. At difficulty 2 or below with a BossID set, each monster whose DropID
	/// equals that id is flagged as a key character.
	/// </summary>
	protected override void InitMonster(int group)
	{
		FBData kData = DataManager.Inst.m_FBData;
		int main_monster_id = 0;	// 本波中的主怪（设计器上指定的BOSS）
		if(kData.copyInfo((int)kData.m_CopyBattleType).m_CopyDifficulty <= 2 && kData.CopyConfig.BossID != 0)
		{
			main_monster_id = kData.CopyConfig.BossID;
		}

		// monster
		for (int i = 0; i < kData.MonsterGroups[group].MonsterCount; ++i)
		{
			CopyMonsterInfo kMonsterInfo = kData.MonsterGroups[group].GetMonsterList(i);

			Monster rm = TableManager.GetInstance().GetDataByKey(typeof(Monster), kMonsterInfo.MonsterID) as Monster;
			MonsterDummy monster_dummy = MonsterManager.GetInstance().CreateMonsterDummy(group, rm.ModelName, rm.Mesh, rm);
			if(null != monster_dummy && rm.DropID == main_monster_id)	// 这个不是gamedefine.js的
			{
				monster_dummy.m_KeyCharacter = true;
			}

			if (null != monster_dummy)
			{
				if (kMonsterInfo.MonsterRelativeStatus > 0)
				{
					monster_dummy.m_ActionType = kMonsterInfo.MonsterActionType; 
				}

				// At most three StatusData entries are copied, each scaled by 0.01, so 150 becomes
				// 1.5. Sky Path battles then multiply entries 0 and 2 by the current node's
				// multiplier.
				for(int stat_index = 0; stat_index < rm.StatusData.Length && stat_index < 3; stat_index++)
				{
					monster_dummy.m_ActorData.m_StatusParameter[stat_index] = rm.StatusData[stat_index] * 0.01f;	// related to discrete data, convert here.
				}

				if(GGameLogic.CurrentFightType == GGameLogic.ENUM_FIGHT_TYPE.Battle_Type_Sky_Path && SkyPath.Instance.m_CurrentNode != null)
				{
					monster_dummy.m_ActorData.m_StatusParameter[0] *= SkyPath.Instance.m_CurrentNode.m_Data.m_Multiplier;
					monster_dummy.m_ActorData.m_StatusParameter[2] *= SkyPath.Instance.m_CurrentNode.m_Data.m_Multiplier;
				}

				monster_dummy.m_ActorData.ResetTalentSkill(rm.ActiveSkill, rm.InnateSkill, rm.PassiveSkill);
				monster_dummy.ParseExtraEffectAI(rm.StartBattle);
				monster_dummy.m_ActorData.UpdateFightAttribute();
				// The table ATK is added to the first fight attribute set after that set is
				// recomputed on the line above.
				monster_dummy.m_ActorData.m_FightAttributes[0].ATK += rm.ATK;
			}
		}

		// reorder
		List<ActorDummy> monsterList = MonsterManager.GetInstance().m_MonsterGroupList[group];
		BattlePerform.FindPosition(m_RoundTransform[group].transform, monsterList);
		for (int i = 0; i < monsterList.Count; ++i)
		{
			CreateModelResourceImmediately(monsterList[i]);
			monsterList[i].InitHeadInfo();
			monsterList[i].UpdatePosition(m_RoundTransform[group].transform);
		}

		// The group stays hidden until PlayerHeroMove activates it for its round.
		MonsterManager.GetInstance().m_MonsterRoot[group].SetActive(false);
	}

	/// <summary>
	/// Creates a dummy for each bag id that has fight data, skipping ids without it, and builds its
	/// model and head info. It then places all heroes at the spawn point facing the show point and
	/// scales the pile time to the hero count.
	/// </summary>
	protected override void InitPlayerHero()
	{
		HeroManager.GetInstance().SpawnObject();
		HeroManager.GetInstance().ClearHeroList();
		for(int i = 0; i < HeroManager.GetInstance().bag.Count; ++i)
		{
			int hero_id = HeroManager.GetInstance().bag[i];
			ActorData actor_data = HeroManager.GetInstance().GetFightHero(hero_id);// 英雄dummy的血条最大值这里初始化了
			if (null == actor_data)
				continue;
			ActorDummy hero_dummy = HeroManager.GetInstance().CreateHeroDummy(actor_data);
            

			if (null != hero_dummy)
			{
				CreateModelResourceImmediately(hero_dummy);
				hero_dummy.InitHeadInfo();
			}
		}
		List<ActorDummy> heroList = HeroManager.GetInstance().m_HeroList;
		List<Vector3> posList = BattlePerform.FindPosition(m_SpawnPos, heroList, true);//获取初始化点
		for (int i = 0; i < heroList.Count; ++i)
		{
			heroList[i].UpdatePosition(m_SpawnPos);//将构造的角色设置到初始化点上
			heroList[i].m_MeshTransform.transform.LookAt(m_ShowPos);
		}
		// 总的时间
		BeheadSystem.GetInstance().AdjustPileTime(heroList.Count);
	}

	/// <summary>
	/// The pet, if one is created, is put at its slot near the spawn point and turned to look at
	/// that point.
	/// </summary>
	protected override void InitPet()
	{
		PetManager.GetInstance().SpawnObject();
		PetManager.GetInstance().CreateHeroPetDummy();
		if (null != PetManager.GetInstance().m_PetDummy)
		{
			Vector3 pos = BattlePerform.FindHeroPetPosition(m_SpawnPos, PetManager.GetInstance().m_PetDummy);
			PetManager.GetInstance().m_PetDummy.transform.position = pos;
			PetManager.GetInstance().m_PetDummy.transform.LookAt(m_SpawnPos);
		}
	}

	/// <summary>
	/// Counts heroes plus one for a pet: with 4 heroes and a pet, the fifth call sets round 0,
	/// clears the counter and starts the walk to the first round area.
	/// </summary>
	public override void OnHeroShowEnd()
	{
		++m_BattleEventIndex;
		int count = HeroManager.GetInstance().m_HeroList.Count;
		int isInLigned = (null == PetManager.GetInstance().m_PetDummy ? 0 : 1);
		int total = count + isInLigned;
		if (total == m_BattleEventIndex)
		{
			//NormalBattle need round+round
			m_RoundCompleted = 0;
			m_BattleEventIndex = 0;
			PlayerHeroMove(GetFightRoundTrans());
		}
	}
	
	/// <summary>
	/// Counts heroes only, so the pet is not included. The last hero's call enters PreFight and
	/// clears the counter.
	/// </summary>
	public override void OnHeroReadyFight(GameObject obj)
	{
		++m_BattleEventIndex;
		if (HeroManager.GetInstance().m_HeroList.Count == m_BattleEventIndex)
		{
			m_BattleState = BattleState.PreFight;
			m_BattleEventIndex = 0;
			// 为什么检测已经在战斗位置，因为摄像机还不一定停止运动
			if (BattleCameraDummy.GetInstance().IsInFightPosition())
			{
				StartCoroutine(StartRoundFight());
			}
			else
			{
				MoveToFightCamera();
			}
		}
	}
	
	/// <summary>
	/// Ignored in PostFight and Fighting. When the camera is in fight position, a battle in
	/// PreFight starts its round; otherwise the camera is sent on to the round's "Camera Fight"
	/// object.
	/// </summary>
	public override void OnFixCameraMoveEnd()
	{
		if(m_BattleState == BattleState.PostFight || m_BattleState == BattleState.Fighting)	// 避免战斗快速情况下打开调试窗时候战斗的混乱
			return;

		// 摄像机吃到fight区域了
		if (BattleCameraDummy.GetInstance().IsInFightPosition())
		{
			if (m_BattleState == BattleState.PreFight)
			{
				StartCoroutine(StartRoundFight());
			}
		}
		else
		{
			BattleCameraDummy.GetInstance().SetFixCamera(m_RoundFightCam[m_RoundCompleted]);
		}
	}

	/// <summary>
	/// Skipped while the pile step runs or the game speed is zero or below. Losing and winning are
	/// checked separately, so both can apply in one call.
	/// </summary>
	protected override void CheckWinOrLose()
	{
		if(BeheadSystem.GetInstance().m_BeginPileStep || GRoot.Instance.speed <= 0)
			return;
		//lose
		if(HeroManager.GetInstance().m_HeroList.Count == 0)
		{
			m_BattleState = BattleState.Lose;
			DataManager.Inst.m_BattleResultData.m_IsWin = false;

			if(!SitcomSystem.Instance.BattleTrigger(SitcomSystem.BattleTriggerType.BattleFailed, OnSitcomComplete))
				StartCoroutine(BattleOver());
		}

		//win
		if (MonsterManager.GetInstance().m_MonsterList.Count == 0)
		{
			ShowHeadInfo(false);

			bool sitcomed = SitcomSystem.Instance.BattleTrigger(SitcomSystem.BattleTriggerType.BattleEnd, OnSitcomComplete);

			DropManager.Instance.pickupAll();
			// Example: with 3 rounds, index 2 is the last, so heroes show and the battle ends.
			// Earlier rounds go to PostFight, where Update waits before advancing.
			if (m_RoundCompleted + 1 >= m_MaxRound)
			{
				PlayerHeroShow();
				DataManager.Inst.m_BattleResultData.m_IsWin = true;
				if(!sitcomed)
					StartCoroutine(BattleOver());
				m_BattleState = BattleState.WinnerShow;
			}
			else
			{
				m_BattleState = BattleState.PostFight;
				ResetTransformState();
			}
		}
		//双杀
		if (GGameLogic.CurrentFightType == GGameLogic.ENUM_FIGHT_TYPE.Battle_Type_God || GGameLogic.CurrentFightType == GGameLogic.ENUM_FIGHT_TYPE.Battle_Type_Nine_Magic_City)
		{
			if (BeheadSystem.GetInstance().m_BattleRecord.m_IsDefeated)
			{
				m_BattleState = BattleState.Lose;
				DataManager.Inst.m_BattleResultData.m_IsWin = false;
				if(!SitcomSystem.Instance.BattleTrigger(SitcomSystem.BattleTriggerType.BattleFailed, OnSitcomComplete))
					StartCoroutine(BattleOver());
			}
		}
	}
	
	/// <summary>
	/// Indexes directly by m_RoundCompleted, without the clamping that GetFightRoundTrans applies.
	/// </summary>
	public override Transform GetFightCameraTrans()
	{
		return m_RoundFightCam[m_RoundCompleted];
	}
	
	/// <summary>
	/// Clamps the round index: with 3 rounds, index 3 returns the third area and -1 returns the
	/// first.
	/// </summary>
	public override Transform GetFightRoundTrans()
	{
		if (m_RoundCompleted >= m_MaxRound)
			return m_RoundTransform[m_MaxRound - 1];
		if(m_RoundCompleted < 0)
			return m_RoundTransform[0];

		return m_RoundTransform[m_RoundCompleted];
	}
}
