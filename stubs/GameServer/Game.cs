// Stand-in for the game's server: the player's data that entering the game asks for, computed
// from the account's state: system info, player attributes, heroes, bag items and equipment.
namespace GameServer
{
    using com.elvitix.mo.message;

    public partial class Server
    {
        /// <summary>
        /// What a new player starts with, by PlayerAttType: coins, diamonds, energy, the first arena dan;
        /// and the first artifact.
        /// </summary>
        public static void StartPlayer(Account account)
        {
            account.Artifacts[1] = new Artifact { Id = 1 };
            account.Currencies[(int)PlayerAttType.player_coin] = 1000;
            account.Currencies[(int)PlayerAttType.player_diamond] = 100;
            account.Currencies[(int)PlayerAttType.player_energy] = 60;
            account.Currencies[(int)PlayerAttType.player_bagsize] = 100;
            account.Currencies[(int)PlayerAttType.player_arena_dan] = 1;
        }

        /// <summary>
        /// The functions open to the player, a bit each (FunctionOpen rows): a function opens at
        /// its level once its copy, if it names one, is won.
        /// </summary>
        private static int Functions(Account account)
        {
            int functions = 0;
            foreach (ElviTix.TableUtility.TableBase row in Tables.All<ElviTix.TableUtility.FunctionOpen>().Values)
            {
                ElviTix.TableUtility.FunctionOpen open = (ElviTix.TableUtility.FunctionOpen)row;
                Copy copy;
                if (account.Player.Level >= open.Level
                    && (open.dungeonID == 0 || (account.Copies.TryGetValue(open.dungeonID, out copy) && copy.Star >= OneStar)))
                {
                    functions |= open.funcMask;
                }
            }
            return functions;
        }

        /// <summary>
        /// Each asked system value by id: the server time in milliseconds, the notice id for the
        /// notice ids, 0 for the rest.
        /// </summary>
        [Handles(MessageID.CSGetSysInfo)]
        private void GetSysInfo(Request request)
        {
            CSGetSysInfo asked = request.Message<CSGetSysInfo>();
            SCGetSysInfo ret = Request.New<SCGetSysInfo>(MessageID.SCGetSysInfo);
            foreach (int id in asked.InfoIDsList)
            {
                SysInfoMsg info = Request.New<SysInfoMsg>(MessageID.SysInfoMsg);
                info.Id = id;
                info.Int32Value = this.NoticeId;
                info.Int64Value = Server.Now.ToUnixTimeMilliseconds();
                info.StrValue = this.NoticeText;
                ret.AddSysInfos(info);
            }
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// The asked player attributes from the account's state (name, id, level, exp, guide step,
        /// the copies' states, saved lineups, currencies; 0 for what the account has not set). Hero attributes are not answered yet.
        /// </summary>
        [Handles(MessageID.CSSyncAtt)]
        private void SyncAtt(Request request)
        {
            CSSyncAtt asked = request.Message<CSSyncAtt>();
            SCSyncAttRet ret = Request.New<SCSyncAttRet>(MessageID.SCSyncAttRet);
            Account account = request.Account;
            if (account == null)
            {
                request.Error((int)ErrorType.E_RC_PLAYER_TOKEN_INVALID);
                return;
            }
            foreach (int id in asked.PlayerAttIDArrayList)
            {
                ret.AddPlayerAttArray(PlayerAttribute(account, id));
            }
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// The guide step the player reached, kept for the next login (player_guideStep).
        /// </summary>
        [Handles(MessageID.CSSetGuidStep)]
        private void SetGuidStep(Request request)
        {
            SCSetGuidStepRet ret = Request.New<SCSetGuidStepRet>(MessageID.SCSetGuidStepRet);
            if (request.Account == null)
            {
                request.Error((int)ErrorType.E_RC_PLAYER_TOKEN_INVALID);
                return;
            }
            request.Account.Player.GuideStep = request.Message<CSSetGuidStep>().Step;
            ret.Step = request.Account.Player.GuideStep;
            ret.RetCode = 0;
            request.Reply(ret);
        }

        public static AttStruct Att(int id, int value)
        {
            AttStruct att = Request.New<AttStruct>(MessageID.AttStruct);
            att.Id = id;
            att.IntValue = value;
            return att;
        }

        public static AttStruct PlayerAttribute(Account account, int id)
        {
            Player player = account.Player;
            switch ((PlayerAttType)id)
            {
                case PlayerAttType.player_name:
                    AttStruct name = Att(id, 0);
                    name.StrValue = player.NickName ?? string.Empty;
                    return name;
                case PlayerAttType.player_id:
                    return Att(id, player.Pid);
                case PlayerAttType.player_lv:
                    return Att(id, player.Level);
                case PlayerAttType.player_exp:
                    return Att(id, player.Exp);
                case PlayerAttType.player_guideStep:
                    return Att(id, player.GuideStep);
                case PlayerAttType.player_lineup_copy:
                case PlayerAttType.player_lineup_arena:
                case PlayerAttType.player_lineup_godswars:
                    // the saved lineup of the matching LineupType
                    AttStruct lineup = Att(id, 0);
                    string saved;
                    LineupType type = id == (int)PlayerAttType.player_lineup_copy ? LineupType.LINEUP_COPY
                        : id == (int)PlayerAttType.player_lineup_arena ? LineupType.LINEUP_ARENA : LineupType.LINEUP_GODSWARS_DEFEND;
                    account.Lineups.TryGetValue((int)type, out saved);
                    lineup.StrValue = saved ?? string.Empty;
                    return lineup;
                case PlayerAttType.player_menu:
                    return Att(id, Functions(account));
                case PlayerAttType.player_heads:
                    // the heads the player may wear: each HeadList row's, bit N (high bit first) for head N
                    byte[] heads = new byte[8];
                    foreach (int head in Tables.All<ElviTix.TableUtility.HeadList>().Keys)
                    {
                        heads[head >> 3] |= (byte)(0x80 >> (head % 8));
                    }
                    AttStruct owned = Att(id, 0);
                    owned.BytesValue = Google.ProtocolBuffers.ByteString.CopyFrom(heads);
                    return owned;
                case PlayerAttType.player_fight_max:
                    // the best lineup force kept, else the force of the heroes the player defends with
                    return Att(id, (int)Force(account));
                case PlayerAttType.player_energy:
                    // with the ms counted toward the next energy, from which the client's EnergyTick counts on
                    AttStruct energy = Att(id, (int)account.Currency(id));
                    energy.StrValue = energy.IntValue + "," + (Server.Now.ToUnixTimeMilliseconds() - account.EnergyFrom);
                    return energy;
                case PlayerAttType.player_gang_skill:
                    // the dojo skills' levels, comma-separated in their order
                    AttStruct skills = Att(id, 0);
                    skills.StrValue = string.Join(",", account.GangSkills);
                    return skills;
                case PlayerAttType.player_procopy_reset_num:
                    AttStruct resets = Att(id, 0);
                    resets.BytesValue = Google.ProtocolBuffers.ByteString.CopyFrom(CopyResets(account));
                    return resets;
                case PlayerAttType.player_copyState:
                    AttStruct copies = Att(id, 0);
                    copies.BytesValue = Google.ProtocolBuffers.ByteString.CopyFrom(CopyStates(account));
                    return copies;
            }
            long value;
            account.Currencies.TryGetValue(id, out value);
            return Att(id, (int)value);
        }

        /// <summary>
        /// The rename window's price (ConstDefinition 357, in diamonds) and the note for too few.
        /// </summary>
        private const int RenamePrice = 357;
        private const int NotEnoughDiamonds = 242;

        /// <summary>
        /// The player's new name and head icon (UserAlterWindow), or a new name alone (RenameWindow,
        /// paid in diamonds); an empty name, or one another player holds, is refused and nothing changes.
        /// </summary>
        [Handles(MessageID.CSChangePlayerInfo)]
        private void ChangePlayerInfo(Request request)
        {
            CSChangePlayerInfo asked = request.Message<CSChangePlayerInfo>();
            SCChangePlayerInfoRet ret = Request.New<SCChangePlayerInfoRet>(MessageID.SCChangePlayerInfoRet);
            Account account = request.Account;
            if (account == null)
            {
                request.Error((int)ErrorType.E_RC_PLAYER_TOKEN_INVALID);
                return;
            }
            if (string.IsNullOrEmpty(asked.PlayerName) || (asked.PlayerName != account.Player.NickName && this.Accounts.NameTaken(asked.PlayerName)))
            {
                ret.RetCode = NameTaken;
                request.Reply(ret);
                return;
            }
            if (!asked.HasIcon && !account.Pay((int)PlayerAttType.player_diamond, Tables.Const(RenamePrice)))
            {
                ret.RetCode = NotEnoughDiamonds;
                request.Reply(ret);
                return;
            }
            account.Player.NickName = asked.PlayerName;
            if (asked.HasIcon)
            {
                account.Currencies[(int)PlayerAttType.player_icon] = asked.PlayerHeadID;
            }
            ret.RetCode = 0;
            request.Reply(ret);
        }

        [Handles(MessageID.CSGetHeroInfo)]
        private void GetHeroInfo(Request request)
        {
            SCGetHeroInfoRet ret = Request.New<SCGetHeroInfoRet>(MessageID.SCGetHeroInfoRet);
            if (request.Account == null)
            {
                request.Error((int)ErrorType.E_RC_PLAYER_TOKEN_INVALID);
                return;
            }
            foreach (Hero hero in request.Account.Heroes.Values)
            {
                HeroInfo info = HeroMessage(hero);
                info.Equips = WornEquips(request.Account, hero.Id);
                ret.AddHeroInfo(info);
            }
            ret.RetCode = 0;
            request.Reply(ret);
        }

        [Handles(MessageID.CSGetBagItem)]
        private void GetBagItem(Request request)
        {
            SCGetBagItemRet ret = Request.New<SCGetBagItemRet>(MessageID.SCGetBagItemRet);
            if (request.Account == null)
            {
                request.Error((int)ErrorType.E_RC_PLAYER_TOKEN_INVALID);
                return;
            }
            foreach (System.Collections.Generic.KeyValuePair<int, int> item in request.Account.Items)
            {
                ItemInfo info = Request.New<ItemInfo>(MessageID.ItemInfo);
                info.ItemID = item.Key;
                info.ItemNum = item.Value;
                ret.AddItemList(info);
            }
            foreach (Equip equip in request.Account.Equips.Values)
            {
                ret.AddEquipList(EquipMessage(equip));
            }
            ret.RetCode = 0;
            request.Reply(ret);
        }
    }

    /// <summary>
    /// A reward being given: each part is applied to the account's state and written in the
    /// RewardMsg that the client's TaskManager.PutReward reads (items as counts added, negative
    /// for taken; player attributes as their new values).
    /// </summary>
    public class Reward
    {
        public RewardMsg Message = Request.New<RewardMsg>(MessageID.RewardMsg);
        private Account account;

        public Reward(Account account)
        {
            this.account = account;
        }

        public static ItemInfo Info(int itemId, int count)
        {
            ItemInfo info = Request.New<ItemInfo>(MessageID.ItemInfo);
            info.ItemID = itemId;
            info.ItemNum = count;
            return info;
        }

        public void Item(int itemId, int count)
        {
            if (itemId <= 0 || count == 0 || !this.account.Give(itemId, count))
            {
                return;
            }
            this.Message.AddItemList(Info(itemId, count));
        }

        public void Currency(PlayerAttType type, long amount)
        {
            if (amount == 0)
            {
                return;
            }
            this.account.Currencies[(int)type] = this.account.Currency((int)type) + amount;
            this.Att(type);
        }

        /// <summary>
        /// Writes the attribute's value as the account holds it now.
        /// </summary>
        public void Att(PlayerAttType type)
        {
            this.Message.AddPlayerAttArray(Server.PlayerAttribute(this.account, (int)type));
        }

        /// <summary>
        /// Player experience; each LevelUp row (by level) whose required experience is reached
        /// raises the level.
        /// </summary>
        public void Exp(int amount)
        {
            if (amount <= 0)
            {
                return;
            }
            Player player = this.account.Player;
            int level = player.Level;
            player.Exp += amount;
            ElviTix.TableUtility.LevelUp row;
            while ((row = Tables.Get<ElviTix.TableUtility.LevelUp>(player.Level)) != null && row.RequiredExp > 0 && player.Exp >= row.RequiredExp)
            {
                player.Exp -= row.RequiredExp;
                player.Level++;
            }
            this.Att(PlayerAttType.player_exp);
            this.Att(PlayerAttType.player_lv);
            if (player.Level != level)
            {
                // the functions the new level opens (FunctionOpen)
                this.Att(PlayerAttType.player_menu);
            }
        }
    }
}
