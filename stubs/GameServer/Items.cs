// Stand-in for the game's server: heroes and items. Hero level up (paid in item 501 by the
// LevelUp table, a skill point a level), hero skills raised for skill points, a hero's citta raised
// for its price (CittaBase), hero advance (CSCompose by the Compose table), using an item (its ItemBase
// function), breaking up equipment for coins and the recast material its job names, equipment enhance and recast, gem inlay, gems combined into the next level, artifact upgrade
// (the ArtifactLevelUp table), dressing heroes, saving and reading lineups, and soul stones
// traded for hero souls, and the sprite ghosts woken, fed, set to work and their skills re-rolled
// (TableSpritePet, SpritePetLevelUp, SpritePetSkill).
namespace GameServer
{
    using System.Collections.Generic;
    using com.elvitix.mo.message;
    using ElviTix.TableUtility;

    public partial class Server
    {
        /// <summary>
        /// Hero level up pays item 501 (the client's soul jade); its cap is ConstDefinition 26.
        /// </summary>
        private const int SoulJade = 501;

        /// <summary>
        /// The client's own note for too few coins (the one ArtifactView shows itself).
        /// </summary>
        private const int NotEnoughCoins = 5091;

        private static HeroAtt HeroAtts(Hero hero)
        {
            HeroAtt atts = Request.New<HeroAtt>(MessageID.HeroAtt);
            atts.HeroID = hero.Id;
            atts.AddAttArray(Att((int)HeroAttType.hero_lv, hero.Level));
            atts.AddAttArray(Att((int)HeroAttType.hero_exp, hero.Exp));
            atts.AddAttArray(Att((int)HeroAttType.hero_star, hero.Star));
            atts.AddAttArray(Att((int)HeroAttType.hero_skillpoint, hero.SkillPoints));
            return atts;
        }

        public static HeroInfo HeroMessage(Hero hero)
        {
            HeroInfo info = Request.New<HeroInfo>(MessageID.HeroInfo);
            info.HeroId = hero.Id;
            info.HeroLevel = hero.Level;
            info.Exp = hero.Exp;
            info.Star = hero.Star;
            info.StarMap = hero.StarMap;
            info.SkillLevels = string.Join(",", hero.Skills);
            info.SkillPoint = hero.SkillPoints;
            if (Tables.Get<CittaBase>(hero.Id * 10 + hero.CittaGrade) != null)
            {
                info.Citta = (hero.Id * 10 + hero.CittaGrade) * 1000 + hero.CittaLevel;
            }
            return info;
        }

        public static EquipmentInfo EquipMessage(Equip equip)
        {
            EquipmentInfo info = Request.New<EquipmentInfo>(MessageID.EquipmentInfo);
            info.Id = equip.Uid;
            info.EquipID = equip.EquipId;
            info.Level = equip.Level;
            info.EnchantLV = equip.Enchant;
            info.HeroID = equip.HeroId;
            info.Gem = string.Join(",", equip.Gems);
            info.AffixJson = equip.Recast;
            info.type = Corps(equip);
            return info;
        }

        /// <summary>
        /// A piece's corps: the job its AffixModel row names (0 without one).
        /// </summary>
        private static int Corps(Equip equip)
        {
            AffixModel affix = Tables.Get<AffixModel>(equip.EquipId);
            return affix == null || affix.job.Length < 1 ? 0 : affix.job[0];
        }

        /// <summary>
        /// What the hero wears, "uid,uid,uid" by body slot (the AffixModel row's body type), "0"
        /// for an empty slot.
        /// </summary>
        public static string WornEquips(Account account, int heroId)
        {
            string[] slots = { "0", "0", "0" };
            foreach (Equip equip in account.Equips.Values)
            {
                AffixModel affix = Tables.Get<AffixModel>(equip.EquipId);
                int body = affix == null || affix.job.Length < 2 ? 0 : affix.job[1];
                if (equip.HeroId == heroId && body >= 1 && body <= 3)
                {
                    slots[body - 1] = equip.Uid;
                }
            }
            return string.Join(",", slots);
        }

        [Handles(MessageID.CSHeroLevelup)]
        private void HeroLevelup(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSHeroLevelup asked = request.Message<CSHeroLevelup>();
            SCHeroLevelup ret = Request.New<SCHeroLevelup>(MessageID.SCHeroLevelup);
            Hero hero;
            int cap = Tables.Const(26);
            if (!request.Account.Heroes.TryGetValue(asked.HeroID, out hero) || (cap > 0 && hero.Level >= cap))
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            LevelUp row = Tables.Get<LevelUp>(hero.Level);
            if (!request.Account.Give(SoulJade, row == null ? 0 : -row.soulJadeCost))
            {
                ret.RetCode = NotEnoughItems;
                request.Reply(ret);
                return;
            }
            // the level's experience is spent: the next level counts from what is left over
            hero.Exp = System.Math.Max(0, hero.Exp - (row == null ? 0 : row.heroExp));
            hero.Level++;
            hero.SkillPoints++;
            // the hero levels raised today, counted in the task data (DS_4; MissionBase 5 asks for it)
            request.Account.DSData[4]++;
            ret.AddSDatas(TaskData("DS_4", request.Account.DSData[4]));
            ret.SetHeroAtt(HeroAtts(hero));
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// A hero skill raised SkillLevel levels (the slot is the SkillID's last two digits) for a
        /// skill point a level, up to its HeroSkills row's top level. Mode 1 resets the hero's skills
        /// (UpgradeManager.ResetSkillTree): for ConstDefinition 1's coins each slot goes back to
        /// level 0 and its levels come back as skill points.
        /// </summary>
        [Handles(MessageID.CSUpgradeHeroSkill)]
        private void UpgradeHeroSkill(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSUpgradeHeroSkill asked = request.Message<CSUpgradeHeroSkill>();
            SCUpgradeHeroSkill ret = Request.New<SCUpgradeHeroSkill>(MessageID.SCUpgradeHeroSkill);
            Hero hero;
            if (asked.Mode == 1)
            {
                int spent = 0;
                if (request.Account.Heroes.TryGetValue(asked.ActorID, out hero))
                {
                    for (int i = 0; i < 12; i++)
                    {
                        spent += hero.Skills[i];
                    }
                }
                if (spent == 0)
                {
                    ret.RetCode = Refused;
                }
                else if (!request.Account.Pay((int)PlayerAttType.player_coin, Tables.Const(1)))
                {
                    ret.RetCode = NotEnoughCoins;
                }
                else
                {
                    System.Array.Clear(hero.Skills, 0, 12);
                    hero.SkillPoints += spent;
                    ret.SetHeroAtt(SkillAtts(hero));
                    ret.AddPlayerAttArray(PlayerAttribute(request.Account, (int)PlayerAttType.player_coin));
                    ret.RetCode = 0;
                }
                request.Reply(ret);
                return;
            }
            int slot = asked.SkillID % 100;
            HeroSkills row = Tables.Get<HeroSkills>(asked.ActorID * 100 + slot);
            if (asked.Mode != 0 || !request.Account.Heroes.TryGetValue(asked.ActorID, out hero) || row == null || slot >= 12 || row.type == (int)SkillManager.SkillType.Transform
                || asked.SkillLevel < 1 || hero.SkillPoints < asked.SkillLevel || hero.Skills[slot] + asked.SkillLevel > row.lvmax)
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            hero.Skills[slot] += asked.SkillLevel;
            hero.SkillPoints -= asked.SkillLevel;
            ret.SetHeroAtt(SkillAtts(hero));
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// The hero's attributes with its skills' levels (hero_skillLevel, the slots' levels joined).
        /// </summary>
        private static HeroAtt SkillAtts(Hero hero)
        {
            HeroAtt atts = HeroAtts(hero);
            AttStruct skills = Att((int)HeroAttType.hero_skillLevel, 0);
            skills.StrValue = string.Join(",", hero.Skills);
            atts.AddAttArray(skills);
            return atts;
        }

        /// <summary>
        /// A hero's transform skill unlocked (switchType 1) from its VersionHero row's transform
        /// star, or locked again (0): the level, 1 or 0, of its talent slot of type Transform
        /// (HeroSkills), kept in the hero's skill levels.
        /// </summary>
        [Handles(MessageID.CSUnLockHeroBSSkill)]
        private void UnLockHeroBSSkill(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSUnLockHeroBSSkill asked = request.Message<CSUnLockHeroBSSkill>();
            SCUnLockHeroBSSkill ret = Request.New<SCUnLockHeroBSSkill>(MessageID.SCUnLockHeroBSSkill);
            ret.heroId = asked.HeroID;
            Hero hero;
            VersionHero version = Tables.Get<VersionHero>(asked.HeroID);
            int slot = -1;
            for (int i = 0; i < 12; i++)
            {
                HeroSkills row = Tables.Get<HeroSkills>(asked.HeroID * 100 + i);
                if (slot < 0 && row != null && row.type == (int)SkillManager.SkillType.Transform)
                {
                    slot = i;
                }
            }
            bool unlock = asked.switchType == 1;
            if (!request.Account.Heroes.TryGetValue(asked.HeroID, out hero) || version == null || slot < 0 || (hero.Skills[slot] > 0) == unlock
                || (unlock && (hero.Star < version.transformStar || version.transformLevel > Tables.Const(20))))
            {
                ret.result = Refused;
                request.Reply(ret);
                return;
            }
            hero.Skills[slot] = unlock ? 1 : 0;
            ret.result = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// A hero's citta (Citta: its CittaBase row * 1000 + its level) raised Lev levels, each for
        /// the row's items and coins, up to the row's top level (exp); at the top, Lev 0 raises
        /// the grade for the next row's items and grade coins. The reply's reward takes the price
        /// and carries the hero.
        /// </summary>
        [Handles(MessageID.CSCittaUpgrade)]
        private void CittaUpgrade(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSCittaUpgrade asked = request.Message<CSCittaUpgrade>();
            SCCittaUpgrade ret = Request.New<SCCittaUpgrade>(MessageID.SCCittaUpgrade);
            Account account = request.Account;
            int key = asked.Citta / 1000;
            Hero hero;
            CittaBase row = Tables.Get<CittaBase>(key);
            CittaBase paid = asked.Lev == 0 ? Tables.Get<CittaBase>(key + 1) : row;
            int times = System.Math.Max(asked.Lev, 1);
            if (!account.Heroes.TryGetValue(key / 10, out hero) || hero.Id * 10 + hero.CittaGrade != key || hero.CittaLevel != asked.Citta % 1000
                || row == null || paid == null || asked.Lev < 0 || (asked.Lev == 0 ? hero.CittaLevel < row.exp : hero.CittaLevel + asked.Lev > row.exp))
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            long coin = (long)(asked.Lev == 0 ? paid.grade_coin : paid.coin) * times;
            for (int i = 0; i < paid.itemid.Length && i < paid.itemnum.Length; i++)
            {
                if (account.Count(paid.itemid[i]) < paid.itemnum[i] * times)
                {
                    ret.RetCode = NotEnoughItems;
                    request.Reply(ret);
                    return;
                }
            }
            if (account.Currency((int)PlayerAttType.player_coin) < coin)
            {
                ret.RetCode = NotEnoughItems;
                request.Reply(ret);
                return;
            }
            Reward reward = new Reward(account);
            for (int i = 0; i < paid.itemid.Length && i < paid.itemnum.Length; i++)
            {
                reward.Item(paid.itemid[i], -paid.itemnum[i] * times);
            }
            reward.Currency(PlayerAttType.player_coin, -coin);
            if (asked.Lev == 0)
            {
                hero.CittaGrade++;
            }
            else
            {
                hero.CittaLevel += asked.Lev;
            }
            RewardHero raised = Request.New<RewardHero>(MessageID.RewardHero);
            raised.HeroID = hero.Id;
            raised.HeroInfo = HeroMessage(hero);
            reward.Message.AddHeroList(raised);
            ret.SetReward(reward.Message);
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// Hero advance and unlock: the Compose row whose first material is the asked item (or
        /// whose id it is). An owned hero pays the step of its star and rises one star; a hero not
        /// owned pays every step up to its HeroBase start star and joins with that star. A row of
        /// equipment (type 2) pays its first step for a new piece. The reply carries the hero or
        /// the piece alone: the client takes the materials and coins off itself.
        /// </summary>
        [Handles(MessageID.CSCompose)]
        private void Compose(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSCompose asked = request.Message<CSCompose>();
            SCComposeRet ret = Request.New<SCComposeRet>(MessageID.SCComposeRet);
            Account account = request.Account;
            Compose compose = Tables.Get<Compose>(asked.ItemID);
            foreach (TableBase row in Tables.All<Compose>().Values)
            {
                if (compose == null && ((Compose)row).Column1 == asked.ItemID)
                {
                    compose = (Compose)row;
                }
            }
            if (compose == null || (compose.Column10 != 1 && compose.Column10 != 2))
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            Hero hero;
            account.Heroes.TryGetValue(compose.Column11, out hero);
            HeroBase heroBase = Tables.Get<HeroBase>(compose.Column11);
            int last = compose.Column10 == 2 ? 0 : hero != null ? hero.Star : (heroBase == null ? 0 : heroBase.star - 1);
            int first = hero != null ? last : 0;
            if (last < 0 || last >= compose.Column9.Length)
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            int[] items = { compose.Column1, compose.Column3, compose.Column5, compose.Column7 };
            int[][] counts = { compose.Column2, compose.Column4, compose.Column6, compose.Column8 };
            int[] need = new int[4];
            long coin = 0;
            for (int step = first; step <= last; step++)
            {
                coin += compose.Column9[step];
                for (int i = 0; i < 4; i++)
                {
                    need[i] += step < counts[i].Length ? counts[i][step] : 0;
                }
            }
            for (int i = 0; i < 4; i++)
            {
                if (need[i] > 0 && account.Count(items[i]) < need[i])
                {
                    ret.RetCode = NotEnoughItems;
                    request.Reply(ret);
                    return;
                }
            }
            if (!account.Pay((int)PlayerAttType.player_coin, coin))
            {
                ret.RetCode = NotEnoughItems;
                request.Reply(ret);
                return;
            }
            for (int i = 0; i < 4; i++)
            {
                account.Give(items[i], -need[i]);
            }
            if (compose.Column10 == 2)
            {
                Equip equip = new Equip { Uid = account.NewUid(), EquipId = compose.Column11 };
                account.Equips[equip.Uid] = equip;
                ret.Equip = EquipMessage(equip);
                ret.RetCode = 0;
                request.Reply(ret);
                return;
            }
            if (hero == null)
            {
                hero = new Hero();
                hero.Id = compose.Column11;
                hero.Star = last;
                account.Heroes[hero.Id] = hero;
            }
            hero.Star++;
            RewardHero reward = Request.New<RewardHero>(MessageID.RewardHero);
            reward.HeroID = hero.Id;
            reward.HeroInfo = HeroMessage(hero);
            ret.Hero = reward;
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// Hero souls (item 864, the client's FragExchangeWindow) for the soul stones of a hero at
        /// the top star: the HeroSoul row of the hero says how many stones a soul takes, the hero's
        /// Compose row which item its stones are. The reply carries the stones taken and the souls given.
        /// </summary>
        private const int HeroSoulItem = 864;

        [Handles(MessageID.CSFragExcSoul)]
        private void FragExcSoul(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSFragExcSoul asked = request.Message<CSFragExcSoul>();
            SCFragExcSoul ret = Request.New<SCFragExcSoul>(MessageID.SCFragExcSoul);
            Account account = request.Account;
            Hero hero;
            HeroSoul soul = Tables.Get<HeroSoul>(asked.hero);
            int stone = HeroStone(asked.hero);
            if (!account.Heroes.TryGetValue(asked.hero, out hero) || hero.Star < GameDefines.HeroStarLvMax || soul == null || soul.soulPart <= 0
                || stone == 0 || asked.exchangeNum <= 0 || asked.exchangeNum % soul.soulPart != 0)
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            if (account.Count(stone) < asked.exchangeNum)
            {
                ret.SetRetCode(NotEnoughItems);
                request.Reply(ret);
                return;
            }
            Reward reward = new Reward(account);
            reward.Item(stone, -asked.exchangeNum);
            reward.Item(HeroSoulItem, asked.exchangeNum / soul.soulPart);
            ret.SetChanges(reward.Message);
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>The item of a hero's soul stones: its Compose row's (type 1) material, 0 when none.</summary>
        private static int HeroStone(int heroId)
        {
            int stone = 0;
            foreach (TableBase row in Tables.All<Compose>().Values)
            {
                if (((Compose)row).Column10 == 1 && ((Compose)row).Column11 == heroId)
                {
                    stone = ((Compose)row).Column1;
                }
            }
            return stone;
        }

        /// <summary>
        /// The sprite ghosts' commands (the client's SpriteCommand in the opcode): a pat (TEASE), FEED,
        /// PRODUCE and a skill's re-roll (STUDY) for a woken one. Waking one
        /// (UNLOCK) needs the player's level and the two items of its TableSpritePet row, which
        /// are taken; it wakes at level 1, as happy as a ghost can be (ConstDefinition 196) and
        /// not fed. The reply carries the ghost and the items taken.
        /// </summary>
        [Handles(MessageID.CSOperateSprite)]
        private void OperateSprite(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSOperateSprite asked = request.Message<CSOperateSprite>();
            SCOperateSprite ret = Request.New<SCOperateSprite>(MessageID.SCOperateSprite);
            Account account = request.Account;
            TableSpritePet pet = Tables.Get<TableSpritePet>(asked.shengIng);
            ret.SetSpriteId(asked.shengIng);
            ret.SetOpcode(asked.result);
            Ghost woken;
            if (pet != null && account.Ghosts.TryGetValue(pet.id, out woken))
            {
                Refresh(woken);
            }
            if (pet != null && account.Ghosts.TryGetValue(pet.id, out woken) && asked.result == (int)SpriteCommand.TEASE)
            {
                // a pat gives back what a refresh takes from its happiness (ConstDefinition 189), up to 196
                ret.SetRetCode(woken.Happy >= Tables.Const(196) ? Refused : 0);
                woken.Happy = System.Math.Min(woken.Happy + Tables.Const(189), Tables.Const(196));
                ret.SetSpriteInfo(GhostMessage(woken));
                request.Reply(ret);
                return;
            }
            if (pet != null && account.Ghosts.TryGetValue(pet.id, out woken) && (asked.result == (int)SpriteCommand.FEED || asked.result == (int)SpriteCommand.PRODUCE))
            {
                ret.SetRetCode(this.FeedOrWork(account, pet, woken, asked.result == (int)SpriteCommand.FEED, ret));
                request.Reply(ret);
                return;
            }
            if (pet != null && account.Ghosts.TryGetValue(pet.id, out woken) && asked.result == (int)SpriteCommand.STUDY)
            {
                ret.SetRetCode(this.RerollSkill(account, pet, woken, asked, ret));
                request.Reply(ret);
                return;
            }
            if (pet == null || asked.result != (int)SpriteCommand.UNLOCK || account.Ghosts.ContainsKey(pet.id) || account.Player.Level < pet.requireLevel)
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            for (int i = 0; i < pet.costItemId.Length; i++)
            {
                if (pet.costItemId[i] != 0 && account.Count(pet.costItemId[i]) < pet.costItemCount[i])
                {
                    ret.SetRetCode(NotEnoughItems);
                    request.Reply(ret);
                    return;
                }
            }
            Reward reward = new Reward(account);
            for (int i = 0; i < pet.costItemId.Length; i++)
            {
                reward.Item(pet.costItemId[i], -pet.costItemCount[i]);
            }
            Ghost ghost = new Ghost { Id = pet.id, Happy = Tables.Const(196), Refreshed = Server.Now.ToUnixTimeMilliseconds() };
            account.Ghosts[ghost.Id] = ghost;
            ret.SetSpriteInfo(GhostMessage(ghost));
            ret.SetRewardMsg(reward.Message);
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// FEED takes the food (ConstDefinition 209) its SpritePetLevelUp row asks, fills the ghost
        /// by ConstDefinition 185, up to 195, and gains the row's exp, levelling it up through the
        /// next rows; PRODUCE takes the row's energy and starts the next of TableSpritePet's runs
        /// (its time in minutes), whose product is TableSpritePet's items, each as many as its
        /// produceTimes.
        /// </summary>
        private int FeedOrWork(Account account, TableSpritePet pet, Ghost ghost, bool feed, SCOperateSprite ret)
        {
            SpritePetLevelUp row = Tables.Get<SpritePetLevelUp>(ghost.Id * 1000 + ghost.Level);
            Reward reward = new Reward(account);
            ret.SetRewardMsg(reward.Message);
            if (!feed)
            {
                if (ghost.WorkEnd != 0 || ghost.Runs >= pet.mdwLimitNumber || !account.Pay((int)PlayerAttType.player_energy, row.energyCost))
                {
                    return Refused;
                }
                reward.Att(PlayerAttType.player_energy);
                ghost.WorkEnd = Server.Now.ToUnixTimeMilliseconds() + pet.retWorkingTime[System.Math.Min(ghost.Runs, pet.retWorkingTime.Length - 1)] * 60000L;
                ghost.Runs++;
                List<string> items = new List<string>();
                foreach (int item in pet.produceItems)
                {
                    items.Add("{\"type\":\"item\",\"id\":" + item + ",\"count\":" + pet.produceTimes + "}");
                }
                ret.SetSpriteInfo(GhostMessage(ghost));
                ret.SpriteInfo.isRand = true;
                ret.SpriteInfo.rand = "[" + string.Join(",", items) + "]";
                return 0;
            }
            if (ghost.Hungry >= Tables.Const(195))
            {
                return Refused;
            }
            if (account.Count(Tables.Const(209)) < row.itemGhostFoodCost)
            {
                return NotEnoughItems;
            }
            reward.Item(Tables.Const(209), -row.itemGhostFoodCost);
            ghost.Hungry = System.Math.Min(ghost.Hungry + Tables.Const(185), Tables.Const(195));
            ghost.Exp += row.gainExp;
            SpritePetLevelUp next;
            while (ghost.Exp >= row.needExp && (next = Tables.Get<SpritePetLevelUp>(ghost.Id * 1000 + ghost.Level + 1)) != null)
            {
                ghost.Exp -= row.needExp;
                ghost.Level++;
                row = next;
            }
            ret.SetSpriteInfo(GhostMessage(ghost));
            return 0;
        }

        /// <summary>
        /// STUDY re-rolls a skill slot (the client's ResetSkill: the slot, then the food, OperateSkillProp),
        /// one opened every ConstDefinition 190 levels. An empty slot's first skill is free; a held skill's
        /// re-roll takes the slot's common food (TableSpritePet MaterialsID1, MaterialsNum1, less the
        /// ghost's skills' per cent of effect 19) or rare food (RareFoodId, RareFoodNum, less their effect
        /// 17), as GhostSkills counts them. Common food draws from the normal skill group, rare food from the
        /// two rare groups, a skill the ghost does not hold.
        /// </summary>
        private int RerollSkill(Account account, TableSpritePet pet, Ghost ghost, CSOperateSprite asked, SCOperateSprite ret)
        {
            int slot = asked.ParamCount > 1 ? asked.GetParam(0) : -1;
            bool common = asked.ParamCount > 1 && asked.GetParam(1) == (int)OperateSkillProp.BasicsFoodProp;
            if (slot < 0 || slot >= ghost.Skills.Length || slot >= pet.MaterialsID1.Length || slot > ghost.Level / Tables.Const(190))
            {
                return Refused;
            }
            List<int> pool = new List<int>();
            foreach (string group in common ? new string[] { pet.NormalSkillGroup } : new string[] { pet.RareSkillGroup1, pet.RareSkillGroup2 })
            {
                foreach (int id in GHelper.toIntArray(group))
                {
                    if (id > 0 && System.Array.IndexOf(ghost.Skills, (byte)id) < 0)
                    {
                        pool.Add(id);
                    }
                }
            }
            if (pool.Count == 0)
            {
                return Refused;
            }
            Reward reward = new Reward(account);
            if (ghost.Skills[slot] != 0)
            {
                int item = common ? pet.MaterialsID1[slot] : pet.RareFoodId[slot];
                int count = common ? pet.MaterialsNum1[slot] : pet.RareFoodNum[slot];
                foreach (byte held in ghost.Skills)
                {
                    SpritePetSkill skill = Tables.Get<SpritePetSkill>(held);
                    if (skill != null && skill.SkillEffectId == (common ? 19 : 17) && System.Array.IndexOf(skill.ReducePropIds, item) >= 0)
                    {
                        count = System.Math.Max(common ? (int)System.Math.Ceiling(pet.MaterialsNum1[slot] * (1 - skill.EffectValue / 100.0f)) : pet.RareFoodNum[slot] - skill.EffectValue, 0);
                    }
                }
                if (account.Count(item) < count)
                {
                    return NotEnoughItems;
                }
                reward.Item(item, -count);
            }
            ghost.Skills[slot] = (byte)pool[this.Random.Next(pool.Count)];
            ret.SetSpriteInfo(GhostMessage(ghost));
            ret.SetRewardMsg(reward.Message);
            return 0;
        }

        /// <summary>
        /// Collects a ghost's product once its run is over: TableSpritePet's items, each as many
        /// as its produceTimes (as PRODUCE told), and the ghost is idle again.
        /// </summary>
        [Handles(MessageID.CSGetSpriteProduct)]
        private void GetSpriteProduct(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSGetSpriteProduct asked = request.Message<CSGetSpriteProduct>();
            SCGetSpriteProduct ret = Request.New<SCGetSpriteProduct>(MessageID.SCGetSpriteProduct);
            Account account = request.Account;
            TableSpritePet pet = Tables.Get<TableSpritePet>(asked.shengIngId);
            Ghost ghost;
            ret.SetSpriteId(asked.shengIngId);
            if (pet == null || !account.Ghosts.TryGetValue(pet.id, out ghost) || ghost.WorkEnd == 0 || ghost.WorkEnd > Server.Now.ToUnixTimeMilliseconds())
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            Reward reward = new Reward(account);
            foreach (int item in pet.produceItems)
            {
                reward.Item(item, pet.produceTimes);
            }
            ghost.WorkEnd = 0;
            ret.SetProduct(reward.Message);
            ret.isProduceMoney = true;
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// Each of the day's refresh hours (ConstDefinition 184, UTC) passed since the ghost's last
        /// takes ConstDefinition 185 of its hunger and 189 of its happiness, down to 0, as the
        /// client's GhostData takes them at those hours.
        /// </summary>
        public static void Refresh(Ghost ghost)
        {
            System.DateTime last = System.DateTimeOffset.FromUnixTimeMilliseconds(ghost.Refreshed).UtcDateTime, now = Server.Now.UtcDateTime;
            for (System.DateTime day = last.Date; day <= now; day = day.AddDays(1))
            {
                foreach (int hour in GHelper.toIntArray(Tables.Get<ConstDefinition>(184).Value))
                {
                    if (day.AddHours(hour) > last && day.AddHours(hour) <= now)
                    {
                        ghost.Hungry = System.Math.Max(ghost.Hungry - Tables.Const(185), 0);
                        ghost.Happy = System.Math.Max(ghost.Happy - Tables.Const(189), 0);
                    }
                }
            }
            ghost.Refreshed = new System.DateTimeOffset(now).ToUnixTimeMilliseconds();
        }

        /// <summary>
        /// A new day gives the ghosts their runs back: the client reads them from its sprite sync,
        /// which it asks for at login and at its daily reset.
        /// </summary>
        [DailyReset]
        private void NewDayOfGhosts(Account account)
        {
            foreach (Ghost ghost in account.Ghosts.Values)
            {
                ghost.Runs = 0;
            }
        }

        public static SpriteInfo GhostMessage(Ghost ghost)
        {
            SpriteInfo info = Request.New<SpriteInfo>(MessageID.SpriteInfo);
            info.SetSpriteId(ghost.Id);
            info.SetLevel(ghost.Level);
            info.SetExp(ghost.Exp);
            info.SetHappy(ghost.Happy);
            info.SetHunger(ghost.Hungry);
            info.SetProduceEnd(ghost.WorkEnd);
            info.SetProduceCount(ghost.Runs);
            info.SetSkill(Google.ProtocolBuffers.ByteString.CopyFrom(ghost.Skills));
            return info;
        }

        /// <summary>
        /// Uses items by their ItemBase function (value 10: function, amount a use): coins,
        /// diamonds or energy for the player, experience for the target hero; hero souls (no
        /// function) for the target hero's soul stones, as its HeroSoul row trades them. Packages are not
        /// opened here: the tables name no content for them.
        /// </summary>
        [Handles(MessageID.CSUseItem)]
        private void UseItem(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSUseItem asked = request.Message<CSUseItem>();
            SCUseItemRet ret = Request.New<SCUseItemRet>(MessageID.SCUseItemRet);
            Account account = request.Account;
            int itemId = asked.Item.ItemID;
            int count = asked.Item.ItemNum;
            ItemBase item = Tables.Get<ItemBase>(itemId);
            int function = item == null ? 0 : item.m_FuncParams[0];
            long amount = item == null ? 0 : (long)item.m_FuncParams[1] * count;
            Hero hero;
            account.Heroes.TryGetValue(asked.TargetID, out hero);
            HeroSoul soul = itemId == HeroSoulItem ? Tables.Get<HeroSoul>(asked.TargetID) : null;
            int stone = soul == null ? 0 : HeroStone(asked.TargetID);
            bool usable = function == (int)GameDefines.ItemFunction.raise_coin || function == (int)GameDefines.ItemFunction.raise_diamond
                || function == (int)GameDefines.ItemFunction.raise_energy || (function == (int)GameDefines.ItemFunction.raise_hero_exp && hero != null)
                || (soul != null && soul.mPrice > 0 && count % soul.mPrice == 0 && stone != 0);
            if (count <= 0 || !usable)
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            if (!account.Give(itemId, -count))
            {
                ret.RetCode = NotEnoughItems;
                request.Reply(ret);
                return;
            }
            Reward reward = new Reward(account);
            switch ((GameDefines.ItemFunction)function)
            {
                case GameDefines.ItemFunction.raise_coin:
                    reward.Currency(PlayerAttType.player_coin, amount);
                    break;
                case GameDefines.ItemFunction.raise_diamond:
                    reward.Currency(PlayerAttType.player_diamond, amount);
                    break;
                case GameDefines.ItemFunction.raise_energy:
                    reward.Currency(PlayerAttType.player_energy, amount);
                    break;
                case GameDefines.ItemFunction.none:
                    reward.Item(stone, count / soul.mPrice * soul.mSoulFragment);
                    break;
                default:
                    hero.Exp += (int)amount;
                    reward.Message.AddHeroAttArray(HeroAtts(hero));
                    break;
            }
            ret.UsedItem = Reward.Info(itemId, count);
            ret.Reward = reward.Message;
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// Breaks up a piece of equipment that no hero wears: it leaves the bag and half the coins
        /// spent enhancing it come back, with its level in coins for the piece itself, and the
        /// recast material its corps names (BagData.DecomposeDestinationID), one a piece.
        /// </summary>
        [Handles(MessageID.CSDecompose)]
        private void Decompose(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSDecompose asked = request.Message<CSDecompose>();
            SCDecomposeRet ret = Request.New<SCDecomposeRet>(MessageID.SCDecomposeRet);
            Reward reward = new Reward(request.Account);
            ret.RetCode = BreakUp(request.Account, new string[] { asked.EquipID }, reward);
            ret.CrushRet = reward.Message;
            request.Reply(ret);
        }

        /// <summary>
        /// The bag's one-key break-up: all the named pieces, or none when one cannot go.
        /// </summary>
        [Handles(MessageID.CSBatchDecompose)]
        private void BatchDecompose(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSBatchDecompose asked = request.Message<CSBatchDecompose>();
            SCBatchDecomposeRet ret = Request.New<SCBatchDecomposeRet>(MessageID.SCBatchDecomposeRet);
            Reward reward = new Reward(request.Account);
            ret.RetCode = BreakUp(request.Account, asked.EquipIDList, reward);
            ret.CrushRet = reward.Message;
            request.Reply(ret);
        }

        private static int BreakUp(Account account, IList<string> uids, Reward reward)
        {
            List<Equip> pieces = new List<Equip>();
            foreach (string uid in uids)
            {
                Equip equip;
                if (uid == null || !account.Equips.TryGetValue(uid, out equip) || equip.HeroId != 0 || pieces.Contains(equip))
                {
                    return Refused;
                }
                pieces.Add(equip);
            }
            long coins = 0;
            foreach (Equip equip in pieces)
            {
                account.Equips.Remove(equip.Uid);
                ItemBase item = Tables.Get<ItemBase>(equip.EquipId);
                coins += EnhanceCost(1, equip.Level, null) / 2 + (item == null ? 0 : item.SHOP_USE[1]);
                int material = ElviTix.Manager.BagData.DecomposeDestinationID(Corps(equip));
                if (material != 0)
                {
                    reward.Item(material, 1);
                }
            }
            reward.Currency(PlayerAttType.player_coin, coins);
            return pieces.Count > 0 ? 0 : Refused;
        }

        /// <summary>
        /// Coins for raising a piece from one level to another, by the EquipmentLevelUp row of
        /// each level passed (its gold); the materials the rows ask are added up in need (item id
        /// to count) when it is given. -1 when a level has no row.
        /// </summary>
        private static long EnhanceCost(int from, int to, Dictionary<int, int> need)
        {
            long cost = 0;
            for (int level = from; level < to; level++)
            {
                EquipmentLevelUp row = Tables.Get<EquipmentLevelUp>(level);
                if (row == null)
                {
                    return -1;
                }
                cost += row.Gold;
                if (need != null && row.Item > 0 && row.Materials > 0)
                {
                    int count;
                    need.TryGetValue(row.Item, out count);
                    need[row.Item] = count + row.Materials;
                }
            }
            return cost;
        }

        /// <summary>
        /// Raises a piece of equipment by the asked levels, up to the player's level, paying what
        /// the EquipmentLevelUp rows ask: coins and materials.
        /// </summary>
        [Handles(MessageID.CSIncEquip)]
        private void IncEquip(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSIncEquip asked = request.Message<CSIncEquip>();
            SCIncEquip ret = Request.New<SCIncEquip>(MessageID.SCIncEquip);
            Account account = request.Account;
            Equip equip;
            int levels = System.Math.Max(1, asked.Lvs);
            Dictionary<int, int> need = new Dictionary<int, int>();
            if (asked.EquipIld == null || !account.Equips.TryGetValue(asked.EquipIld, out equip) || equip.Level + levels > account.Player.Level
                || EnhanceCost(equip.Level, equip.Level + levels, need) < 0)
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            foreach (KeyValuePair<int, int> item in need)
            {
                if (account.Count(item.Key) < item.Value)
                {
                    ret.RetCode = NotEnoughItems;
                    request.Reply(ret);
                    return;
                }
            }
            if (!account.Pay((int)PlayerAttType.player_coin, EnhanceCost(equip.Level, equip.Level + levels, null)))
            {
                ret.RetCode = NotEnoughItems;
                request.Reply(ret);
                return;
            }
            foreach (KeyValuePair<int, int> item in need)
            {
                account.Give(item.Key, -item.Value);
                ret.AddItemList(Reward.Info(item.Key, -item.Value));
            }
            equip.Level += levels;
            ret.AddPlayerAtts(PlayerAttribute(account, (int)PlayerAttType.player_coin));
            ret.Equip = EquipMessage(equip);
            ret.IncResult = levels;
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// A piece at its top level (its AffixModel maxLevel) rises to its next grade: the Compose
        /// row of its ItemBase PARA at the asked index (tupo) takes its first step's materials and
        /// coins, and the piece becomes the row's target, keeping its level, gems and hero. The
        /// client takes the materials and coins off itself.
        /// </summary>
        [Handles(MessageID.CSEquipIncQua)]
        private void EquipIncQua(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSEquipIncQua asked = request.Message<CSEquipIncQua>();
            SCEquipIncQua ret = Request.New<SCEquipIncQua>(MessageID.SCEquipIncQua);
            Account account = request.Account;
            Equip equip;
            ItemBase item = null;
            AffixModel affix = null;
            Compose compose = null;
            if (account.Equips.TryGetValue(asked.id.ToString(), out equip))
            {
                item = Tables.Get<ItemBase>(equip.EquipId);
                affix = Tables.Get<AffixModel>(equip.EquipId);
            }
            if (item != null && affix != null && equip.Level >= affix.EquipMaxLv && asked.tupo >= 0 && asked.tupo < item.composeID.Length)
            {
                compose = Tables.Get<Compose>(item.composeID[asked.tupo]);
            }
            if (compose == null || compose.Column10 != 2)
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            int[] items = { compose.Column1, compose.Column3, compose.Column5, compose.Column7 };
            int[][] counts = { compose.Column2, compose.Column4, compose.Column6, compose.Column8 };
            for (int i = 0; i < 4; i++)
            {
                if (counts[i].Length > 0 && counts[i][0] > 0 && account.Count(items[i]) < counts[i][0])
                {
                    ret.SetRetCode(NotEnoughItems);
                    request.Reply(ret);
                    return;
                }
            }
            if (!account.Pay((int)PlayerAttType.player_coin, compose.Column9.Length > 0 ? compose.Column9[0] : 0))
            {
                ret.SetRetCode(NotEnoughItems);
                request.Reply(ret);
                return;
            }
            for (int i = 0; i < 4; i++)
            {
                account.Give(items[i], counts[i].Length > 0 ? -counts[i][0] : 0);
            }
            equip.EquipId = compose.Column11;
            ret.Info = EquipMessage(equip);
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// A piece's recast (EquipmentRecastCost by its ItemBase COSTGROUP), recastType times: each
        /// time pays the row's stones (514), coins and recast gold (515, the row's gold and its rise
        /// for each attribute locked) and raises each attribute not locked a level, up to the row's
        /// top (its EquipmentRecastAffix value).
        /// </summary>
        [Handles(MessageID.CSEquipRecast)]
        private void Recast(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSEquipRecast asked = request.Message<CSEquipRecast>();
            SCEquipRecast ret = Request.New<SCEquipRecast>(MessageID.SCEquipRecast);
            Account account = request.Account;
            Equip equip;
            ItemBase item = null;
            if (account.Equips.TryGetValue(asked.equipmentKey.ToString(), out equip))
            {
                item = Tables.Get<ItemBase>(equip.EquipId);
            }
            EquipmentRecastCost cost = item == null ? null : Tables.Get<EquipmentRecastCost>(item.equipRecast);
            int times = asked.recastType;
            if (cost == null || times < 1 || string.IsNullOrEmpty(equip.Recast))
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            int stones = cost.m_recastStone * times;
            int gold = (cost.m_Gold + asked.LockSlotFieldCount * cost.m_goldGrow) * times;
            long coins = (long)cost.m_coins * times;
            if (account.Count(EquipRecast.EQUIP_RECAST_STONE_ID) < stones || account.Count(EquipRecast.EQUIP_RECAST_GOLD_ID) < gold
                || !account.Pay((int)PlayerAttType.player_coin, coins))
            {
                ret.SetRetCode(NotEnoughItems);
                request.Reply(ret);
                return;
            }
            account.Give(EquipRecast.EQUIP_RECAST_STONE_ID, -stones);
            account.Give(EquipRecast.EQUIP_RECAST_GOLD_ID, -gold);
            ret.AddItemInfoList(Reward.Info(EquipRecast.EQUIP_RECAST_STONE_ID, -stones));
            ret.AddItemInfoList(Reward.Info(EquipRecast.EQUIP_RECAST_GOLD_ID, -gold));
            ret.AddPlayerAtt(PlayerAttribute(account, (int)PlayerAttType.player_coin));
            // "type,level;type,level": the client's order of the piece's attributes
            string[] atts = equip.Recast.Split(';');
            for (int i = 0; i < atts.Length; i++)
            {
                string[] att = atts[i].Split(',');
                int level = int.Parse(att[1]);
                if (!asked.LockSlotFieldList.Contains(int.Parse(att[0])))
                {
                    level = System.Math.Min(level + times, cost.MaxRecovery);
                }
                atts[i] = att[0] + "," + level;
            }
            equip.Recast = string.Join(";", atts);
            ret.SetEquipInfo(EquipMessage(equip));
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// Puts a gem from the bag in a hole of the equipment (a gem already there goes back to
        /// the bag), or with action 1 takes the hole's gem out.
        /// </summary>
        [Handles(MessageID.CSGemMount)]
        private void GemMount(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSGemMount asked = request.Message<CSGemMount>();
            SCGemMount ret = Request.New<SCGemMount>(MessageID.SCGemMount);
            Account account = request.Account;
            Equip equip;
            int hole = asked.GemHoleIdx;
            bool takeOut = asked.Action == 1;
            // the client names no hole: a gem goes in the piece's first empty one, and is taken out of the first one holding it
            if (!asked.HasGemHoleIdx && asked.EquipUId != null && account.Equips.ContainsKey(asked.EquipUId))
            {
                hole = System.Array.IndexOf(account.Equips[asked.EquipUId].Gems, takeOut ? asked.ItemId : 0);
            }
            if (asked.EquipUId == null || !account.Equips.TryGetValue(asked.EquipUId, out equip) || hole < 0 || hole >= 3
                || (takeOut && equip.Gems[hole] == 0))
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            if (!takeOut && !account.Give(asked.ItemId, -1))
            {
                ret.SetRetCode(NotEnoughItems);
                request.Reply(ret);
                return;
            }
            if (!takeOut)
            {
                ret.AddItemInfo(Reward.Info(asked.ItemId, -1));
            }
            if (equip.Gems[hole] != 0)
            {
                account.Give(equip.Gems[hole], 1);
                ret.AddItemInfo(Reward.Info(equip.Gems[hole], 1));
            }
            equip.Gems[hole] = takeOut ? 0 : asked.ItemId;
            ret.SetEquipInfo(EquipMessage(equip));
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// Combines gems: every three gems of the level below the asked gem (TableGem's level),
        /// one id a gem used, make one of it.
        /// </summary>
        [Handles(MessageID.CSGemCompose)]
        private void GemCompose(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSGemCompose asked = request.Message<CSGemCompose>();
            SCGemCompose ret = Request.New<SCGemCompose>(MessageID.SCGemCompose);
            Account account = request.Account;
            TableGem target = Tables.Get<TableGem>(asked.Target);
            bool paid = target != null && asked.ItemidsCount > 0 && asked.ItemidsCount % 3 == 0;
            Dictionary<int, int> need = new Dictionary<int, int>();
            foreach (int id in asked.ItemidsList)
            {
                TableGem gem = Tables.Get<TableGem>(id);
                paid &= gem != null && target != null && gem.gemLevel == target.gemLevel - 1;
                int count;
                need.TryGetValue(id, out count);
                need[id] = count + 1;
            }
            foreach (KeyValuePair<int, int> item in need)
            {
                paid &= account.Count(item.Key) >= item.Value;
            }
            if (!paid)
            {
                ret.SetRetCode(NotEnoughItems);
                request.Reply(ret);
                return;
            }
            foreach (KeyValuePair<int, int> item in need)
            {
                account.Give(item.Key, -item.Value);
                ret.AddItemInfo(Reward.Info(item.Key, -item.Value));
            }
            account.Give(asked.Target, asked.ItemidsCount / 3);
            ret.AddItemInfo(Reward.Info(asked.Target, asked.ItemidsCount / 3));
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// Raises an artifact to the level the request asks (at most its quality's top level, the
        /// ArtifactBase row's), each level paying its ArtifactLevelUp row (id * 100 + quality, the
        /// key the client's Artifact reads its costs by): two items and coins; or, at the top
        /// level, to the next quality for that quality's row.
        /// </summary>
        [Handles(MessageID.CSArtifactUpgrade)]
        private void ArtifactUpgrade(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSArtifactUpgrade asked = request.Message<CSArtifactUpgrade>();
            SCArtifactUpgrade ret = Request.New<SCArtifactUpgrade>(MessageID.SCArtifactUpgrade);
            Account account = request.Account;
            Artifact artifact;
            ArtifactBase top = account.Artifacts.TryGetValue(asked.info.ArtifactID, out artifact)
                ? Tables.Get<ArtifactBase>(artifact.Id * 100 + artifact.Quality) : null;
            bool rise = top != null && asked.Quality == artifact.Quality + 1 && artifact.Level == top.MaxLevel;
            int times = rise ? 1 : top == null || asked.Quality != artifact.Quality || asked.Level > top.MaxLevel ? 0 : asked.Level - artifact.Level;
            ArtifactLevelUp row = times <= 0 ? null : Tables.Get<ArtifactLevelUp>(artifact.Id * 100 + artifact.Quality + (rise ? 1 : 0));
            if (row == null)
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            int[] items = new int[] { row.item1ID, row.item2ID };
            int[] counts = new int[] { row.item1Count * times, row.item2Count * times };
            for (int i = 0; i < items.Length; i++)
            {
                if (counts[i] > 0 && account.Count(items[i]) < counts[i])
                {
                    ret.RetCode = NotEnoughItems;
                    request.Reply(ret);
                    return;
                }
            }
            if (!account.Pay((int)PlayerAttType.player_coin, (long)row.goldCost * times))
            {
                ret.RetCode = NotEnoughCoins;
                request.Reply(ret);
                return;
            }
            for (int i = 0; i < items.Length; i++)
            {
                if (counts[i] > 0)
                {
                    account.Give(items[i], -counts[i]);
                    ret.AddItemInfoList(Reward.Info(items[i], -counts[i]));
                }
            }
            if (rise)
            {
                artifact.Quality++;
            }
            else
            {
                artifact.Level = asked.Level;
            }
            ret.ArtifactInfo = ArtifactMessage(artifact);
            ret.AddPlayerAtt(PlayerAttribute(account, (int)PlayerAttType.player_coin));
            ret.RetCode = 0;
            request.Reply(ret);
        }

        public static ArtifactInfo ArtifactMessage(Artifact artifact)
        {
            ArtifactInfo info = Request.New<ArtifactInfo>(MessageID.ArtifactInfo);
            info.ArtifactID = artifact.Id;
            info.ArtifactLevel = artifact.Level;
            info.ArtifactQuality = artifact.Quality;
            return info;
        }

        /// <summary>
        /// Keeps the lineup the client sends ("heroId,heroId,...|petId") under its type, and its
        /// force when it is the best so far; only heroes the account has may stand in it.
        /// </summary>
        [Handles(MessageID.CSSetLineup)]
        private void SetLineup(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSSetLineup asked = request.Message<CSSetLineup>();
            SCSetLineup ret = Request.New<SCSetLineup>(MessageID.SCSetLineup);
            foreach (int heroId in LineupHeroes(asked.Lineup))
            {
                if (!request.Account.Heroes.ContainsKey(heroId))
                {
                    ret.RetCode = Refused;
                    request.Reply(ret);
                    return;
                }
            }
            request.Account.Lineups[asked.Type] = asked.Lineup ?? string.Empty;
            request.Account.Currencies[(int)PlayerAttType.player_fight_max] = System.Math.Max(request.Account.Currency((int)PlayerAttType.player_fight_max), asked.Fight);
            ret.Type = asked.Type;
            ret.Lineup = asked.Lineup ?? string.Empty;
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// A lineup force above the player's best is kept as the best (player_fight_max).
        /// </summary>
        [Handles(MessageID.CSUpdMaxFight)]
        private void UpdMaxFight(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            int force = (int)PlayerAttType.player_fight_max;
            request.Account.Currencies[force] = System.Math.Max(request.Account.Currency(force), request.Message<CSUpdMaxFight>().Fight);
            SCUpdMaxFight ret = Request.New<SCUpdMaxFight>(MessageID.SCUpdMaxFight);
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        private static List<int> LineupHeroes(string lineup)
        {
            List<int> heroes = new List<int>();
            foreach (string part in (lineup ?? string.Empty).Split('|')[0].Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                int heroId;
                if (int.TryParse(part.Trim(), out heroId) && heroId > 0)
                {
                    heroes.Add(heroId);
                }
            }
            return heroes;
        }

        /// <summary>
        /// The asked player's lineup of that type (the asker's own when no player is named): its
        /// heroes with their state and the equipment they wear.
        /// </summary>
        [Handles(MessageID.CSGetLineup)]
        private void GetLineup(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSGetLineup asked = request.Message<CSGetLineup>();
            SCGetLineup ret = Request.New<SCGetLineup>(MessageID.SCGetLineup);
            Account account = asked.Pid == 0 ? request.Account : this.Accounts.ByPid(asked.Pid);
            if (account == null)
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            ret.AddLineup(Lineup(account, asked.Type == (int)LineupType.LINEUP_GODSWARS_ENEMY ? GodsWarsDefence(account) : asked.Type));
            ret.RetCode = 0;
            request.Reply(ret);
        }

        public static HeroLineup Lineup(Account account, int type)
        {
            HeroLineup lineup = Request.New<HeroLineup>(MessageID.HeroLineup);
            lineup.SetType(type);
            string saved;
            account.Lineups.TryGetValue(type, out saved);
            foreach (int heroId in LineupHeroes(saved))
            {
                Hero hero;
                if (!account.Heroes.TryGetValue(heroId, out hero))
                {
                    continue;
                }
                lineup.AddHeros(HeroMessage(hero));
                foreach (Equip equip in account.Equips.Values)
                {
                    if (equip.HeroId == heroId)
                    {
                        lineup.AddEquips(EquipMessage(equip));
                    }
                }
            }
            return lineup;
        }

        /// <summary>
        /// Dresses a hero in the equipment named ("uid,uid,uid" by body slot, empty or 0 for none):
        /// what the hero wore before comes off, and a piece worn by another hero moves over.
        /// </summary>
        [Handles(MessageID.CSChangeEquip)]
        private void ChangeEquip(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSChangeEquip asked = request.Message<CSChangeEquip>();
            SCChangeEquipRet ret = Request.New<SCChangeEquipRet>(MessageID.SCChangeEquipRet);
            Account account = request.Account;
            ret.HeroID = asked.heroid;
            List<Equip> worn = new List<Equip>();
            foreach (string uid in (asked.equipmentids ?? string.Empty).Split(','))
            {
                Equip equip;
                if (uid.Length == 0 || uid == "0")
                {
                    continue;
                }
                if (!account.Equips.TryGetValue(uid, out equip))
                {
                    ret.RetCode = Refused;
                    request.Reply(ret);
                    return;
                }
                worn.Add(equip);
            }
            if (!account.Heroes.ContainsKey(asked.heroid))
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            foreach (Equip equip in account.Equips.Values)
            {
                if (equip.HeroId == asked.heroid)
                {
                    equip.HeroId = 0;
                }
            }
            foreach (Equip equip in worn)
            {
                equip.HeroId = asked.heroid;
            }
            ret.Equip = asked.equipmentids ?? string.Empty;
            ret.RetCode = 0;
            request.Reply(ret);
        }
    }
}
