/*
 * Runs a boss fight shared by several players. Once resources are ready, it opens the battle
 * window, loads the boss from its table rows, places player fighters on numbered slots, and then
 * reacts to boss-state events delivered through onDataChange. Slots are indices into
 * m_fight_player_list. m_position_list holds the free slots and m_used_posion_list the taken ones;
 * each spawn moves an index from free to used, and KillPlayerDummy moves it back. Other players
 * move between the waiting, fighting and out-of-time lists as they join, die or become alive
 * again. The revive and boost buttons are redrawn from the revive time, boost time and cost lists
 * kept in the boss state.
 */
using UnityEngine;
using ElviTix.Common;
using ElviTix;
using ElviTix.TableUtility;
using ElviTix.Sociaty;
using System.Collections.Generic;
using ElviTix.AuxTool;
using System;
using com.elvitix.mo.message;

public class SocialBossBattleCtrl : BattleSceneManager
{
	/// <summary>
	/// Both are set in Start as a constant times 1000, so they are in milliseconds and are compared
	/// with TotalMilliseconds values.
	/// </summary>
	public static int RebornTimeCost = 0;
	public static int ShopTimeCost = 0;
	/// <summary>
	/// Seconds; CheckReborn counts m_reborn_time down from this value with Time.deltaTime.
	/// </summary>
	public static float PlayerRebornInterval = 0;
	public static float PlayerRefreshInterval = 0;
	/// <summary>
	/// Both lists are indexed by a count from the boss state clamped to the last entry, so the last
	/// cost repeats once the count runs past the end.
	/// </summary>
	public static int[] ReliveCostList;
	public static int[] BoostCostList;
	BattleState m_state { get { return _battle_state; } set { _battle_state = value; } }

	// The cost lists, the boss and the positions under the names the players and the beast use:
	// players start at the random positions and walk to the fight positions.
	public static int[] tz { get { return BoostCostList; } }
	/// <summary>
	/// Null when the current BattleSceneManager instance is not a SocialBossBattleCtrl.
	/// </summary>
	public static SocialBossDummy sBossDummy
	{
		get
		{
			SocialBossBattleCtrl ctrl = GetSocialBattleInstance();
			return ctrl != null ? ctrl.m_boss : null;
		}
	}
	public SocialBossDummy mPlayerDummy { get { return m_boss; } }
	public Transform[] mStartPositions { get { return RandomPositions; } }
	public Transform[] mEndPositions { get { return FightPositions; } }

	public Transform Boss;
	public Transform MapPosition;

	public Transform[] FightPositions;
	public Transform[] RandomPositions;

	protected GameObject m_boss_load;
	protected SocialBossDummy m_boss;

	// 场上同时出现的最多人数
	protected int m_player_count;

	protected float m_reborn_time;

	/// <summary>
	/// Indexed by slot and sized m_player_count in Start; a null entry means no fighter stands on
	/// that slot.
	/// </summary>
	protected SocialPlayerDummy[] m_fight_player_list;
	protected List<PlayerAttackInfo> m_player_waiting_list = new List<PlayerAttackInfo>();
	protected List<PlayerAttackInfo> m_player_fight_list = new List<PlayerAttackInfo>();
	/// <summary>
	/// Other players who were not alive at load or were killed by the boss; UpdatePlayerInfo moves
	/// them back to waiting once the boss state marks them alive.
	/// </summary>
	protected List<PlayerAttackInfo> m_fight_out_of_time_list = new List<PlayerAttackInfo>();
	// 已经被使用的位置
	protected List<int> m_used_posion_list = new List<int>();
	// 空的位置列表
	protected List<int> m_position_list = new List<int>();

	protected SocialPlayerDummy m_self_player;
	protected PlayerAttackInfo m_self_info;

	protected SocBattleWindow m_battle_window;

	protected SocWorldBoss m_boss_table;
	protected HeroModel m_boss_table_2;

	// 成名血量比率
	protected float[] m_name_hp_rate = new float[] { 0.05f, 0.10f, 0.15f };

	// 百分百血量比率
	protected float[] m_boss_blood_per = new float[] { 0.1f, 0.2f, 0.3f, 0.4f, 0.5f };
	/// <summary>
	/// Upper bound for the threshold scan in SetBossBlood. It starts at the length of
	/// m_boss_blood_per and shrinks to the index of each logged threshold, so no threshold is
	/// logged twice.
	/// </summary>
	protected int m_per_index = 5;
	
	public static SocialBossBattleCtrl GetSocialBattleInstance()
	{
		return BattleSceneManager.Instance as SocialBossBattleCtrl;
	}

	public SocialBossDummy BossDummy
	{
		get
		{
			return m_boss;
		}
	}

	protected override void Start()
	{
		if (GGameLogic.s_current_scene == 0)
			GGameLogic.s_current_scene = 196612;

		RebornTimeCost = MainToolkit.ConstInteger(89) * 1000;
		ShopTimeCost = MainToolkit.ConstInteger(96) * 1000;

		PlayerRebornInterval = MainToolkit.ConstInteger(91);
		PlayerRefreshInterval = MainToolkit.ConstInteger(96);
		ReliveCostList = MainToolkit.StringToIntArray(MainToolkit.ConstString(93), ',', true);
		BoostCostList = MainToolkit.StringToIntArray(MainToolkit.ConstString(94), ',', true);

		m_reborn_time = PlayerRebornInterval;
		m_self_info = SociatyManager.Instance.m_data.bossState.m_player_damages[PlayerManager.GetInstance().own_id];

		// A setting of 8 with 6 random positions gives 6 slots; a setting of 0 gives 1.
		m_player_count = Mathf.Clamp(GameDefines.GetInstance().m_social_boss_player_count, 1, RandomPositions.Length);

		m_fight_player_list = new SocialPlayerDummy[m_player_count];

		base.Start();
	}

	/// <summary>
	/// Drops the handler that Update attaches when leaving Waiting; each link of the chain is
	/// checked because the manager or its data may already be gone.
	/// </summary>
	protected override void OnDestroy()
	{
		if(SociatyManager.Instance != null && SociatyManager.Instance.m_data != null && SociatyManager.Instance.m_data.bossState != null)
		{
			SociatyManager.Instance.m_data.bossState.onDataChange -= OnDataChange;
		}
	}

	/// <summary>
	/// Moves Waiting to Spawn to Fighting. Waiting repeats every frame until resources are ready.
	/// The data-change handler is attached only after the window and scene exist, because its
	/// handlers write to m_battle_window.
	/// </summary>
	protected override void Update()
	{
		switch (m_state)
		{
			case BattleState.Waiting:
				if (GRoot.Instance.resouce_ready)
				{
					// The window must be opened before findWindow, otherwise the lookup finds
					// nothing; the player's own fighter, made in InitBattleScene, sets its revive button.
					WindowActor.mgr.JumpToWindow("SocBattleWindow", WindowActor.JumpType.forward);

					m_battle_window = WindowManager.instance.findWindow("SocBattleWindow") as SocBattleWindow;

					InitBattleScene();

					PlayBackGroudMusic();
					// The second argument is health per wave; the 1d makes the division floating
					// point, e.g. 90000 health over 3 waves gives 30000.
					m_battle_window.bossBlood.init(m_boss_table.HealthPoint * 1d, m_boss_table.HealthPoint * 1d / m_boss_table.WaveCount);
					m_battle_window.bossBlood.setBlood(SociatyManager.Instance.m_data.bossState.m_boss_info.left_life * 1d);
					// If the player entered the fight already dead, the revive button is shown at
					// once.
					SetReviveBt(m_self_info.m_damage_state == GBChgState.DIED);

					RefreshBoostBt();

					m_state = BattleState.Spawn;
					SociatyManager.Instance.m_data.bossState.onDataChange += OnDataChange;
				}
				break;
			case BattleState.Spawn:
				BattleCameraDummy.GetInstance().EnableCameraOrbit(false);
				BattleCameraDummy.GetInstance().SetAnimatorCamera(m_boss.boss_camera_idle, m_boss.boss_camera_battle);

				m_state = BattleState.Fighting;
				break;
			case BattleState.Fighting:
				CheckReborn();
				break;
		}
	}

	/// <summary>
	/// Every slot from 0 to m_player_count - 1 starts free.
	/// </summary>
	protected override void InitStage()
	{
		m_position_list.Clear();
		for (int i = 0; i < m_player_count; ++i)
		{
			m_position_list.Add(i);
		}
	}

	/// <summary>
	/// Goes from the boss id in the boss state to its SocWorldBoss row, then to the HeroModel row
	/// named by that row's Model field. It loads the model synchronously and hangs it under
	/// MapPosition.
	/// </summary>
	protected override void InitMonster()
	{
		m_boss_table = TableManager.GetInstance().GetData<SocWorldBoss>(SociatyManager.Instance.m_data.bossState.m_boss_info.m_boss_id);
		m_boss_table_2 = TableManager.GetInstance().GetData<HeroModel>(m_boss_table.Model);
		m_boss_load = ResManager.instance.loadSync(m_boss_table_2.ModelPath, ResManager.ResideType.None);
		m_boss = m_boss_load.GetComponent<SocialBossDummy>();
		m_boss.SetParent(MapPosition);
	}

	/// <summary>
	/// Splits every player other than this one into waiting (alive) or out-of-time (any other
	/// state). It then creates this player's fighter first, so CreatePlayerOthers can tell whether
	/// a slot must stay reserved for it.
	/// </summary>
	protected override void InitPlayerHero()
	{
		var enumerator = SociatyManager.Instance.m_data.bossState.m_player_damages.GetEnumerator();
		while (enumerator.MoveNext())
		{
			PlayerAttackInfo temp_info = enumerator.Current.Value;
			if (temp_info.m_player_id != m_self_info.m_player_id)
			{
				if (temp_info.m_damage_state == GBChgState.ALIVE)
					m_player_waiting_list.Add(temp_info);
				else
					m_fight_out_of_time_list.Add(temp_info);
			}
		}

		CreatePlayerSelf(false);
		CreatePlayerOthers();
	}

	/// <summary>
	/// Callers first check that m_position_list is not empty, since on an empty list the lookup at
	/// index 0 throws.
	/// </summary>
	public int GetRandomPos()
	{
		return m_position_list[UnityEngine.Random.Range(0, m_position_list.Count)];
	}

	/// <summary>
	/// force spawns the player even when not alive, as a revive would. Any fighter already showing
	/// this player is removed first. The state becomes ALIVE and the revive button is hidden even
	/// if no slot was free. A player in READY state gets no fighter here; the boss state is asked
	/// to start the fight instead.
	/// </summary>
	public void CreatePlayerSelf(bool force)
	{
		if (m_self_info.m_damage_state == GBChgState.ALIVE || force)
		{
			if (m_position_list.Count > 0)
			{
				for (int i = 0; i < m_fight_player_list.Length; i++)
				{
					if (null != m_fight_player_list[i] && m_fight_player_list[i].m_info_data == m_self_info)
					{
						LogManager.GetInstance().LogError("Repeat Dummy Myself.", LogManager.ModuleFilter.Default);
						KillPlayerDummy(i);
					}
				}

				int pos = GetRandomPos();
				m_position_list.Remove(pos);
				m_used_posion_list.Add(pos);

				m_self_player = CreatePlayerDummy(m_self_info, pos);
			}
			else
			{
				LogManager.GetInstance().LogError("Fight Position List Is Empty.", LogManager.ModuleFilter.Default);
			}

			m_self_info.m_damage_state = GBChgState.ALIVE;
			SetReviveBt(false);
		}
		else if (m_self_info.m_damage_state == GBChgState.READY)
		{
			SociatyManager.Instance.m_data.bossState.StartFight();
		}
	}

	public void CreatePlayerOthers()
	{
		// When this player has no fighter, one free slot is held back for it: with 3 free slots
		// and 5 waiting players, only 2 are placed.
		int reborn_count = null == m_self_player ? 1 : 0;
		while (m_position_list.Count > reborn_count && m_player_waiting_list.Count > 0)
		{
			int pos = GetRandomPos();
			m_position_list.Remove(pos);
			m_used_posion_list.Add(pos);

			int index = UnityEngine.Random.Range(0, m_player_waiting_list.Count);
			PlayerAttackInfo temp_info = m_player_waiting_list[index];
			m_player_waiting_list.RemoveAt(index);
			m_player_fight_list.Add(temp_info);

			CreatePlayerDummy(temp_info, pos);
		}
	}

	public SocialPlayerDummy CreatePlayerDummy(PlayerAttackInfo data, int pos)
	{
		// The object name is "#", player id, "_", hero id, "_", slot, for telling fighters apart
		// in the hierarchy.
		GameObject player_go = new GameObject(string.Concat("#", data.m_player_id, "_", data.m_hero_id, "_", pos));
		Transform player_transform = player_go.transform;
		player_transform.parent = Boss;

		SocialPlayerDummy player_dummy = player_transform.gameObject.AddComponent<SocialPlayerDummy>();
		if (null != player_dummy)
		{
			// The slot should already be free; the error is logged and the old entry is still
			// overwritten below.
			if (m_fight_player_list[pos] != null)
			{
				LogManager.GetInstance().LogError("Dummy List Is Not Null at " + pos, LogManager.ModuleFilter.Default);
			}

			player_dummy.InitActorData(data.m_hero_id, 1, 1);
			player_dummy.m_fight_actor.UpdateFightAttribute();

			player_dummy.index = pos;
			player_dummy.m_info_data = data;

			m_fight_player_list[pos] = player_dummy;

			// The model loads asynchronously; OnPlayerDummyLoadFinished colours this player's name
			// once it is ready.
			CreateModelResourceAsync(player_dummy);
		}
		return player_dummy;
	}

	/// <summary>
	/// Returns the attacker's slot, or -1 when the attacker has no fighter on the field;
	/// OnDataChange then writes a harm log line instead.
	/// </summary>
	public int PlayersAttack(PlayerAttackInfo player)
	{
		int index = FindPlayer(player);
		if (index >= 0)
		{
			m_fight_player_list[index].PlaySkill(player);
		}

		return index;
	}

	/// <summary>
	/// With no endangered players, the boss plays a plain attack. Otherwise it picks one of three
	/// QTE animations with equal chance, each with its own sound.
	/// </summary>
	public void BossAttack()
	{
		if (SociatyManager.Instance.m_data.bossState.m_danger_player.Count == 0)
		{
			m_boss.PlayAnimation("Attack2", false, null);
		}
		else
		{
			switch (UnityEngine.Random.Range(0, 3))
			{
				case 0:
					m_boss.PlayAnimation("QTE-Head", false, null);
					AudioSystem.Instance.play(516, null, AudioSystem.SwitchType.Fade, null);
					break;
				case 1:
					m_boss.PlayAnimation("QTE-Right", false, null);
					AudioSystem.Instance.play(526, null, AudioSystem.SwitchType.Fade, null);
					break;
				case 2:
					m_boss.PlayAnimation("QTE-Left", false, null);
					AudioSystem.Instance.play(526, null, AudioSystem.SwitchType.Fade, null);
					break;
			}
		}
	}

	/// <summary>
	/// Removes the fighter of every endangered player. This player gets the revive button; others
	/// go to the out-of-time list without duplicates. Only one name is written to the death log:
	/// this player's name if it was hit, otherwise a random endangered player's name.
	/// </summary>
	public void BossAttackHit()
	{
		string target_name = string.Empty;
		for (int i = 0; i < SociatyManager.Instance.m_data.bossState.m_danger_player.Count; i++)
		{
			PlayerAttackInfo d_info = SociatyManager.Instance.m_data.bossState.m_danger_player[i];
			int index = FindPlayer(d_info);
			if (index >= 0)
			{
				KillPlayerDummy(index);
			}

			if (m_self_info == d_info)
			{
				m_self_player = null;

				target_name = m_self_info.m_name;
				SetReviveBt(true);
			}
			else
			{
				m_player_fight_list.Remove(d_info);
				m_player_waiting_list.Remove(d_info);
				if (!m_fight_out_of_time_list.Contains(d_info))
				{
					m_fight_out_of_time_list.Add(d_info);
				}
			}
		}

		if (target_name == string.Empty && SociatyManager.Instance.m_data.bossState.m_danger_player.Count > 0)
		{
			int target_index = UnityEngine.Random.Range(0, SociatyManager.Instance.m_data.bossState.m_danger_player.Count);
			target_name = SociatyManager.Instance.m_data.bossState.m_danger_player[target_index].m_name;
		}

		if (target_name != string.Empty)
		{
			m_battle_window.addDeadLog(target_name);
		}
	}

	/// <summary>
	/// Matches by reference on m_info_data and returns the first slot found, or -1.
	/// </summary>
	public int FindPlayer(PlayerAttackInfo player)
	{
		for (int i = 0; i < m_fight_player_list.Length; i++)
		{
			if (null != m_fight_player_list[i] && m_fight_player_list[i].m_info_data == player)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// The slot is freed even when its fighter is missing or already dead; in that case only an
	/// error is logged and no death is played.
	/// </summary>
	public void KillPlayerDummy(int index)
	{
		if (null != m_fight_player_list[index] && !m_fight_player_list[index].isDie)
		{
			m_fight_player_list[index].OnDie();
			m_fight_player_list[index] = null;
		}
		else
		{
			LogManager.GetInstance().LogError("Kill Player Dummy Error. index = " + index, LogManager.ModuleFilter.Default);
			if (m_fight_player_list[index] != null)
			{
				LogManager.GetInstance().LogError("Kill Player Dummy Error. " + m_fight_player_list[index].m_info_data.m_name, LogManager.ModuleFilter.Default);
				m_fight_player_list[index] = null;
			}
		}
		m_used_posion_list.Remove(index);
		m_position_list.Add(index);
	}

	/// <summary>
	/// A null player writes nothing.
	/// </summary>
	public void ShowHarmInfo(PlayerAttackInfo player)
	{
		if (player == null)
		{
			return;
		}

		m_battle_window.addHarmLog(player.m_name, player.m_last_harm);
	}
	#region 玩家复活


	/// <summary>
	/// After reaching zero, the timer restarts from PlayerRebornInterval, so waiting players are
	/// tried every interval. An interval of zero leaves m_reborn_time at zero, and the check never
	/// fires.
	/// </summary>
	public void CheckReborn()
	{
		if (m_reborn_time > 0)
		{
			m_reborn_time = m_reborn_time - Time.deltaTime;
			if (m_reborn_time <= 0)
			{
				m_reborn_time = PlayerRebornInterval;
				CreatePlayerOthers();
			}
		}
	}
	#endregion


	/// <summary>
	/// For each listed player id now alive in the boss state and still in the out-of-time list,
	/// moves the player to waiting and tries to place it.
	/// </summary>
	public void UpdatePlayerInfo(SCUpdChgInfo p_UpdChgInfo)
	{
		for (int i = 0; i < p_UpdChgInfo.m_player_count; i++)
		{
			PlayerAttackInfo temp_player = null;
			if (SociatyManager.Instance.m_data.bossState.m_player_damages.TryGetValue(p_UpdChgInfo.m_player_info[i].player_id, out temp_player) && temp_player.m_damage_state == GBChgState.ALIVE)
			{
				if (m_fight_out_of_time_list.Contains(temp_player))
				{
					m_fight_out_of_time_list.Remove(temp_player);
					m_player_waiting_list.Add(temp_player);

					CreatePlayerOthers();
				}
			}
		}
	}

	/// <summary>
	/// A player attack animates the attacker's fighter or logs the harm, updates the boss bar, and
	/// checks damage milestones. A boss attack only starts the animation; its victims are handled
	/// by BossAttackHit.
	/// </summary>
	private void OnDataChange(DataChangeType to_checked_dataType, object p_sContent)
	{
		switch (to_checked_dataType)
		{
			case DataChangeType.newPlayer:
				{
					PlayerAttackInfo info = p_sContent as PlayerAttackInfo;
					m_player_waiting_list.Add(info);

					CreatePlayerOthers();
				}
				break;

			case DataChangeType.playerAttack:
				{
					PlayerAttackInfo info = p_sContent as PlayerAttackInfo;
					if (PlayersAttack(info) < 0)
					{
						ShowHarmInfo(info);
					}

					SetBossBlood(SociatyManager.Instance.m_data.bossState.m_boss_info.left_life);

					CheckPlayerHurt(info);
				}
				break;

			case DataChangeType.bossAttack:
				{
					BossAttack();
				}
				break;

			case DataChangeType.UpdChgInfo:
				{
					UpdatePlayerInfo(p_sContent as SCUpdChgInfo);
				}
				break;
		}

	}



	public void OnPlayerDummyLoadFinished(SocialPlayerDummy p_SocialPlayerDummy)
	{
		if (p_SocialPlayerDummy == m_self_player)
		{
			m_self_player.m_hud_dummy.SetNameColor(Color.green);
		}

	}

	/// <summary>
	/// With 100000 health, blood 35000 gives 0.35; the first threshold at or above it is 0.4 (index
	/// 3), which is logged, and m_per_index becomes 3. Blood 15000 then scans indices 0 to 2 and
	/// logs 0.2, so 0.3 is never logged. The death animation starts once, while the boss is not yet
	/// dead.
	/// </summary>
	public void SetBossBlood(long blood)
	{
		m_battle_window.bossBlood.bloodValue = blood;
		float per = (float)(blood * 1d / m_boss_table.HealthPoint);
		for (int i = 0; i < m_per_index; i++)
		{
			if (per <= m_boss_blood_per[i])
			{
				m_battle_window.addBossBloodLog(m_boss_blood_per[i]);
				m_per_index = i;
				break;
			}
		}

		if (blood <= 0 && !m_boss.is_die)
		{
			m_boss.PlayAnimation("Die01", false, m_boss.BossDieEnd);
		}
	}

	/// <summary>
	/// Milestones are 5, 10 and 15 percent of boss health, checked from the highest down so one hit
	/// logs only once. With 100000 health, going from 9000 to 16000 crosses 10000 and 15000, but
	/// only one line is written.
	/// </summary>
	public void CheckPlayerHurt(PlayerAttackInfo player)
	{
		int hp = player.m_total_har;
		int before_hp = player.m_total_har - player.m_last_harm;
		for (int i = m_name_hp_rate.Length - 1; i >= 0; i--)
		{
			float temp = m_boss_table.HealthPoint * m_name_hp_rate[i];
			if (temp > before_hp && temp <= hp)
			{
				m_battle_window.addTotalHarmLog(player.m_name, hp);
				break;
			}
		}
	}

	public void SetReviveBt(bool show)
	{
		m_battle_window.reliveBt.gameObject.SetActive(show);
		RefreshReviveBt();
	}


	/// <summary>
	/// lave_time first holds the milliseconds since the last revive. Past RebornTimeCost, the
	/// button shows the free text. Otherwise it shows the seconds left, rounded up, and the cost at
	/// the clamped revive index; for example, 30000 ms cost and 12500 ms elapsed gives 18.
	/// </summary>
	public void RefreshReviveBt()
	{
		if (m_battle_window.reliveBt.gameObject.activeSelf)
		{
			long lave_time = (int)(MoDateUtil.Now - SociatyManager.Instance.m_data.bossState.m_boss_info.last_revive_time).TotalMilliseconds;

			if (lave_time > RebornTimeCost)
			{
				m_battle_window.reliveTimeLb.enabled = false;
				m_battle_window.reliveBt.m_content = Strings.LookUpDictionary(240513);
				m_battle_window.go_revive_icon.SetActive(false);
			}
			else
			{
				int revive_level = Mathf.Clamp(SociatyManager.Instance.m_data.bossState.m_boss_info.next_comsume_index, 0, ReliveCostList.Length - 1);

				lave_time = Mathf.CeilToInt((RebornTimeCost - lave_time) / 1000f);
				m_battle_window.reliveTimeLb.text = lave_time + Strings.LookUpDictionary(240505);
				m_battle_window.reliveTimeLb.enabled = true;

				m_battle_window.reliveBt.m_content = Strings.LookUpDictionary(240489, "costNum", ReliveCostList[revive_level].ToString());
				m_battle_window.go_revive_icon.SetActive(true);
			}
		}
		else
		{
			m_battle_window.reliveTimeLb.enabled = false;
		}

	}

	public void RefreshBoostBtFillAmount()
	{
		// last_boost_time is treated as the moment the cooldown ends, so a positive difference is
		// the time left; 15000 ms left of a 60000 ms cooldown fills 0.25.
		int cd_time = (int)((SociatyManager.Instance.m_data.bossState.m_boss_info.last_boost_time - MoDateUtil.Now).TotalMilliseconds);
		if (cd_time > 0)
		{
			m_battle_window.sprite_shop_cd_time.fillAmount = cd_time * 1f / ShopTimeCost;

		}
		else
		{
			m_battle_window.sprite_shop_cd_time.fillAmount = 0;
		}
	}

	/// <summary>
	/// When the cooldown is over, the button is enabled and shows the cost at the boost count,
	/// clamped to the list. Otherwise it shows the seconds left, rounded up, and is disabled. The
	/// power display is refreshed in both cases.
	/// </summary>
	public void RefreshBoostBt()
	{
		int cd_time = (int)((SociatyManager.Instance.m_data.bossState.m_boss_info.last_boost_time - MoDateUtil.Now).TotalMilliseconds);
		if (cd_time <= 0)
		{
			m_battle_window.label_shop_cd_time.gameObject.SetActive(false);
			m_battle_window.shopBt.isEnabled = true;
			int ShopCost_Number = Mathf.Clamp(SociatyManager.Instance.m_data.bossState.m_boss_info.boost_times, 0, BoostCostList.Length - 1);
			m_battle_window.go_coin_icon.SetActive(true);
			m_battle_window.go_diam_icon.SetActive(false);
			string content = Strings.LookUpDictionary(240490);
			m_battle_window.shopBt.m_content = Strings.DefaultComplateStr(content, "costNum", BoostCostList[ShopCost_Number]);

		}
		else
		{

			m_battle_window.label_shop_cd_time.gameObject.SetActive(true);
			m_battle_window.label_shop_cd_time.text = Mathf.CeilToInt(cd_time / 1000f).ToString();
			m_battle_window.shopBt.m_content = Strings.LookUpDictionary(240528);
			m_battle_window.go_coin_icon.SetActive(false);
			m_battle_window.go_diam_icon.SetActive(false);
			m_battle_window.shopBt.isEnabled = false;
		}
		m_battle_window.refreshFight(SociatyManager.Instance.m_data.bossState.m_boss_info.power);
	}
	public int GetMyHeroId()
	{
		return m_self_info.m_hero_id;
	}
	/// <summary>
	/// Draws editor icons at every fight and random position so the slots can be placed in the
	/// scene.
	/// </summary>
	public void OnDrawGizmos()
	{
		for (int i = 0; i < FightPositions.Length; i++)
		{
			Gizmos.DrawIcon(FightPositions[i].position, "FightIcon.png");
		}

		for (int i = 0; i < RandomPositions.Length; i++)
		{
			Gizmos.DrawIcon(RandomPositions[i].position, "RandomIcon.png");
		}
	}
}
