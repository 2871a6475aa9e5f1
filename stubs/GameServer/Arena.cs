// Stand-in for the game's server: the arena's point race and playoffs. A match request (on the logic
// link) pairs the player with the other player nearest in arena points (in the playoffs, the rival
// it chose) and hands out a room on this server's own socket port; the room (the player's PVP link)
// seats the player (seat 1) against that player's arena lineup (seat 2), runs the cover pick (one
// hero a side; in the playoffs, each side's arena lineup hero) and the artifact, starts the fight,
// plays it out by force, and pays arena points to the winner.
namespace GameServer
{
    using System.Collections.Generic;
    using com.elvitix.mo.message;

    public class ArenaRoom
    {
        public string Id;
        public Account Player;
        public Account Rival;
        /// <summary>The race the match is for (ArenaType): practice pays no points.</summary>
        public int Channel;
        public Connection Link;
        public ChsHeroInfo[] Heroes = new ChsHeroInfo[3];
        public ArtifactInfo[] Artifacts = new ArtifactInfo[3];
        public bool Fought;
        /// <summary>A spar's invited side (Spar.cs): its fight is its inviter's, seen from the other seat.</summary>
        public bool Mirrored;
        /// <summary>The player asked its hero's skill (CSFightActions); played on its next turn at full energy.</summary>
        public volatile bool CastAsked;
        /// <summary>The seat whose rival the player forced dead (CSFightActions cmd_debug_force_peer_dead: a give-up names the rival's seat); 0 while none.</summary>
        public volatile int ForcedWinner;
    }

    public partial class Server
    {
        private const int ArenaLink = 1;
        private const int PlayerSeat = 1;
        private const int RivalSeat = 2;
        /// <summary>
        /// Heroes each side brings: the cover pick's one.
        /// </summary>
        private const int ArenaHeroes = 1;
        public const int ArenaWinPoints = 10;
        public const int ArenaLossPoints = 5;
        private const int AllChosen = 0x10000;
        private const int FightStepMilliseconds = 150;
        /// <summary>A blow strikes for this share of its striker's force (its health at the start).</summary>
        private const int FightBlows = 10;
        /// <summary>The energy a blow gives its striker (a normal attack's, SkillBase 1's 25).</summary>
        private const int BlowEnergy = 25;
        /// <summary>The energy a cast takes (the ending skill's, SkillBase 201's 100: the heroes' full energy).</summary>
        private const int CastEnergy = 100;

        private Dictionary<string, ArenaRoom> rooms = new Dictionary<string, ArenaRoom>();

        /// <summary>
        /// Opcode 0 asks for a match: the rival is the other player nearest in arena points with a
        /// hero, and the room's address is this server's socket port with the account's token.
        /// Opcode 1 cancels the player's waiting room.
        /// </summary>
        [Handles(MessageID.CSArenaMatch)]
        private void ArenaMatch(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            Account account = request.Account;
            CSArenaMatch asked = request.Message<CSArenaMatch>();
            SCArenaMatch ret = Request.New<SCArenaMatch>(MessageID.SCArenaMatch);
            ret.SetOpCode(asked.opCode);
            foreach (ArenaRoom waiting in new List<ArenaRoom>(this.rooms.Values))
            {
                if (waiting.Player == account && !waiting.Fought)
                {
                    this.rooms.Remove(waiting.Id);
                }
            }
            if (asked.opCode != 0)
            {
                ret.SetRetCode(0);
                request.Reply(ret);
                return;
            }
            this.Accounts.Others();
            long points = account.Currency((int)PlayerAttType.player_arena_point);
            Account rival = null;
            // the playoffs' rival is the one the player chose (its player id)
            bool playoff = asked.HasArenaInfo && asked.ArenaInfo.PvpChannel == (int)ArenaType.PLAYOFF;
            foreach (Account other in this.Accounts.All())
            {
                if (other == account || other.Player.Pid == 0 || other.Heroes.Count == 0 || playoff && other.Player.Pid != asked.ArenaInfo.Param)
                {
                    continue;
                }
                long gap = System.Math.Abs(other.Currency((int)PlayerAttType.player_arena_point) - points);
                if (rival == null || gap < System.Math.Abs(rival.Currency((int)PlayerAttType.player_arena_point) - points)
                    || gap == System.Math.Abs(rival.Currency((int)PlayerAttType.player_arena_point) - points) && other.Player.Pid < rival.Player.Pid)
                {
                    rival = other;
                }
            }
            if (rival == null)
            {
                ret.SetRetCode((int)ErrorType.E_RC_SERVER_NOT_READY);
                request.Reply(ret);
                return;
            }
            ArenaRoom room = new ArenaRoom { Id = account.NewUid(), Player = account, Rival = rival, Channel = asked.HasArenaInfo ? asked.ArenaInfo.PvpChannel : (int)ArenaType.POINTRACE };
            this.rooms[room.Id] = room;
            ArenaRoomInfo info = Request.New<ArenaRoomInfo>(MessageID.ArenaRoomInfo);
            info.SetRoomID(room.Id);
            info.SetAddress(Host + ":" + this.SocketPort);
            ret.roomInfo = info;
            ret.arenaToken = account.SocketToken;
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        private ArenaRoom Room(Request request, string id)
        {
            ArenaRoom room;
            if (request.Account == null || request.Connection == null || request.Connection.ConnectType != ArenaLink
                || id == null || !this.rooms.TryGetValue(id, out room) || room.Player != request.Account)
            {
                return null;
            }
            return room;
        }

        /// <summary>
        /// The player takes seat 1; the rival's seat 2 is told with its name, level and force.
        /// </summary>
        [Handles(MessageID.CSEnterRoom)]
        private void EnterRoom(Request request)
        {
            ArenaRoom room = this.Room(request, request.Message<CSEnterRoom>().roomID);
            SCEnterRoom ret = Request.New<SCEnterRoom>(MessageID.SCEnterRoom);
            if (room == null)
            {
                ret.SetRetCode((int)ErrorType.E_RC_SERVER_NOT_READY);
                request.Reply(ret);
                return;
            }
            room.Link = request.Connection;
            ret.SetRetCode(0);
            ret.SetSeatID(PlayerSeat);
            request.Reply(ret);
            SCRoomInfo rival = Request.New<SCRoomInfo>(MessageID.SCRoomInfo);
            ChgInfo info = new ChgInfo();
            info.name = room.Rival.Player.NickName ?? string.Empty;
            info.headIconFbxId = (int)room.Rival.Currency((int)PlayerAttType.player_icon);
            info.level = room.Rival.Player.Level;
            info.charID = RivalSeat;
            info.score = (int)Force(room.Rival);
            rival.roleInfo = info;
            request.Reply(rival);
        }

        /// <summary>
        /// The player's steps: ready starts the cover pick for both seats; the picked hero is
        /// confirmed with the rival's, then the artifact is asked; the artifact is confirmed with
        /// the rival's and the battle readies; the battle's ready starts the fight.
        /// </summary>
        [Handles(MessageID.CSOpCommand)]
        private void OpCommand(Request request)
        {
            CSOpCommand asked = request.Message<CSOpCommand>();
            ArenaRoom room = this.Room(request, asked.fromRoomID);
            if (room == null || asked.oprt == null || asked.oprt.fromSeat != PlayerSeat)
            {
                return;
            }
            OpCommand op = asked.oprt;
            switch ((OpID)op.opID)
            {
                case OpID.op_ready:
                    if (room.Channel == (int)ArenaType.PLAYOFF)
                    {
                        // the playoffs' sides were chosen before the match: each its arena lineup's hero and its artifact, no pick
                        room.Heroes[PlayerSeat] = this.RivalHero(room.Player);
                        room.Heroes[RivalSeat] = this.RivalHero(room.Rival);
                        room.Artifacts[PlayerSeat] = ChosenArtifact(room.Player, null);
                        room.Artifacts[RivalSeat] = ChosenArtifact(room.Rival, null);
                        request.Reply(Op(OpID.op_battleready, 0, 0));
                        break;
                    }
                    request.Reply(Op(OpID.op_choseHero, 0, (int)ChooseHeroFlags.f_coverhero | ArenaHeroes, PlayerSeat, RivalSeat));
                    break;
                case OpID.op_choseResult:
                    if ((op.flags & (int)ChooseHeroFlags.f_artifact) == 0 && room.Heroes[PlayerSeat] == null)
                    {
                        room.Heroes[PlayerSeat] = this.ChosenHero(room, op);
                        room.Heroes[RivalSeat] = this.RivalHero(room.Rival);
                        request.Reply(Chosen(PlayerSeat, room.Heroes[PlayerSeat], null));
                        request.Reply(Chosen(RivalSeat, room.Heroes[RivalSeat], null));
                        request.Reply(Op(OpID.op_chsArtifact, 0, ArenaHeroes, PlayerSeat, RivalSeat));
                    }
                    else if (room.Artifacts[PlayerSeat] == null && room.Heroes[PlayerSeat] != null)
                    {
                        room.Artifacts[PlayerSeat] = ChosenArtifact(room.Player, op);
                        room.Artifacts[RivalSeat] = ChosenArtifact(room.Rival, null);
                        request.Reply(Chosen(PlayerSeat, null, room.Artifacts[PlayerSeat]));
                        request.Reply(Chosen(RivalSeat, null, room.Artifacts[RivalSeat]));
                        request.Reply(Op(OpID.op_battleready, 0, 0));
                    }
                    break;
                case OpID.op_choseGiveup:
                    // the player leaves the match before its fight: told back as its seat's giving up, the room closed
                    if (!room.Fought)
                    {
                        request.Reply(Op(OpID.op_chsHero_runaway, PlayerSeat, 0));
                        this.rooms.Remove(room.Id);
                    }
                    break;
                case OpID.op_battleready:
                    if (room.Artifacts[PlayerSeat] != null && !room.Fought)
                    {
                        room.Fought = true;
                        request.Reply(Op(OpID.op_start_fight, 0, 0));
                        new System.Threading.Thread(() => this.Fight(room)) { IsBackground = true }.Start();
                    }
                    break;
            }
        }

        /// <summary>
        /// The fight's own commands: the player's cast of its hero's skill (PVPArenaDummy's
        /// PlayMannualSkill) is played by the fight on the player's next turn; its give-up
        /// (ArenaBattleView, cmd_debug_force_peer_dead naming the rival's seat) ends it lost; the others
        /// (heartbeat, auto fight, chat, ...) change nothing the stand-in plays.
        /// </summary>
        [Handles(MessageID.CSFightActions)]
        private void FightActions(Request request)
        {
            CSFightActions asked = request.Message<CSFightActions>();
            ArenaRoom room = this.Room(request, asked.RoomID);
            if (room != null && room.Fought && asked.SeatID == PlayerSeat
                && (asked.Cmd == (int)ActionCmd.cmd_cast_normal_skill_1 || asked.Cmd == (int)ActionCmd.cmd_cast_normal_skill_2))
            {
                room.CastAsked = true;
            }
            if (room != null && room.Fought && !room.Mirrored && asked.Cmd == (int)ActionCmd.cmd_debug_force_peer_dead)
            {
                room.ForcedWinner = asked.SeatID;
            }
        }

        private static SCOpCommand Op(OpID id, int from, int flags, params int[] seats)
        {
            OpCommand op = new OpCommand();
            op.opID = (int)id;
            op.fromSeat = from;
            op.flags = flags;
            foreach (int seat in seats)
            {
                op.AddTarget(seat);
            }
            SCOpCommand command = Request.New<SCOpCommand>(MessageID.SCOpCommand);
            command.oprt = op;
            return command;
        }

        private static SCOpCommand Chosen(int seat, ChsHeroInfo hero, ArtifactInfo artifact)
        {
            // a seat has made all its picks (the client's ready flag) once its artifact is chosen
            SCOpCommand command = Op(OpID.op_choseResult, seat, artifact != null ? AllChosen : ArenaHeroes);
            ChsObjDetail detail = new ChsObjDetail();
            if (hero != null)
            {
                detail.SetHeroDetail(hero);
            }
            if (artifact != null)
            {
                detail.SetArtifactDetail(artifact);
            }
            command.oprt.AddObjDetail(detail);
            return command;
        }

        /// <summary>
        /// The hero the player picked, if the account holds it, with the force the server finds
        /// for it; else its first hero.
        /// </summary>
        private ChsHeroInfo ChosenHero(ArenaRoom room, OpCommand op)
        {
            foreach (ChsObjDetail detail in op.objDetailList)
            {
                if (detail.haveHeroDetail && room.Player.Heroes.ContainsKey(detail.heroDetail.heroID))
                {
                    detail.heroDetail.forceDisplay = HeroForce(room.Player, room.Player.Heroes[detail.heroDetail.heroID]);
                    detail.heroDetail.m_Job = room.Player.Heroes[detail.heroDetail.heroID].Star;
                    return detail.heroDetail;
                }
            }
            ChsHeroInfo first = this.RivalHero(room.Player);
            return first;
        }

        /// <summary>
        /// A player's first arena lineup hero (its lineup string: hero ids, then the pet), with its
        /// force.
        /// </summary>
        private ChsHeroInfo RivalHero(Account account)
        {
            string lineup;
            account.Lineups.TryGetValue((int)LineupType.LINEUP_ARENA, out lineup);
            return LineupHero(account, lineup);
        }

        /// <summary>
        /// The first hero of a lineup string (hero ids, then the pet) if the account holds it, else
        /// its first hero, with its force, quality (its star) and skill levels.
        /// </summary>
        private static ChsHeroInfo LineupHero(Account account, string lineup)
        {
            int id = 0;
            if (lineup != null)
            {
                int.TryParse(lineup.Split('|')[0].Split(',')[0], out id);
            }
            if (!account.Heroes.ContainsKey(id))
            {
                foreach (int held in account.Heroes.Keys)
                {
                    id = held;
                    break;
                }
            }
            Hero hero = account.Heroes[id];
            ChsHeroInfo info = new ChsHeroInfo();
            info.heroID = hero.Id;
            info.level = hero.Level;
            info.star = hero.Star;
            info.m_Job = hero.Star;
            info.forceDisplay = HeroForce(account, hero);
            info.equips = string.Empty;
            info.talents = string.Join(",", hero.Skills);
            return info;
        }

        /// <summary>
        /// A hero's force as the client finds it (HeroManager.UpdateUnlockedHero): from its
        /// attributes at its level, star (the quality the client builds it with), star map, skills
        /// and citta, the equipment it wears, and the static attributes of the account's artifacts
        /// once the artifacts are open to it (ActorData.UpdateArtifactAttributeStatic), priced by
        /// the AffixProperty rows.
        /// </summary>
        public static int HeroForce(Account account, Hero hero)
        {
            ActorData actor = new ActorData(hero.Id, hero.Star, hero.Level);
            // the account's artifacts and guild skills, not those of a client in the same process
            actor.AddType(ActorType.DisableArtifact | ActorType.DisableSocial);
            foreach (Equip equip in account.Equips.Values)
            {
                ElviTix.Manager.BagData.Item item = equip.HeroId == hero.Id ? ElviTix.Manager.BagData.Item.NewObject(EquipMessage(equip)) : null;
                int body = item == null ? 0 : (int)item.bagEquipAttribute.equipBodyType;
                if (body >= 1 && body <= 3)
                {
                    actor.EquipsInBody[body - 1] = item;
                }
            }
            actor.UpdateInfo(HeroMessage(hero));
            if ((Functions(account) & (int)FUNCTYPE.FUNC_ARTIPURIFY) != 0)
            {
                foreach (Artifact artifact in account.Artifacts.Values)
                {
                    ArtifactAttr attr = new ArtifactAttr(Tables.Get<ElviTix.TableUtility.ArtifactBase>(artifact.Id * 100 + artifact.Quality), artifact.Level);
                    for (int i = 0; i < attr.StaticCount; i++)
                    {
                        HeroAttValue att = attr.getStaticAtt(i);
                        actor.AddAttribute(att.att, actor.GetGrowAttributeValue(att.att, att.att_value), 0);
                        // with the worn equipment's, as the client keeps them, for the guild skills' shares
                        actor.AddAttribute(att.att, actor.GetGrowAttributeValue(att.att, att.att_value), 2);
                    }
                }
            }
            // the guild skills the account learned, as ActorData.UpdateSkillAttribute applies the
            // player's own (ElviTix.Sociaty.GangSkill): the buffs of each learned one that suits the
            // hero's job, a share of its base and worn attributes
            for (int i = 0; i < account.GangSkills.Length; i++)
            {
                ElviTix.Sociaty.GangSkill skill = new ElviTix.Sociaty.GangSkill(i, account.GangSkills[i]);
                if (skill.skillState > 0 && skill.JobSuitable((int)actor.mjobType))
                {
                    foreach (int buff in new[] { skill.m_buff2, skill.m_buff5 })
                    {
                        ElviTix.TableUtility.TableBuff row = Tables.Get<ElviTix.TableUtility.TableBuff>(buff);
                        if (row != null)
                        {
                            AttributeBuff.ChangeAttribute(actor, row, 0, 0f);
                        }
                    }
                }
            }
            return UnityEngine.Mathf.CeilToInt(HeroToolkit.TheHeroForce(actor));
        }

        /// <summary>
        /// The artifact the player picked if it holds it, else its first; a player without any
        /// takes the first artifact of the table (ArtifactBase) for the match.
        /// </summary>
        private static ArtifactInfo ChosenArtifact(Account account, OpCommand op)
        {
            Artifact artifact = null;
            if (op != null)
            {
                foreach (ChsObjDetail detail in op.objDetailList)
                {
                    if (detail.haveArtifactDetail && account.Artifacts.TryGetValue(detail.artifactDetail.ArtifactID, out artifact))
                    {
                        break;
                    }
                }
            }
            foreach (Artifact held in account.Artifacts.Values)
            {
                artifact = artifact ?? held;
            }
            if (artifact == null)
            {
                // a row's id is the artifact's id * 100 + its quality
                foreach (int id in Tables.All<ElviTix.TableUtility.ArtifactBase>().Keys)
                {
                    artifact = artifact ?? new Artifact { Id = id / 100, Quality = id % 100 };
                }
            }
            return ArenaArtifact(artifact);
        }

        /// <summary>
        /// An artifact as the arena's client builds it: from its id, quality (exp) and level (star).
        /// </summary>
        private static ArtifactInfo ArenaArtifact(Artifact artifact)
        {
            ArtifactInfo info = ArtifactMessage(artifact);
            info.exp = artifact.Quality;
            info.star = artifact.Level;
            return info;
        }

        /// <summary>
        /// The fight, one turn a step (Exchanges), the player's cast played when it asks (a spar's
        /// invited side, whose fight is its inviter's, casts as the inviter's rival does); the last
        /// blow brings the loser to 0; then the points are paid, and the steps kept as the match's
        /// record (its replay).
        /// </summary>
        private void Fight(ArenaRoom room)
        {
            long mine = room.Heroes[PlayerSeat].forceDisplay, theirs = room.Heroes[RivalSeat].forceDisplay;
            SCBattleRecord record = Request.New<SCBattleRecord>(MessageID.SCBattleRecord);
            record.SetMy_seat(PlayerSeat);
            record.AddMy_hero_info(room.Heroes[PlayerSeat]);
            record.AddHis_hero_info(room.Heroes[RivalSeat]);
            record.SetMy_artifact(room.Artifacts[PlayerSeat]);
            record.SetHis_artifact(room.Artifacts[RivalSeat]);
            int winner = Exchanges(room.Mirrored ? theirs : mine, room.Mirrored ? mine : theirs, step =>
            {
                System.Threading.Thread.Sleep(FightStepMilliseconds);
                for (int i = 0; room.Mirrored && i < step.base_actionListCount; i++)
                {
                    step.GetBase_action(i).SetSeatID(PlayerSeat + RivalSeat - step.GetBase_action(i).SeatID);
                }
                step.SetCounter((record.Fight_actionCount + 1) * FightStepMilliseconds);
                record.AddFight_action(step);
                room.Link.Send(Request.Frame(step, 0));
                // a player not yet past the skill guide (TableGuide 201's step) has its game stopped by
                // the guide as its button lights, until its tap asks the cast: the fight waits for it
                while (!room.Mirrored && Lit(step) && !room.CastAsked
                    && room.Player.Player.GuideStep < Tables.Get<ElviTix.TableUtility.TableGuide>(GuideNode.skill1).Step)
                {
                    System.Threading.Thread.Sleep(FightStepMilliseconds);
                }
            }, room.Mirrored ? null : new System.Func<bool>(() =>
            {
                bool asked = room.CastAsked;
                room.CastAsked = false;
                return asked;
            }), () => room.ForcedWinner);
            winner = room.Mirrored ? PlayerSeat + RivalSeat - winner : winner;
            lock (this.Accounts)
            {
                SCArenaPayoff payoff = this.Payoff(room, winner);
                this.KeepRecord(payoff.warSituation, record);
                room.Link.Send(Request.Frame(payoff, room.Player.SessionId));
            }
        }

        /// <summary>
        /// The fight's turns between the player's side (seat 1) and the rival's, the player's first,
        /// each step handed on as it is struck; the winner's seat. Each side starts with its force
        /// as health and no energy; a blow strikes for a FightBlows-th of its force (at least 1) and
        /// gives its striker BlowEnergy. At full energy a side's turn is a cast of its hero's skill,
        /// the rival's at once, the player's when it asks (asked, null for a side that never does):
        /// it strikes for two blows and takes the energy. The player's skill button is lit at full
        /// energy and put out by the cast. A seat forced the winner (forced) brings its rival to 0 at once.
        /// </summary>
        private static int Exchanges(long mine, long theirs, System.Action<SCFightActions> strike, System.Func<bool> asked = null, System.Func<int> forced = null)
        {
            int[] hp = { 0, (int)System.Math.Max(1, mine), (int)System.Math.Max(1, theirs) };
            int[] blow = { 0, System.Math.Max(1, hp[PlayerSeat] / FightBlows), System.Math.Max(1, hp[RivalSeat] / FightBlows) };
            int[] energy = new int[3];
            while (true)
            {
                for (int seat = PlayerSeat; seat <= RivalSeat; seat++)
                {
                    int winner = forced == null ? 0 : forced();
                    if (winner == PlayerSeat || winner == RivalSeat)
                    {
                        SCFightActions end = Request.New<SCFightActions>(MessageID.SCFightActions);
                        end.AddBase_action(Action(ActionCmd.cmd_change_hp, PlayerSeat + RivalSeat - winner, 0, -hp[PlayerSeat + RivalSeat - winner] * 100, 0));
                        strike(end);
                        return winner;
                    }
                    int target = seat == PlayerSeat ? RivalSeat : PlayerSeat;
                    bool cast = energy[seat] >= CastEnergy && (seat == RivalSeat || asked != null && asked());
                    int change = System.Math.Min(cast ? 2 * blow[seat] : blow[seat], hp[target]);
                    int gain = cast ? -CastEnergy : System.Math.Min(BlowEnergy, CastEnergy - energy[seat]);
                    energy[seat] += gain;
                    hp[target] -= change;
                    SCFightActions step = Request.New<SCFightActions>(MessageID.SCFightActions);
                    if (cast)
                    {
                        // the hero's ending skill (its slot), played from its first action
                        step.AddBase_action(Action(ActionCmd.cmd_play_skill, seat, SkillManager.ENDSKILL, -1));
                    }
                    step.AddBase_action(Action(ActionCmd.cmd_change_mp, seat, energy[seat] * 100, gain * 100, 0));
                    if (seat == PlayerSeat && asked != null && (cast || gain > 0 && energy[seat] == CastEnergy))
                    {
                        step.AddBase_action(Action(cast ? ActionCmd.cmd_disable_end_skill : ActionCmd.cmd_enable_end_skill, seat));
                    }
                    step.AddBase_action(Action(ActionCmd.cmd_change_hp, target, hp[target] * 100, -change * 100, 0));
                    strike(step);
                    if (hp[target] == 0)
                    {
                        return seat;
                    }
                }
            }
        }

        /// <summary>Whether the step lights the player's skill button.</summary>
        private static bool Lit(SCFightActions step)
        {
            for (int i = 0; i < step.base_actionListCount; i++)
            {
                if (step.GetBase_action(i).Cmd == (int)ActionCmd.cmd_enable_end_skill)
                {
                    return true;
                }
            }
            return false;
        }

        private static BaseActions Action(ActionCmd cmd, int seat, params int[] values)
        {
            BaseActions action = new BaseActions();
            action.SetCmd((int)cmd);
            action.SetSeatID(seat);
            action.SetActorID(0);
            action.target_owner = true;
            action.target_isPlayer = true;
            foreach (int value in values)
            {
                action.AddParam(value);
            }
            return action;
        }

        /// <summary>
        /// The winner of a point race (not a practice or a spar) gains ArenaWinPoints and a win, the loser loses ArenaLossPoints (never below 0) and counts a loss; the
        /// player's rank among all players by arena points before and after, and its new points,
        /// go with the record of the match.
        /// </summary>
        public SCArenaPayoff Payoff(ArenaRoom room, int winner)
        {
            int before = this.ArenaRank(room.Player);
            long points = room.Player.Currency((int)PlayerAttType.player_arena_point);
            foreach (Account side in room.Channel == (int)ArenaType.PRACTICE || room.Channel == (int)ArenaType.PK ? new Account[0] : new[] { room.Player, room.Rival })
            {
                bool won = (side == room.Player) == (winner == PlayerSeat);
                long held = side.Currency((int)PlayerAttType.player_arena_point);
                side.Currencies[(int)PlayerAttType.player_arena_point] = won ? held + ArenaWinPoints : System.Math.Max(0, held - ArenaLossPoints);
                int count = (int)(won ? PlayerAttType.player_arena_winningNum : PlayerAttType.player_arena_failureNum);
                side.Currencies[count] = side.Currency(count) + 1;
            }
            if (room.Channel == (int)ArenaType.PLAYOFF)
            {
                // a playoff fight uses one of the day's challenges; a win is a star against that rival
                room.Player.Currencies[(int)PlayerAttType.player_arena_chgNum] = room.Player.Currency((int)PlayerAttType.player_arena_chgNum) + 1;
                int wins;
                room.Player.PlayoffWins.TryGetValue(room.Rival.Player.Pid, out wins);
                room.Player.PlayoffWins[room.Rival.Player.Pid] = wins + (winner == PlayerSeat ? 1 : 0);
            }
            long now = room.Player.Currency((int)PlayerAttType.player_arena_point);
            int after = this.ArenaRank(room.Player);
            SCArenaPayoff ret = Request.New<SCArenaPayoff>(MessageID.SCArenaPayoff);
            ret.SetWinnerSeat(winner);
            ret.rankingBefore = before;
            ret.rankingChange = before - after;
            ret.AddAtts(PlayerAttribute(room.Player, (int)PlayerAttType.player_arena_point));
            ret.AddAtts(PlayerAttribute(room.Player, (int)PlayerAttType.player_arena_winningNum));
            ret.AddAtts(PlayerAttribute(room.Player, (int)PlayerAttType.player_arena_failureNum));
            ret.AddAtts(PlayerAttribute(room.Player, (int)PlayerAttType.player_arena_chgNum));
            this.ArenaRewardsEarned(room, winner == PlayerSeat, ret);
            BRInfo record = Request.New<BRInfo>(MessageID.BRInfo);
            record.arenaType = room.Channel;
            record.time = Server.Now.ToUnixTimeMilliseconds();
            record.result = winner == PlayerSeat ? 1 : 0;
            Newtonsoft.Json.Linq.JObject rival = new Newtonsoft.Json.Linq.JObject();
            rival["pid"] = room.Rival.Player.Pid;
            rival["name"] = room.Rival.Player.NickName ?? string.Empty;
            rival["level"] = room.Rival.Player.Level;
            rival["head"] = room.Rival.Currency((int)PlayerAttType.player_icon);
            rival["fight"] = room.Heroes[RivalSeat].forceDisplay;
            rival["rank"] = this.ArenaRank(room.Rival);
            rival["arena_point"] = room.Rival.Currency((int)PlayerAttType.player_arena_point);
            record.resultMeta = rival.ToString(Newtonsoft.Json.Formatting.None);
            Newtonsoft.Json.Linq.JObject mine = new Newtonsoft.Json.Linq.JObject();
            mine["rank_chg"] = before - after;
            mine["fight"] = room.Heroes[PlayerSeat].forceDisplay;
            mine["points_chg"] = now - points;
            mine["new_points"] = now;
            // a won playoff meets its three goals (won, at most one hero fallen, none fallen): the winner's one hero stands
            mine["star_num"] = room.Channel == (int)ArenaType.PLAYOFF && winner == PlayerSeat ? 3 : 0;
            record.battleData = mine.ToString(Newtonsoft.Json.Formatting.None);
            ret.warSituation = record;
            room.Player.BattleRecords.Insert(0, record);
            this.rooms.Remove(room.Id);
            return ret;
        }

        /// <summary>
        /// The season's rank: by arena points, the first to sign up first among equals.
        /// </summary>
        public int ArenaRank(Account account)
        {
            long points = account.Currency((int)PlayerAttType.player_arena_point);
            int rank = 1;
            foreach (Account other in this.Accounts.All())
            {
                long held = other.Currency((int)PlayerAttType.player_arena_point);
                if (other.Player.Pid != 0 && (held > points || held == points && other.Player.Pid < account.Player.Pid))
                {
                    rank++;
                }
            }
            return rank;
        }
    }
}
