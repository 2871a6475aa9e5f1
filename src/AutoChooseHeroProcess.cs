using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UModule.Net;
using ElviTix.TableUtility;
using Newtonsoft.Json.Linq;
using com.elvitix.mo.message;

public class AutoChooseHeroProcess  {
	ProcessMono _process;

	/// <summary>
	/// Contract for a stage: OnStart runs once when OnProcess installs the stage. After that, each
	/// tick calls OnUpdate and then IsComplish. HandleClientMessage is called from HandlePacket for
	/// as long as the stage is installed.
	/// </summary>
	interface LocalServe
	{
		void HandleClientMessage(AutoChooseHeroProcess p, PacketDistributed packet);
		void OnStart(AutoChooseHeroProcess p);
		void OnUpdate(AutoChooseHeroProcess p);
		bool IsComplish(AutoChooseHeroProcess p);
	}
	/// <summary>
	/// _handler is the running stage and _next_handler is the one queued for it. OnProcess moves
	/// the queued stage into _handler once the current one has finished and been cleared.
	/// </summary>
	LocalServe _handler;
	LocalServe _next_handler;
	/// <summary>
	/// Adds up frame time only while the LocalMode flag is absent, which is the time before a
	/// successful match reply.
	/// </summary>
	float _fight_time;

	/// <summary>
	/// Builds the room-entry reply for the player's own module index, with mLastIndex set to 0.
	/// </summary>
	private SCEnterRoom EnterRoom(int index)
	{
		SCEnterRoom ack = new SCEnterRoom();
		ack.mLastIndex = 0;
		ack.mRoomIndex = index;
		return ack;
	}

	/// <summary>
	/// Wraps the machine's change info, so the client is told about the opponent's side.
	/// </summary>
	private SCRoomInfo RoomInfo()
	{
		SCRoomInfo ack = new SCRoomInfo();
		ack.mChgInfo = _machine_change_info;
		return ack;
	}



	/// <summary>
	/// Sends the machine's swap of its whole hand: the details of the first four entries of
	/// _other_heros, plus the pet if there is one. The caller checks that at least four heroes
	/// exist and calls this before moving them out of the list.
	/// </summary>
	SCOpCommand BroadcastMachineShowhand(int index, params int[] targets)
	{
		OpCommand op = new OpCommand();
		op.mCommand = (int)OpCommand.Command.opChooseHero;
		op.mIndex = index;
		// The machine's module is the opposite of the player's. A player index of 1 gives the
		// machine 2, and any other index gives it 1.
		op.mModulePrefix = (_my_index != 1) ? 1 : 2;
		for (int i = 0; i < targets.Length; i++)
		{
			op.AddTarget(targets[i]);
		}
		op.mFlags = (int)ChooseHeroFlags.f_showhero;
		for (int i = 0;i < 4; i ++)
		{
			ChsObjDetail obj = new ChsObjDetail();
			obj.mChsHero = ArenaProcessManager.BuildChsHeroInfo(_other_heros[i]);
			op.AddObjDetail(obj);
		}
		//add pet info
		if (_other_pet != null)
		{
			ChsObjDetail obj = new ChsObjDetail();
			obj.mArtifact = _other_pet;
			op.AddObjDetail(obj);
		}
		SCOpCommand ret = new SCOpCommand();
		ret.mOp = op;
		return ret;
	}


	/// <summary>
	/// Builds a choose-hero broadcast from ActorData heroes. The hero count is OR-ed into the flag
	/// value, and null entries are skipped but still counted in that value.
	/// </summary>
	SCOpCommand BroadcastChooseHeroResult(int index, int fromModule, ChooseHeroFlags flags, int to, params ActorData[] heroChoose)
	{
		OpCommand op = new OpCommand();
		op.mCommand = (int)OpCommand.Command.opChooseHero;
		op.mIndex = index;
		op.mModulePrefix = fromModule;
		op.AddTarget(to);
		op.mFlags = (int)flags | heroChoose.Length;
		for (int i = 0; i < heroChoose.Length; i++)
		{
			if (heroChoose[i] == null)
				continue;
			ChsObjDetail obj = new ChsObjDetail();
			obj.mChsHero = ArenaProcessManager.BuildChsHeroInfo(heroChoose[i]);
			op.AddObjDetail(obj);
		}
		SCOpCommand ret = new SCOpCommand();
		ret.mOp = op;
		return ret;
	}

	/// <summary>
	/// Same as the ActorData overload, except the heroes arrive as ready-built ChsHeroInfo entries.
	/// The count in the flags is the array length, even when some slots are null.
	/// </summary>
	SCOpCommand BroadcastChooseHeroResult(int index, int fromModule, ChooseHeroFlags flags, int to, ChsHeroInfo[] heroChoose)
	{
		OpCommand op = new OpCommand();
		op.mCommand = (int)OpCommand.Command.opChooseHero;
		op.mIndex = index;
		op.mModulePrefix = fromModule;
		op.AddTarget(to);
		op.mFlags = (int)flags | heroChoose.Length;
		for (int i = 0; i < heroChoose.Length; i++)
		{
			if (heroChoose[i] == null)
				continue;
			ChsObjDetail obj = new ChsObjDetail();
			obj.mChsHero = heroChoose[i];
			op.AddObjDetail(obj);
		}
		SCOpCommand ret = new SCOpCommand();
		ret.mOp = op;
		return ret;
	}

	/// <summary>
	/// Pet broadcasts use the main-hero flag and carry at most one object, the artifact. They carry
	/// none when the pet is null.
	/// </summary>
	SCOpCommand BroadcastChoosePetResult(int index, int fromModule, ArtifactInfo pet, params int[] targets)
	{
		OpCommand op = new OpCommand();
		op.mCommand = (int)OpCommand.Command.opChooseHero;
		op.mIndex = index;
		op.mModulePrefix = fromModule;
		for (int i = 0; i < targets.Length; i++)
		{
			op.AddTarget(targets[i]);
		}
		int flags = (int)ChooseHeroFlags.f_mainHero;
		op.mFlags = flags;
		if (pet != null)
		{
			ChsObjDetail obj = new ChsObjDetail();
			obj.mArtifact = pet;
			op.AddObjDetail(obj);
		}
		SCOpCommand ret = new SCOpCommand();
		ret.mOp = op;
		return ret;
	}

	/// <summary>
	/// Echoes a player's own choose-hero command back as a server broadcast, copying its module
	/// prefix, flags and object details unchanged.
	/// </summary>
	SCOpCommand BroadcastChooseHeroResult(int index, CSOpCommand o, params int[] targets)
	{
		OpCommand op = new OpCommand();
		op.mCommand = (int)OpCommand.Command.opChooseHero;
		op.mIndex = index;
		op.mModulePrefix = o.mOp.mModulePrefix;
		for (int i = 0; i < targets.Length; i++)
		{
			op.AddTarget(targets[i]);
		}
		op.mFlags = o.mOp.mFlags;
		for (int i = 0; i < o.mOp.mObjLen; i++)
		{
			op.AddObjDetail(o.mOp.mObjs[i]);
		}
		SCOpCommand ret = new SCOpCommand();
		ret.mOp = op;
		return ret;
	}

	/// <summary>
	/// Opens a choice round (opShowHeros) with module prefix 0. The number of heroes to pick is
	/// OR-ed into the chosen flag.
	/// </summary>
	SCOpCommand ChooseHeroCommand(int index, int hero_count, ChooseHeroFlags cflags, params int[] targets)
	{
		OpCommand op = new OpCommand();
		op.mCommand = (int)OpCommand.Command.opShowHeros;
		op.mIndex = index;
		op.mModulePrefix = 0;
		for(int i=0;i<targets.Length;i++)
			op.AddTarget(targets[i]);
		op.mFlags = (int)cflags | hero_count;
		SCOpCommand ret = new SCOpCommand();
		ret.mOp = op;
		return ret;
	}

	/// <summary>
	/// Opens a pet-choice round, with the main-hero flag and the hero count combined the same way
	/// as in ChooseHeroCommand.
	/// </summary>
	SCOpCommand ChoosePetCommand(int index, int hero_count, params int[] targets)
	{
		OpCommand op = new OpCommand();
		op.mCommand = (int)OpCommand.Command.opChoosePetBegin;
		op.mIndex = index;
		op.mModulePrefix = 0;
		for (int i = 0; i < targets.Length; i++)
			op.AddTarget(targets[i]);
		int flags = (int)ChooseHeroFlags.f_mainHero;
		op.mFlags = flags | hero_count;
		SCOpCommand ret = new SCOpCommand();
		ret.mOp = op;
		return ret;
	}

	/// <summary>
	/// Final command of the choice stage, telling the listed modules that both sides are ready to
	/// fight.
	/// </summary>
	SCOpCommand ReadyToFightCommand(int index, params int[] targets)
	{
		OpCommand op = new OpCommand();
		op.mCommand = (int)OpCommand.Command.opReady;
		op.mIndex = index;
		op.mModulePrefix = 0;
		for (int i = 0; i < targets.Length; i++)
			op.AddTarget(targets[i]);
		SCOpCommand ret = new SCOpCommand();
		ret.mOp = op;
		return ret;
	}
	void OnProcessStart(ProcessMono mono)
	{
		
		// Runs once when the process starts. The reply comes back asynchronously in
		// SCAsyncMatchRet, and no stage exists until then.
		CSAsyncMatch csAsyncMatch = PacketDistributed.CreatePacket(MessageID.CSAsyncMatch) as CSAsyncMatch;
        MainToolkit.Instance.Request(csAsyncMatch, MessageID.SCAsyncMatch, NetworkManager.ServerType.Chat, SCAsyncMatchRet);
	}

	/// <summary>
	/// On success, records the room and switches the UI to the lineup window. It then sets up both
	/// sides and queues WaitPlayerEnterRoom. On any error code it shows the error, tears down the
	/// local server and stops the fight.
	/// </summary>
	void SCAsyncMatchRet(int ret, object msg)
	{
        if(ret == PktErrorNo.eSuccess )
        {
			SCAsyncMatch rsp = msg as SCAsyncMatch;
			RecordManager.Instance.record.SetInt(ArenaWindow.LocalFightFlagKey, 1);      //标记已进入本地战斗场
			// Saved record format is "room,machineModule,date". The machine module uses the same
			// opposite-side rule as everywhere else in this class.
			RecordManager.Instance.record.SetString(ArenaWindow.LocalFightRoomKey, string.Format("{0},{1},{2}", rsp.mRoomIndex, rsp.mModulePrefix != 1 ? 1 : 2, MoDateUtil.dateNow));
			ArenaProcessManager.Instance.SetRoomID(rsp.mRoomIndex);
			//强制跳转至编队场景
			WindowActor.uiWindowMgr.JumpToWindow(typeof(ArenaLineUpWindow).Name);
			_my_index = rsp.mModulePrefix;
			_machine_change_info = rsp.mChgInfo;
			// The reply's change info is reused as the machine's, so its prefix is set to the side
			// opposite the player.
			_machine_change_info.mModulePrefix = _my_index != 1 ? 1 : 2;
			// Robot opponents are built from the first entry of the ArenaRobot row's pids. Other
			// opponents are built from the lineup sent in the reply.
			if(rsp.mIsRobot && rsp.mRobotId > 0)
			{
				var row_data = TableManager.GetInstance().GetData<ArenaRobot>(rsp.mRobotId);
				// A robot row with no pids ends the match at once, before any opponent data is
				// set.
				if(row_data.pids.Count <= 0)
				{
					MsgCenter.ShowMessage(-1);
					Disconnect();
					ArenaProcessManager.Instance.StopFight();
					return;
				}
				JObject hero_msg = row_data.pids[0] as JObject;
				ArenaPlayerInfo player_info = hero_msg.ToObject<ArenaPlayerInfo>();
				_machine_change_info.SetLv(player_info.m_player_level);
				InitOtherHeros(player_info);
			}else{
				InitOtherHeros(rsp.mHero);
			}
			// Setting LocalMode last is what lets OnProcess stop counting _fight_time and start
			// running stages.
			_next_handler = new WaitPlayerEnterRoom();
			ArenaProcessManager.Instance.AddFlag(ArenaProcessManager.NormalFlags.LocalMode);
			
		}else
		{
			MsgCenter.ShowMessage(ret);
			Disconnect();
			ArenaProcessManager.Instance.StopFight();
		}
	}

	bool OnProcess(ProcessMono mono)
	{
		// Until the match reply succeeds there is no stage to run, so the tick only accumulates
		// time. Every path returns true.
		if (ArenaProcessManager.Instance.HasAnyFlag(ArenaProcessManager.NormalFlags.LocalMode) == false)
		{
			_fight_time += RealTime.deltaTime;
			return true;
		}
		// A stage is installed on one tick and first updated on the next. When a stage finishes,
		// _handler becomes null, so the queued stage is picked up on the tick after that.
		if (_handler == null) {
			if (_next_handler == null)
				return true;
			_handler = _next_handler;
			_next_handler = null;
			if (_handler != null)
				_handler.OnStart(this);
		} else {
			_handler.OnUpdate(this);
			if (_handler.IsComplish (this)) {
				_handler = null;
			}
		}
		return true;
	}


	//send to local server
	public static void HandlePacket(PacketDistributed packet)
	{
		// Packets are dropped when no instance exists or no stage is active, for example between
		// two stages.
		if (_chooseHero != null && _chooseHero._handler != null) {
			_chooseHero._handler.HandleClientMessage (_chooseHero, packet);
		}
	}

	/// <summary>
	/// Single shared instance. Connect and CreateInstance fill it, and Disconnect clears it.
	/// </summary>
	static AutoChooseHeroProcess _chooseHero = null;
	public static AutoChooseHeroProcess Instance{
		get{
			return _chooseHero;
		}
	}
	/// <summary>
	/// Creates the instance without starting a process. Such an instance never ticks until
	/// something else drives it.
	/// </summary>
	public static void CreateInstance()
	{
		if (_chooseHero == null)
			_chooseHero = new AutoChooseHeroProcess ();
	}


	int _my_index;
	ChgInfo _machine_change_info;
	public ChgInfo machineRoleInfo{
		get{
			return _machine_change_info;
		}
	}

	ArtifactInfo _other_pet;
	public ArtifactInfo otherPetInfo{
		get{
			return _other_pet;
		}

	}
	/// <summary>
	/// Linear search of the opponent's chosen heroes by object id. It returns null when nothing has
	/// been chosen yet or the id is absent.
	/// </summary>
	public ActorData OtherFightHero(int oid)
	{
		if( _fight_heros == null ) 
		{
			return null;
		}
		for( int i = 0; i < _fight_heros.Count; ++i )
			{
				ActorData actorData = _fight_heros[ i ];

				if( actorData.objId == oid ) 
				{
					return actorData;
				}
			}
		return null;
	}



	//获得按jobid排序的_fight_heros
	public List<ActorData> GetSortedArray()
	{
        // Sorts a copy, so the pick order kept in _fight_heros is left as it is. _fight_heros must
        // already have been created by InitOtherHeros.
        List<ActorData> temp = new List<ActorData>(_fight_heros);
        temp.Sort(new CompareHeroJob());
        return temp;
    }


	
	List<ActorData> _other_heros;
	List<ActorData> _fight_heros;
	ActorData _elite_hero;
	/// <summary>
	/// Builds the opponent's heroes from a server lineup. All heroes start in _other_heros (not yet
	/// chosen), and _fight_heros starts empty.
	/// </summary>
	void InitOtherHeros(HeroLineup hl)
	{
		_fight_heros = new List<ActorData>();
		_other_heros = new List<ActorData>();
		// Each equipment piece is removed once it is assigned, so two heroes naming the same UDID
		// cannot both receive it.
		LinkedList<EquipmentInfo> equipments = new LinkedList<EquipmentInfo>(hl.mEquipment);
		for(int i = 0;i < hl.mHeroes_Size; i++)
		{
			HeroInfo heroinfo = hl.mHeroes[i];
			ActorData actorData = new ActorData(heroinfo.mID, heroinfo.mQuality, heroinfo.mLevel);
			actorData.AddType(ActorType.Enemy);
			actorData.mIgnoreEquipDisable=true;
			actorData.UpdateInfo(heroinfo);
			// mEquipStrs is a comma-separated list of equipment UDIDs. Empty pieces, such as those
			// from a trailing comma, are skipped.
			if (heroinfo.mIsEquip && equipments.Count > 0)
			{
				var strs = heroinfo.mEquipStrs.Split(',');
				for (int id = 0; id < strs.Length; id++)
				{
					if (string.IsNullOrEmpty(strs[id]))
						continue;
					for (LinkedListNode<EquipmentInfo> node = equipments.First; node != null; node = node.Next)
					{
						EquipmentInfo equip = node.Value;
						if (equip.mUDID == strs[id])
						{
							equipments.Remove(node);
							HeroToolkit.ChangeEquipment(actorData, BagData.Item.NewObject(equip));
							break;
						}
					}
				}
			}
			actorData.UpdateFightAttribute();
            _other_heros.Add(actorData);
        }
		// The first hero in the lineup becomes the elite, that is the starting hero. The lineup
		// must have at least one hero.
		_elite_hero = _other_heros[0];
		_other_pet = hl.mArtifact;
		// An artifact id of 0 is treated as having no pet.
		if(_other_pet != null && _other_pet.mArtifactId == 0)
		{
			_other_pet = null;
		}
	}

	/// <summary>
	/// Builds the opponent's heroes from robot or manual player data. It fills at most three
	/// equipment slots per hero.
	/// </summary>
	public void InitOtherHeros(ArenaPlayerInfo pinfo)
	{
		_fight_heros = new List<ActorData>();
		_other_heros = new List<ActorData>();
		for(var i = 0; i < pinfo.m_hero_list.Count; i++)
		{
			MannualHeroInfo heroinfo = pinfo.m_hero_list[i];
			ActorData actorData = new ActorData(heroinfo.id, heroinfo.quality, heroinfo.level);
			actorData.mStartMap = heroinfo.star_map;
			actorData.ResetTalentSkill(heroinfo.skill_level);
			for(int j = 0; j < heroinfo.equip_info.Length && j < 3;++j)
			{
				EquipmentInfo equip = PacketDistributed.CreatePacket(MessageID.EquipmentInfo) as EquipmentInfo;
				// The shared sequence is incremented before use, so each generated equipment piece
				// gets a new UDID string.
				equip.mUDID = (++ArenaBattleSelector.Sequence).ToString();
				equip.mID = heroinfo.equip_info[j].id;
				equip.mLevel = heroinfo.equip_info[j].level;
				equip.mGem = heroinfo.equip_info[j].gem;
				equip.mXilian = heroinfo.equip_info[j].xilian;
				actorData.mEquipments[j] = BagData.Item.NewObject(equip);
			}
			actorData.UpdateFightAttribute();
            _other_heros.Add(actorData);
        }

		// The elite hero here is chosen by index, so m_elite_index must fall within m_hero_list.
		_elite_hero = _other_heros[pinfo.m_elite_index];
		_other_pet = new ArtifactInfo();
		// The combined id packs the artifact id and its index. For example, 1203 gives artifact 12
		// and index 3.
		_other_pet.mArtifactId = pinfo.m_artifact_id / 100;
		_other_pet.mIndex = pinfo.m_artifact_id % 100;
		_other_pet.mLevel = pinfo.m_artifact_level;
	}

	//以真实玩家方式登管理器
	public void InitOtherPlayer(ArenaPlayerInfo pinfo)
	{
		// Sets up the opponent as if every hero had already been chosen: all heroes are copied
		// into _fight_heros.
		_machine_change_info = new ChgInfo();
		_machine_change_info.SetLv(pinfo.m_player_level);
		InitOtherHeros(pinfo);
		_fight_heros.AddRange(_other_heros);

		var aiRole = ArenaProcessManager.Role.CloneMyRole(2);
		aiRole.mHeroIndex = pinfo.m_elite_index;
		aiRole.mMachineRoleInfo.SetLv(pinfo.m_player_level);
		// When ArtifactManager.UsedArtifact is null, the method returns here. The chosen heroes,
		// the pet and SetHisRole are then not applied to the cloned role.
		if (ArtifactManager.UsedArtifact == null)
		{
			return;
		}

		//添加已选英雄
		List<ChsHeroInfo> chsHeroInfos = new List<ChsHeroInfo>();
		for (int i = 0; i < _other_heros.Count; i++)
		{
			chsHeroInfos.Add(ArenaProcessManager.BuildChsHeroInfo(_other_heros[i]));
		}

		aiRole.ChooseHeroResult(chsHeroInfos);

		aiRole.mUsedArtifact = new PetData(_other_pet);

        ArenaProcessManager.Instance.SetHisRole(aiRole);
    }

	public static void Connect()
	{
		if (_chooseHero == null) {
			_chooseHero = new AutoChooseHeroProcess ();
            // Both the tick and start callbacks are bound to the new instance. Calling Connect
            // again while connected does nothing.
            _chooseHero._process = ProcessMono.StartProcess("localArenaSever",  _chooseHero.OnProcess, _chooseHero.OnProcessStart);
        }
	}
	public static void Disconnect()
	{
		if (_chooseHero != null) {
			// _process is assigned only in Connect. An instance made through CreateInstance has
			// none, so StopProcess is skipped for it.
			if (_chooseHero._process != null)
				_chooseHero._process.StopProcess ();
			_chooseHero._process = null;
			_chooseHero = null;
			// Without the LocalMode flag, a later process would go back to only counting time.
			ArenaProcessManager.Instance.RemoveFlag (ArenaProcessManager.NormalFlags.LocalMode);
		}
	}
	/// <summary>
	/// First stage: it finishes once the client has sent both CSEnterRoom and its own
	/// opLineupReady, in either order. It then queues WaitChooseHero.
	/// </summary>
	class WaitPlayerEnterRoom : LocalServe
	{

		bool _got_enter_room_flag;
		bool _got_reday_flag;
		bool _finished;
		public void HandleClientMessage(AutoChooseHeroProcess p, PacketDistributed packet)
		{
			if (packet is CSEnterRoom)
			{	
                _got_enter_room_flag = true;
                SCEnterRoom scEnterRoom = p.EnterRoom(p._my_index);
				ArenaProcessManager.Instance.SCEnterRoomHandle(scEnterRoom);
			}
			else
			{
				CSOpCommand cso = packet as CSOpCommand;
				if (cso != null)
				{
					// Ready commands from the machine's module prefix are ignored. Only the
					// player's own lineup-ready counts.
					if(cso.mOp.mModulePrefix == p._my_index)
					{
						if (cso.mOp.mCommand == (int)OpCommand.Command.opLineupReady)
						{
							_got_reday_flag = true;
						}
					}
				}
			}
		}

		public void OnStart(AutoChooseHeroProcess p)
		{
            SCRoomInfo roomInfo = p.RoomInfo();
            ArenaProcessManager.Instance.SCRoomInfoHandle(roomInfo);
        }

		public void OnUpdate(AutoChooseHeroProcess p)
		{
			// Both flags are checked on each tick, so the switch happens on the first update after
			// the second message arrives.
			if(_got_enter_room_flag == true && _got_reday_flag == true)
		    {
                p._next_handler = new WaitChooseHero();
                _finished = true;
            }
		}
		public bool IsComplish (AutoChooseHeroProcess p)
		{
			return _finished;
		}
	}

	class WaitChooseHero : LocalServe
	{
		/// <summary>
		/// One entry per round, indexed by phase-1. The low 16 bits hold how many to pick, bits
		/// 16-19 the module that picks, and bits 20-23 what is chosen (0 hero, 1 artifact, 2 main
		/// hero). For example, 1 | (2 &lt;&lt; 16) | (1 &lt;&lt; 20) means module 2 picks one
		/// artifact.
		/// </summary>
		int[] _machine_show_hands = {
            1,
            1 | (1 << 16),
            2 | (2 << 16),
            2 | (1 << 16),
            1 | (2 << 16),
            1 | (1 << 16) | (1 << 20),
            1 | (2 << 16) | (1 << 20),
            1 | (1 << 16) | (2 << 20),
            1 | (2 << 16) | (2 << 20),
        };

        /// <summary>
        /// Current round, starting at 1. The stage is complete once it passes the table length.
        /// </summary>
        int _phrase;
		float _confirm_time;
		/// <summary>
		/// _machine_already marks the machine's pick as done, and _phase_finished marks the
		/// player's pick as done. A round only resets the flag of the side that acts; the other
		/// flag keeps its true value, so the advance check in OnUpdate passes as soon as the acting
		/// side finishes.
		/// </summary>
		bool _machine_already;
		bool _phase_finished;
		int _flags;
		CSOpCommand _own_operator_command;
		AICompare _machine_complare;

		public void HandleClientMessage(AutoChooseHeroProcess p, PacketDistributed packet)
		{
			// Keeps only the first choose-hero command of a round. StartRound clears it for the
			// next round.
			if (_own_operator_command != null)
				return;
			CSOpCommand cso = packet as CSOpCommand;
			if (cso == null)
				return;
			if (cso.mOp.mCommand == (int)OpCommand.Command.opChooseHero)
			{
				_own_operator_command = cso;
			}
		}


		SCOpCommand ChooseHeroBegin(AutoChooseHeroProcess p, int hero_count, int whatToShow,int fromModulePrefix)
		{
			switch (whatToShow)
			{
				case 0:		//show hero
					return p.ChooseHeroCommand(0, hero_count,ChooseHeroFlags.f_showhero, fromModulePrefix);
				case 1:		//show artifact
					return p.ChoosePetCommand(0, hero_count, fromModulePrefix);
				case 2:		//change mainHero
					return p.ChooseHeroCommand(0, hero_count,ChooseHeroFlags.f_mainHero, fromModulePrefix);
			}
			return null;
		}

		private void StartRound(AutoChooseHeroProcess p, int phase)
		{
			_own_operator_command = null;
			_phrase = phase;
			//pvp场景修改无分配神器机制
			if (_phrase == 2) {
				// The table can be replaced only on entering round 2, after round 1, which does
				// not read it. With RobotPvp the new table has one entry, so round 2 already
				// completes the stage.
				ArenaProcessManager amgr = ArenaProcessManager.Instance;
				if (amgr.HasAllFlag(ArenaProcessManager.NormalFlags.RobotPvp))
				{
					_machine_show_hands = new int[]
					{
						1,
					};
				}
				else if (amgr.HasAnyFlag(ArenaProcessManager.NormalFlags.RobotPack))
                {
                    _machine_show_hands = new int[]
                    {
                        1,
						3 | (2 << 16),
                        1 | (2 << 16) | (1 << 20),
                        1 | (2 << 16) | (2 << 20)
                    };
                }
                else if (amgr.HasAnyFlag(ArenaProcessManager.NormalFlags.Mix))
                {
                    _machine_show_hands = new int[]
                    {
                        1,
						3 | (1 << 16),
                        1 | (1 << 16) | (1 << 20),
                        1 | (1 << 16) | (2 << 20)
                    };
                }

            }
			
			// Beyond the table there is nothing to open. IsComplish becomes true and OnUpdate
			// sends the ready command.
			if (_phrase > _machine_show_hands.Length) {
                return;
			}
			// Round 1 is a one-hero cover pick made by both sides at once, opened to modules 1 and
			// 2. The machine's delay falls between 1 and 14 seconds.
			if (_phrase == 1) {
				_flags = 1;
				_machine_already = false;
				_confirm_time = UnityEngine.Random.Range (1f, 9f+5f * _flags);
				_phase_finished = false;
				//设置阵型弹窗
				SCOpCommand ret = p.ChooseHeroCommand(0, _flags, ChooseHeroFlags.f_coverhero, 1, 2);
                ArenaProcessManager.Instance.SCOpCommandHandle(ret,false);
			} else {
                // Decodes this round's entry. For example, 2 | (1 << 16) gives a count of 2,
                // module 1 and whatToShow 0.
                _flags = _machine_show_hands[_phrase - 1] & 0xffff;
                int whatToShow = (_machine_show_hands[_phrase - 1] & 0xF00000) >> 20;
				int fromModulePrefix = (_machine_show_hands[_phrase - 1] & 0x0F0000)>>16;
				// On the player's round, only the player's flag is reset and the opening command
				// is sent to the player's module.
				if (fromModulePrefix == p._my_index)
				{
					_phase_finished = false;
					SCOpCommand ret = ChooseHeroBegin(p, _flags, whatToShow, fromModulePrefix);
	                ArenaProcessManager.Instance.SCOpCommandHandle(ret,false);
				}
				else
				{
	                // On the machine's round, its delay shrinks as more of its own heroes are
	                // left. For example, a count of 2 with 3 unchosen heroes gives Range(1, 13).
	                int machine_count = (p._other_heros != null) ? p._other_heros.Count : 0;
					int player_count = (p._fight_heros != null) ? p._fight_heros.Count : 0;

					if (whatToShow == 0)
					{
						_confirm_time = UnityEngine.Random.Range(1f, 9f + 5f * _flags - machine_count * 2f);
						// The machine skips its turn when it has nothing left to offer: no
						// unchosen heroes for a hero round, or no pet for an artifact round.
						_machine_already = p._other_heros.Count == 0;
					}
					else if (whatToShow == 1)
					{
						_confirm_time = UnityEngine.Random.Range(1f, 4f + 5f * _flags);
						_machine_already = p._other_pet == null;
					}
					else if (whatToShow == 2)
					{
						_confirm_time = UnityEngine.Random.Range(1f, 1f + player_count * 2f);
						_machine_already = false;
					}
					if (_machine_already == false)
					{
						SCOpCommand ret = ChooseHeroBegin(p, _flags, whatToShow, fromModulePrefix);
						ArenaProcessManager.Instance.SCOpCommandHandle(ret,false);
					}
				}
			}
		}

		public void OnStart(AutoChooseHeroProcess p)
		{
			StartRound(p,1);
		}

		public void OnUpdate(AutoChooseHeroProcess p)
		{
			// Nothing is left to do once the rounds are past the table.
			if (_phrase > _machine_show_hands.Length) {
				return;
			}
			int fromModulePrefix = (_machine_show_hands[_phrase - 1] & 0x0F0000)>>16;
			// The machine acts in round 1 and in any round owned by the other module.
			if (_machine_already == false && (_phrase == 1 || fromModulePrefix != p._my_index)) {
				OnMachineChoose (p);
			}
			// The player's stored command is echoed back to the player only, and that marks the
			// player's part of the round as done.
			if (_phase_finished == false &&
			    (_phrase == 1 || fromModulePrefix == p._my_index)) {
				if (_own_operator_command != null) {
					SCOpCommand ret = p.BroadcastChooseHeroResult (0, _own_operator_command,  p._my_index);
                    ArenaProcessManager.Instance.SCOpCommandHandle(ret,false);
					_phase_finished = true;
					if (_phrase == 1) {
						// In round 1, a player who confirms first speeds up the machine: the
						// remaining delay is cut by 10% to 100%. For example, 8 seconds becomes a
						// value between 0 and 7.2.
						_confirm_time = _confirm_time - _confirm_time * UnityEngine.Random.Range (0.1f, 1.0f);
					}
				} 
			}
			// Advancing here means the next round opens within the same update.
			if (_machine_already == true && _phase_finished == true) {
				StartRound (p, _phrase + 1);
			}
			// True right after the last round has been started. The ready command is sent once,
			// because OnProcess then clears this stage.
			if (IsComplish (p)) {
				SCOpCommand ret = p.ReadyToFightCommand (0, 1, 2);
				ArenaProcessManager.Instance.SCOpCommandHandle(ret,false);
			}
		}

		void OnMachineChoose(AutoChooseHeroProcess p)
		{
			// Counts the delay down by real frame time, and acts on the first tick at which it
			// reaches zero.
			if (_confirm_time > 0) _confirm_time -= RealTime.deltaTime;
			if (_confirm_time <= 0) {
				SCOpCommand ret = null;
				int whatToShow = (_machine_show_hands[_phrase - 1] & 0xF00000)>>20;
				if (_phrase == 1) {
					float random = UnityEngine.Random.Range(0, 1.0f);
					// Round 1: with probability 0.8 for robots and 0.5 otherwise, and only when at
					// least four heroes are unchosen, the machine commits its whole hand.
					// Otherwise it picks one hero at random.
					float per = ArenaProcessManager.Instance.mHisRole.mIsRobot ? 0.8f : 0.5f;
					//5换5
					if (random < per && p._other_heros.Count >= 4) {
						ret = p.BroadcastMachineShowhand(0, p._my_index);
						p._fight_heros.AddRange(p._other_heros);
						p._other_heros.Clear();
                        //设置首发英雄---确定机器人的英雄首发
                        ArenaProcessManager.Role mh = ArenaProcessManager.Instance.mHisRole;
                        // After a full swap, the role's starting index is set to where the elite
                        // hero now sits in _fight_heros.
                        for (int i = 0; i < p._fight_heros.Count; ++i)
                        {
                            if (p._elite_hero.objId == p._fight_heros[i].objId)
                            {
                                mh.mHeroIndex = i;
                                break;
                            }
                        }
                    }
					//1换1
					else
					{
						// Integer Random.Range excludes the upper bound, so the index is always
						// inside _other_heros.
						int single = UnityEngine.Random.Range(0, p._other_heros.Count);
						ActorData data = p._other_heros[single];
						p._fight_heros.Add(p._other_heros[single]);
						p._other_heros.RemoveAt(single);
						ret = p.BroadcastChooseHeroResult(0,p._my_index != 1 ? 1: 2, ChooseHeroFlags.f_coverhero,p._my_index, data);
					}
                    ArenaProcessManager.Instance.SCOpCommandHandle(ret,false);
					_machine_already = true;
				} 
				else if (whatToShow == 0)   //选一个
				{
					// The unchosen heroes are sorted once per stage, on the first hero round.
					// Later rounds take from the front of that order.
					if (_machine_complare == null) {
						bool isMachine = ArenaProcessManager.Instance.mHisRole.mIsRobot;
						if (isMachine) {
							_machine_complare = new AICompare();
						} else {
							_machine_complare = new AICompare(UnityEngine.Random.Range(0,1.0f) < 0.5f);
						}
						p._other_heros.Sort (_machine_complare);
					}
					// Takes up to _flags heroes from the front. If heroes run out, the remaining
					// slots stay null, and the broadcast skips them.
					ChsHeroInfo[] heroChoose = new ChsHeroInfo[_flags];
					for (int i = 0; i < _flags; i ++) {
						if(p._other_heros.Count == 0)
							break;
						ChsHeroInfo info = ArenaProcessManager.BuildChsHeroInfo(p._other_heros[0]);
						p._fight_heros.Add(p._other_heros[0]);  
						p._other_heros.RemoveAt(0);
						heroChoose[i] = info;
					}
					ret = p.BroadcastChooseHeroResult(0,p._my_index != 1 ? 1: 2, ChooseHeroFlags.f_showhero, p._my_index, heroChoose);
                    ArenaProcessManager.Instance.SCOpCommandHandle(ret,false);
					_machine_already = true;
				} 
				else if (whatToShow == 1)   //换上神器
				{
					// Sends the stored pet. When there is no pet, StartRound has already marked
					// the round done, so this is not reached.
					ret = p.BroadcastChoosePetResult(0,p._my_index != 1 ? 1: 2, p._other_pet, p._my_index);
					_machine_already = true;

					ArenaProcessManager.Instance.SCOpCommandHandle(ret,false);
				} 
				else if (whatToShow == 2)   //首发英雄
				{
					// Sends the elite hero as the main-hero choice.
					ret = p.BroadcastChooseHeroResult(0,p._my_index != 1 ? 1: 2, ChooseHeroFlags.f_mainHero ,p._my_index, p._elite_hero);
					_machine_already = true;
                    ArenaProcessManager.Instance.SCOpCommandHandle(ret,false);
				}
			}
		}

		public bool IsComplish(AutoChooseHeroProcess p)
		{
			return _phrase > _machine_show_hands.Length;
		}
	}



	/// <summary>
	/// Orders heroes by a job priority list. Heroes with the same job are ordered by level, highest
	/// first, and null entries go last.
	/// </summary>
	public class AICompare : IComparer<ActorData>
	{
		int[] _order;

		public AICompare()
		{

		}

		public AICompare(bool isAtkFirst)
		{
			if( isAtkFirst == true )
                {
                    // Attack-first puts job 3 first and job 1 last. The other list puts job 2
                    // first and job 4 last.
                    _order = new int[] { 3, 4, 2, 1 };
                }
                else
                {
                    _order = new int[] { 2, 3, 1, 4 };
                }
		}
		/// <summary>
		/// Returns the job's position in _order. A job not in the list returns 0, so it ranks with
		/// the first job.
		/// </summary>
		int IndexOfJob(int jobId)
		{
			for( int i = 0; i < _order.Length; ++i )
				{
					if( jobId == _order[ i ] )
					{
						return i;
					}
				}
			return 0;
		}
		public int Compare(ActorData x, ActorData y)
		{
			if (x == null || y == null)
			{
				return  x != null ? -1 : 1;
			}
			if (_order == null)
			{
				// Without a priority list, each comparison is a coin flip, so the resulting order
				// is random.
				return UnityEngine.Random.Range(0, 2) == 0 ? -1 : 1;
			}
			int xjob = (int)x.jobId;
            int yjob = (int)y.jobId;
            if (xjob == yjob) {
                // Same job: y.lv - x.lv is negative when x has the higher level, so higher levels
                // come first.
                return y.lv - x.lv;
            }
			// With the attack-first list, job 3 (position 0) against job 1 (position 3) gives -3,
			// so the job 3 hero sorts first.
			return IndexOfJob( xjob ) - IndexOfJob( yjob );
		}
	}
}
