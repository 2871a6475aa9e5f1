using System.Linq;
using ElviTix.TableUtility;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Program.Tests
{
    /// <summary>Battle rules (part battle): a campaign battle fought to its end, the AI's strategies and skill damage modifiers.</summary>
    public class BattleTests
    {
        [Fact]
        public void AIStrategyTriesSolutionsInRowOrder()
        {
            // A ConditionStrategy row as the table builder hands it: key, condition id, solution list.
            ConditionStrategy row = new ConditionStrategy();
            row.init(new string[] { "7", "3", "2,0,x,5,1" });
            AIStrategy strategy = new AIStrategy(row);
            Assert.Equal(3, strategy.condition);
            // Zero and non-numeric entries are no solution; the others keep the row's order.
            Assert.Equal(new[] { 2, 5, 1 }, strategy.solutionList.ToArray());
        }

        [Fact]
        public void SkillDamageModifiersReadTheirPercents()
        {
            // Damage against a target carrying buff 12 rises by 20%.
            EnemyHurtBoost boost = new EnemyHurtBoost(JObject.Parse("{\"buff\":12,\"value\":20}"));
            Assert.Equal(12, boost.buff);
            Assert.Equal(1.2f, boost.boost, 5);
            Assert.Equal(0, boost.buff_id);
            Assert.Equal(0, boost.effect);
            // Each counted buff adds its factor of the damage.
            BuffCountEffect count = new BuffCountEffect(JObject.Parse("{\"buff_type\":2,\"buff_id\":30,\"factor\":0.15}"));
            Assert.Equal(2, count.type);
            Assert.Equal(30, count.id);
            Assert.Equal(0.15f, count.factor, 5);
            // A missing required key is an error, not a zero modifier.
            Assert.ThrowsAny<System.Exception>(() => new EnemyHurtBoost(JObject.Parse("{\"buff\":12}")));
        }
    
        /// <summary>Enters copy 1 as the campaign does: the copy's fight button (FightFBViewWindow.onFight)
        /// names the copy, the hero choice (ChooseHeroWindow) the lineup, the new player's hero 1.</summary>
        static GameServer.Account EnterCopy1()
        {
            MainCity.Enter();
            DataManager.Instance.fbDataSelf.currInstanceID = (MyInt)1;
            HeroManager.GetInstance().bag.Clear();
            HeroManager.GetInstance().bag.Add(1);
            GGameLogic.reqEnterBattle();
            Assert.True(MainCity.WaitFor("BattleWindow", 600), "no battle; windows: " + MainCity.Do("windows"));
            return MainCity.Server.Accounts.All().Find(a => a.Player.NickName == MainCity.PlayerName);
        }

        [Fact]
        public void AttributeBuffRaisesAttackForItsDurationThenRestoresIt()
        {
            EnterCopy1();
            MainCity.Story();
            ActorDummy hero = HeroManager.GetInstance().m_HeroList[0];
            System.Func<float> attack = () => (float)hero.m_ActorData.m_FightAttribute[0].m_AttackAdd;
            float before = attack();
            float baseAttack = (float)hero.m_ActorData.m_FightAttribute[1].m_AttackAdd + (float)hero.m_ActorData.m_FightAttribute[2].m_AttackAdd;
            Assert.True(baseAttack > 0f);
            // Buff row 1: an attribute buff on attack (type 2) of 5000/10000 for one second, as a
            // skill lays it on its target.
            Buff buff = hero.buffPool.AddBuff(1, hero);
            Assert.IsType<AttributeBuff>(buff);
            Assert.Equal(before + baseAttack * 0.5f, attack(), 3);
            MainCity.Run(() => false, 15);
            Assert.True(hero.buffPool.HasBuff(0));
            Assert.Equal(before + baseAttack * 0.5f, attack(), 3);
            // Past its second the pool drops it and the attack is what it was.
            Assert.True(MainCity.Run(() => !hero.buffPool.HasBuff(0), 30), "the buff outlived its duration");
            Assert.Equal(before, attack(), 3);
            // An expression buff (type 8) adds its formula's value (ConstDefinition 182's "60") to
            // penetration (110007) at once, though its source, anti-penetration (110008), is 0.
            string[] row = UnityEngine.Resources.Load<UnityEngine.TextAsset>("Table/TableBuff").text.Split('\n').First(l => l.StartsWith("1\t")).TrimEnd('\r').Split('\t');
            row[29] = "8"; row[30] = "110007"; row[31] = "182"; row[39] = "110008";
            TableBuff expression = new TableBuff();
            expression.init(row);
            float penetrate = HeroToolkit.GetAttribute(hero.moHeroInfo, com.elvitix.mo.message.HeroAttType.hurt_boost_7, 0);
            Assert.Equal(0f, HeroToolkit.GetAttribute(hero.moHeroInfo, com.elvitix.mo.message.HeroAttType.toughness_8, 0));
            Assert.IsType<ExpressionBuff>(hero.buffPool.AddBuff(expression, hero, null));
            Assert.Equal(penetrate + 60f, HeroToolkit.GetAttribute(hero.moHeroInfo, com.elvitix.mo.message.HeroAttType.hurt_boost_7, 0));
            // Past its second the pool drops it and penetration is what it was.
            Assert.True(MainCity.Run(() => !hero.buffPool.HasBuff(0), 45), "the expression buff outlived its duration");
            Assert.Equal(penetrate, HeroToolkit.GetAttribute(hero.moHeroInfo, com.elvitix.mo.message.HeroAttType.hurt_boost_7, 0));
            SceneManager.GetInstance().loadScene("Main", null, true);
            Assert.True(MainCity.WaitFor("MainWindow", 1500), "no main city; windows: " + MainCity.Do("windows"));
        }

        [Fact]
        public void HeroSkillIsUsedOnceItsEnergyIsFullAndLaysItsBuff()
        {
            // A new player who has played the city's guide (800) only: the first fight's skill guide
            // (201) is still to come, whatever fights the other tests played.
            MainCity.Enter();
            GuideSystem.Instance.init();
            GuideSystem.Instance.setGuideProgress(1);
            GameServer.Account account = EnterCopy1();
            MainCity.Story();
            ActorDummy hero = HeroManager.GetInstance().m_HeroList[0];
            // The monsters hold out for a few hits (300 hp).
            foreach (ActorDummy monster in MonsterManager.GetInstance().m_MonsterList)
            {
                monster.m_ActorData.m_FightAttribute[0].m_HpMax = (MyFloat)300f;
                monster.m_ActorData.SimpleChangeHp(300f);
            }
            // Each normal hit (SkillBase 101) gains 25 energy; at 100 the ending skill (201) can be
            // used and the hero's skill button takes clicks.
            string button = MainCity.CT + "BattleWindow/skillItemMount/0/UI_BattleSkillItem(Clone)";
            Assert.False(UICamera.FindPath(button).GetComponent<UnityEngine.BoxCollider>().enabled);
            Assert.True(MainCity.Run(() => hero.IsSkillReady(), 900), "energy " + (float)hero.m_ActorData.GetMp());
            Assert.Equal(100f, (float)hero.m_ActorData.GetMp());
            Assert.True(UICamera.FindPath(button).GetComponent<UnityEngine.BoxCollider>().enabled);
            Assert.True(UICamera.FindPath(button + "/dots/0").activeSelf);
            Assert.False(hero.buffPool.HasBuff(0));
            // The skill guide (201) stops the fight, its tip and finger on the skill's button.
            Assert.True(MainCity.Run(() => MainCity.IsOpen("GuideWindow"), 100), "no guide; windows: " + MainCity.Do("windows"));
            Assert.Contains("text=\"Your hero's skill is ready: tap it!\"", MainCity.Do("show " + MainCity.CT + "GuideWindow"));
            float hp = (float)hero.m_ActorData.GetHp();
            for (int i = 0; i < 30; i++) UnityEngine.EngineLoop.Frame();
            Assert.Equal(0f, UnityEngine.Time.timeScale);
            Assert.Equal(hp, (float)hero.m_ActorData.GetHp());
            Assert.Equal("clicked " + button, MainCity.Do("click " + button));
            // The ending skill joins the battle's queue with its label (SkillBase column 45).
            Assert.Contains(UICamera.FindPath(MainCity.CT + "BattleWindow/beheadUI").GetComponentsInChildren<BeheadUIItem>(true), item => item.label_text == "Double damage");
            // The click closes the guide, its step kept by the server, and the fight goes on.
            Assert.False(GuideSystem.Instance.isGuiding(), "guiding");
            Assert.Equal(1f, UnityEngine.Time.timeScale);
            Assert.True(MainCity.Run(() => !MainCity.IsOpen("GuideWindow"), 30), "the guide stays");
            Assert.True(MainCity.Run(() => account.Player.GuideStep == 2, 300), "the guide's step was not saved");
            // The skill costs the energy (its dot goes out) and lays its buff (TableBuff 1, attack up) on the hero.
            Assert.Equal(0f, (float)hero.m_ActorData.GetMp());
            Assert.False(UICamera.FindPath(button + "/dots/0").activeSelf);
            Assert.True(MainCity.Run(() => hero.buffPool.HasBuff(0), 300), "no buff");
            // The battle goes on after the skill's pause to its end.
            Assert.True(MainCity.Run(() => BattleSceneManager.GetInstance().IsBattleFinished(), 1500), "the fight did not end");
            Assert.True(DataManager.Instance.m_BattleResultData.m_IsWin);
            SceneManager.GetInstance().loadScene("Main", null, true);
            Assert.True(MainCity.WaitFor("MainWindow", 1500), "no main city; windows: " + MainCity.Do("windows"));
        }

        [Fact]
        public void HeroWornDownLosesTheFightAndTheCopyIsMarkedFailed()
        {
            GameServer.Account account = EnterCopy1();
            long coins = PlayerManager.GetInstance().PlayerGold;
            MainCity.Story();
            // A hero left with 1 hp falls to the monsters' first hit: the fight is lost.
            ActorDummy hero = HeroManager.GetInstance().m_HeroList[0];
            hero.m_ActorData.SimpleChangeHp(1f - (float)hero.m_ActorData.GetHp());
            Assert.True(MainCity.Run(() => BattleSceneManager.GetInstance().IsBattleFinished(), 600), "the fight did not end");
            Assert.Equal(BattleState.Lose, BattleSceneManager.GetInstance()._battle_state_prop);
            Assert.True(hero.m_IsDie);
            Assert.False(DataManager.Instance.m_BattleResultData.m_IsWin);
            // The result says failed (rating 2): the server keeps it and pays nothing.
            Assert.True(MainCity.Run(() => account.Copy(1).Star == 2, 300), "no result request");
            Assert.Equal(0, account.Copy(1).TimesToday);
            // The result window shows the loss.
            Assert.True(MainCity.WaitFor("StatementWindow/failView", 1500), "no loss shown; windows: " + MainCity.Do("windows"));
            // Its tiles offer the draw and the achievements (no guide is written for copy 1).
            Assert.Contains("text=\"Draw heroes\"", MainCity.Do("show " + MainCity.CT + "StatementWindow/failView/suggest/0"));
            Assert.Contains("text=\"Achievements\"", MainCity.Do("show " + MainCity.CT + "StatementWindow/failView/suggest/2"));
            // Its advice lists each upgrade the player can make now; a row goes to the window that makes it.
            Assert.True(MainCity.IsOpen("StatementWindow/failView/failViewUpBt/failViewRedPoint"));
            MainCity.Click("StatementWindow/failView/failViewUpBt");
            UpListItem row = UICamera.FindPath(MainCity.CT + "StatementWindow/upListView/upList").GetComponentsInChildren<UpListItem>()[0];
            Assert.True(MainCity.Run(() => row.contentLabel.text != "", 100), MainCity.Do("show " + MainCity.CT + "StatementWindow/upListView"));
            string window = row.name == "6" ? "ArtifactWindow" : int.Parse(row.name) < 2 ? "HeroListWindow" : "UpGradeWindow";
            MainCity.Click("StatementWindow/upListView/upList/" + row.name);
            Assert.True(MainCity.WaitFor(window, 1500), "no " + window + "; windows: " + MainCity.Do("windows"));
            MainCity.Click(window + "/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 1500), "no main city; windows: " + MainCity.Do("windows"));
            Assert.Equal(coins, (long)PlayerManager.GetInstance().PlayerGold);
            account.Copies.Remove(1);
        }

        /// <summary>Fights copy 1 with the lineup, kills the first heroes named to die as a hit
        /// does (ActorDummy.ChangeHp), and gives the rating the result request carries.</summary>
        static int FightLosing(GameServer.Account account, int[] lineup, int dying)
        {
            HeroManager.GetInstance().bag.Clear();
            HeroManager.GetInstance().bag.AddRange(lineup);
            DataManager.Instance.fbDataSelf.currInstanceID = (MyInt)1;
            GGameLogic.reqEnterBattle();
            Assert.True(MainCity.WaitFor("BattleWindow", 600), "no battle; windows: " + MainCity.Do("windows"));
            MainCity.Story();
            foreach (ActorDummy hero in HeroManager.GetInstance().m_HeroList.FindAll(h => h.m_ActorData.HeroId != 1).GetRange(0, dying))
            {
                Assert.True(hero.ChangeHp(-(float)hero.m_ActorData.GetHp(), DamageInfoManager.NumberLevel.None));
            }
            Assert.True(MainCity.Run(() => BattleSceneManager.GetInstance().IsBattleFinished(), 900), "the fight did not end");
            Assert.True(DataManager.Instance.m_BattleResultData.m_IsWin);
            Assert.True(MainCity.Run(() => account.InBattle == 0, 300), "no result request");
            SceneManager.GetInstance().loadScene("Main", null, true);
            Assert.True(MainCity.WaitFor("MainWindow", 1500), "no main city; windows: " + MainCity.Do("windows"));
            return account.Copy(1).Star;
        }

        [Fact]
        public void HeroesLostInAWonFightCostStars()
        {
            MainCity.Enter();
            GameServer.Account account = MainCity.Server.Accounts.All().Find(a => a.Player.NickName == MainCity.PlayerName);
            // Heroes 2 and 3 join the account's state on the server; the hero list the game asks
            // for at login brings them to the client.
            account.Heroes[2] = new GameServer.Hero { Id = 2, Star = 1 };
            account.Heroes[3] = new GameServer.Hero { Id = 3, Star = 1 };
            MainToolkit.GetInstance().Request(PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSGetHeroInfo), com.elvitix.mo.message.MessageID.SCGetHeroInfoRet);
            Assert.True(MainCity.Run(() => HeroManager.GetInstance().GetUnlockedActor(3) != null, 300), "heroes 2 and 3 did not join");
            // Two heroes lost: one star (rating 3); one lost: two stars (4). The server keeps the best.
            Assert.Equal(3, FightLosing(account, new[] { 1, 2, 3 }, 2));
            Assert.Equal(4, FightLosing(account, new[] { 1, 2 }, 1));
            // The other tests play a new player: hero 1 alone, copy 1 not won, copy 2 locked.
            foreach (int id in new[] { 2, 3 })
            {
                account.Heroes.Remove(id);
                HeroManager.GetInstance().m_Heros.Remove(id);
            }
            account.Copies.Remove(1);
            account.Copies.Remove(2);
            DataManager.Instance.fbDataSelf.setFbState(GameServer.Server.CopyStates(account));
        }

        [Fact]
        public void CampaignCopyIsFoughtToItsEndAndItsStarsArePaidOff()
        {
            GameServer.Account account = EnterCopy1();
            long coins = account.Currency((int)com.elvitix.mo.message.PlayerAttType.player_coin);
            int won = (int)TaskDataProvider.Instance.GetValue("DS_3");
            // The player is 30 experience short of the level's threshold (LevelUp RequiredExp).
            int level = account.Player.Level, exp = account.Player.Exp;
            account.Player.Exp = TableManager.GetInstance().GetData<LevelUp>(level).RequiredExp - 30;
            Assert.IsType<NormalBattleCtrl>(BattleSceneManager.GetInstance());
            // The loading window's curve plays out as the battle scene opens and closes it.
            Assert.True(MainCity.Run(() => !MainCity.IsOpen("LoadingWindow"), 100), "the loading window stays; windows: " + MainCity.Do("windows"));
            MainCity.Story();
            // Copy 1's monster group 1: one wave of two monsters of row 1 (60 hp, level 1 from
            // the row); the lineup's hero 1 (1000 hp) on the other side.
            System.Collections.Generic.List<ActorDummy> wave = MonsterManager.GetInstance().monsterGroupList[0];
            Assert.Equal(2, wave.Count);
            Assert.All(wave, monster => Assert.Equal(1, (int)monster.m_ActorData.mHeroNextLv));
            ActorDummy hero = Assert.Single(HeroManager.GetInstance().m_HeroList);
            // Off the sleep line the hero's head bar shows his name.
            Assert.Contains(UICamera.FindPath("UI_Root/WinRoot/HeadRoot").GetComponentsInChildren<HeadInfo>(true), head => head.nameLb.gameObject.activeSelf && head.nameLb.text == hero.m_ActorData.mStrName);
            // Frames run the walk-in and the fight: each side's normal skill hits the nearest
            // enemy until one side is dead.
            Assert.True(MainCity.Run(() => BattleSceneManager.GetInstance().IsBattleFinished(), 900), "the fight did not end");
            Assert.Equal(BattleState.WinnerShow, BattleSceneManager.GetInstance()._battle_state_prop);
            Assert.True(DataManager.Instance.m_BattleResultData.m_IsWin);
            Assert.All(wave, monster => Assert.True(monster.m_IsDie));
            Assert.Empty(MonsterManager.GetInstance().m_MonsterList);
            Assert.False(hero.m_IsDie);
            // The monsters' hits got through the hero's defence but did not bring him down.
            Assert.InRange((float)hero.m_ActorData.GetHp(), 1f, (float)hero.m_ActorData.m_FightAttribute[0].m_HpMax - 1f);
            // Each hit showed its damage over the head it struck (a board from the head number table).
            Assert.Contains(UICamera.FindPath("UI_Root/WinRoot/HeadRoot").GetComponentsInChildren<DamageInfo2>(true), board => int.Parse(board.lb.text) > 0);
            // No hero died: three stars (rating 5) go with the result, and the server pays the
            // copy's gold.
            Assert.True(MainCity.Run(() => account.Copy(1).TimesToday > 0, 300), "no result request");
            Assert.Equal(5, DataManager.Instance.fbDataSelf.copyInfo(1).State);
            Assert.Equal(5, account.Copy(1).Star);
            Assert.True(MainCity.Run(() => PlayerManager.GetInstance().PlayerGold == coins + 10, 300), "no reward");
            // The server counts the win in today's task data (DS_3): the daily task MissionBase 4 is done.
            Assert.True(MainCity.Run(() => (int)TaskDataProvider.Instance.GetValue("DS_3") == won + 1, 300), "DS_3 " + TaskDataProvider.Instance.GetValue("DS_3"));
            Assert.True(MainCity.Run(() => TaskManager.Instance.FindTaskByID(4).State == TaskState.complish, 300), "task 4 " + TaskManager.Instance.FindTaskByID(4).State);
            // The win gives copy 1's player experience (DungeonSchedule GainPlayerExp 60): the player
            // rises a level with 30 over, and the result window's level-up shows it; its click closes it.
            Assert.Equal(level + 1, account.Player.Level);
            Assert.Equal(30, account.Player.Exp);
            Assert.True(MainCity.WaitFor("LeveUpWindow", 1500), "no level-up; windows: " + MainCity.Do("windows"));
            // The result window shows the coins paid and the player's level.
            Assert.Contains("text=\"+10\"", MainCity.Do("show " + MainCity.CT + "StatementWindow/expViewGold"));
            Assert.Contains("text=\"" + (level + 1) + "\"", MainCity.Do("show " + MainCity.CT + "StatementWindow/expViewLv"));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "LeveUpWindow/Lab_hideLvat").Contains("text=\"" + (level + 1) + "\""), 100), MainCity.Do("show " + MainCity.CT + "LeveUpWindow"));
            MainCity.Click("LeveUpWindow");
            Assert.True(MainCity.Run(() => !MainCity.IsOpen("LeveUpWindow"), 100), "the level-up stays");
            // The three stars won type their goals' words (Dictionary 240725-240727) onto their labels.
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "StatementWindow/goals/2").Contains("text=\"Win with no hero fallen\""), 300), MainCity.Do("show " + MainCity.CT + "StatementWindow/goals"));
            // Leaving the battle (BattleSetWindow's quit) goes back to the main city, whose level and
            // experience bar show the new level, also after a new login.
            SceneManager.GetInstance().loadScene("Main", null, true);
            Assert.True(MainCity.WaitFor("MainWindow", 1500), "no main city; windows: " + MainCity.Do("windows"));
            MainCity.LogInAgain();
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "MainWindow/m_PlayerView/lvLabel").Contains("text=\"" + (level + 1) + "\""), 300), MainCity.Do("show " + MainCity.CT + "MainWindow/m_PlayerView"));
            Assert.Contains("text=\"30\"", MainCity.Do("show " + MainCity.CT + "MainWindow/m_PlayerView/expLabel"));
            // The other tests play the player at the level and experience it had.
            lock (MainCity.Server.Accounts)
            {
                account.Player.Level = level;
                account.Player.Exp = exp;
                HeroToolkit.SetPlayerAttribute(GameServer.Server.PlayerAttribute(account, (int)com.elvitix.mo.message.PlayerAttType.player_lv), true);
                HeroToolkit.SetPlayerAttribute(GameServer.Server.PlayerAttribute(account, (int)com.elvitix.mo.message.PlayerAttType.player_exp), true);
            }
            LeveUpWindow.init();
            // The other tests play a new player: copy 1 not won, copy 2 locked.
            account.Copies.Remove(1);
            account.Copies.Remove(2);
            DataManager.Instance.fbDataSelf.setFbState(GameServer.Server.CopyStates(account));
        }
    
        [Fact]
        public void ACopyWonAgainFromTheMapInTheSameRunShowsItsWinAgain()
        {
            // Copy 1 won, then entered again from the campaign map: the second win is shown as a
            // win too (the result's win view with its goals), not as a loss.
            GameServer.Account account = EnterCopy1();
            int times = account.Copy(1).TimesToday;
            MainCity.Story();
            Assert.True(MainCity.Run(() => account.Copy(1).TimesToday == times + 1, 1500), "the first fight was not won");
            SceneManager.GetInstance().loadScene("Main", null, true);
            MainCity.Click("MainWindow/m_Town/Campaign");
            MainCity.Click("FightFBWindow/scrollPage/itemMount/Chapter1(Clone)/normal/1/FBItem(Clone)/bossPass/bossOpenIcon");
            MainCity.Click("FightFBViewWindow/fightBtn");
            const string slot = "ChooseHeroWindow/Scroll/m_Grid/A1#Tank/";
            Assert.True(MainCity.WaitFor(slot.TrimEnd('/'), 300), MainCity.Do("windows"));
            MainCity.Run(() => false, 100);
            if (MainCity.IsOpen(slot + "Toggle_False")) MainCity.Click(slot + "Toggle_False");
            // taken out and put back, the Knight is chosen again (its model back on stage) and fights
            MainCity.Click(slot + "Toggle_True");
            MainCity.Click(slot + "Toggle_False");
            Assert.True(MainCity.Run(() => MainCity.IsOpen(slot + "Toggle_True") && MainCity.IsOpen("ChooseHeroWindow/m_ModelRoot/chose_1"), 100), MainCity.Do("show " + MainCity.CT + "ChooseHeroWindow"));
            MainCity.Click("ChooseHeroWindow/m_FightButton");
            Assert.True(MainCity.Run(() => account.Copy(1).TimesToday == times + 2, 1500), "the second fight was not won");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "StatementWindow/goals/2").Contains("text=\"Win with no hero fallen\""), 300), MainCity.Do("show " + MainCity.CT + "StatementWindow"));
            Assert.False(MainCity.IsOpen("StatementWindow/failView"));
            Assert.DoesNotMatch("failView(BackBt|UpBt|RedPoint)", MainCity.Do("show " + MainCity.CT + "StatementWindow"));
            SceneManager.GetInstance().loadScene("Main", null, true);
            Assert.True(MainCity.WaitFor("MainWindow", 1500), "no main city; windows: " + MainCity.Do("windows"));
            account.Copies.Remove(1);
            account.Copies.Remove(2);
            DataManager.Instance.fbDataSelf.setFbState(GameServer.Server.CopyStates(account));
        }

        [Fact]
        public void AMonsterCastsItsSkillAndAutoFightsHeroesCastByThemselves()
        {
            // Copy 2's goblins (MonsterGroup 2, ai 1): each has its ending skill (Monster's ending
            // level 1, HeroBase 101's battle skill 401) and fills its energy hitting.
            MainCity.Enter();
            GameServer.Account account = MainCity.Server.Accounts.All().Find(a => a.Player.NickName == MainCity.PlayerName);
            account.Copy(2);
            DataManager.Instance.fbDataSelf.currInstanceID = (MyInt)2;
            HeroManager.GetInstance().bag.Clear();
            HeroManager.GetInstance().bag.Add(1);
            GGameLogic.reqEnterBattle();
            Assert.True(MainCity.WaitFor("BattleWindow", 600), "no battle; windows: " + MainCity.Do("windows"));
            MainCity.Story();
            ActorDummy hero = HeroManager.GetInstance().m_HeroList[0];
            // Auto-fight on: the heroes' base AI (sBaseAI 1) casts the hero's skill once its energy is full.
            // Its toggle shows under its bit (FunctionOpen 582), and lights as it turns on.
            MainCity.Click("BattleWindow/mAutoFight");
            Assert.True(BattleSceneManager.m_bAutoFight);
            Assert.True(MainCity.IsOpen("BattleWindow/mAutoFight/on"));
            Assert.True(MainCity.Run(() => hero.currentSkillIndex == SkillManager.ULTIMATESKILLINDEX, 600), "the hero did not cast; energy " + (float)hero.m_ActorData.GetMp());
            // The monsters' AI (MonsterAI 1) casts a goblin's skill once its energy is full.
            Assert.True(MainCity.Run(() => MonsterManager.GetInstance().m_MonsterList.Exists(m => m.currentSkillIndex == SkillManager.ULTIMATESKILLINDEX), 900), "no monster cast");
            Assert.True(MainCity.Run(() => BattleSceneManager.GetInstance().IsBattleFinished(), 1500), "the fight did not end");
            MainCity.Click("BattleWindow/mAutoFight");
            SceneManager.GetInstance().loadScene("Main", null, true);
            Assert.True(MainCity.WaitFor("MainWindow", 1500), "no main city; windows: " + MainCity.Do("windows"));
            account.Copies.Remove(2);
            DataManager.Instance.fbDataSelf.setFbState(GameServer.Server.CopyStates(account));
        }

        [Fact]
        public void InAnArenaFightTheSkillButtonFillsWithTheRoomsEnergyAndItsCastStrikesTheRivalForTwoBlows()
        {
            MainCity.Enter();
            GameServer.Account account = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            int point = (int)com.elvitix.mo.message.PlayerAttType.player_arena_point;
            // a practice against the nearest in points, a rival of the hero's level: a fight long
            // enough for four blows of a tenth of the hero's force, each giving 25 energy
            GameServer.Account rival;
            long held, mine;
            int level = account.Heroes[1].Level;
            lock (MainCity.Server.Accounts)
            {
                System.Collections.Generic.List<GameServer.Account> others = MainCity.Server.Accounts.Others();
                others.Sort((a, b) => a.Currency(point) != b.Currency(point) ? b.Currency(point).CompareTo(a.Currency(point)) : a.Player.Pid.CompareTo(b.Player.Pid));
                rival = others[0];
                held = rival.Currency(point);
                mine = account.Currency(point);
                rival.Currencies[point] = held + 20;
                account.Currencies[point] = held + 20;
                account.Heroes[1].Level = rival.Heroes[1].Level;
            }
            int blow = System.Math.Max(1, GameServer.Server.HeroForce(account, account.Heroes[1]) / 10);
            try
            {
                // a point-race fatigue kept on the device today (no record yet to tell it) shows as the arena opens
                RecordManager.Instance.mPlayerData.SetString(PlayerManager.GetInstance().mGuid + "." + PlayerManager.GetInstance().mName + ".ArenaTiredState", MoDateUtil.Now.Date + ",1");
                MainCity.Click("MainWindow/m_Town/Arena");
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ArenaWindow/m_TxtUserName").Contains(MainCity.PlayerName), 600) && MainCity.IsOpen("ArenaWindow/mTransTired"));
                MainCity.Click("ArenaWindow/m_BtnNormalFight");
                MainCity.Click("ArenaLineUpWindow/heroes/grid/HERO1");
                MainCity.Click("ArenaLineUpWindow/ok");
                // the fight's clock counts down from the point race's fight time (ConstDefinition 287: 30 seconds)
                string clock = MainCity.CT + "BattleWindow/arenaLayout/clockLb";
                Assert.True(MainCity.Run(() => MainCity.Do("show " + clock).Contains("text=\"00:30\""), 6000), MainCity.Do("windows") + MainCity.Do("show " + clock));
                // the room's energy fills the hero's button and lights it
                string skill = "BattleWindow/skillItemMount/0/UI_BattleSkillItem(Clone)";
                Assert.True(MainCity.Run(() => UICamera.FindPath(MainCity.CT + skill) != null && UICamera.FindPath(MainCity.CT + skill).GetComponent<UnityEngine.BoxCollider>().enabled, 6000),
                    MainCity.Do("windows") + MainCity.Do("show " + MainCity.CT + "BattleWindow/skillItemMount/0"));
                float elapsed = (WindowManager.Instance.findWindow("BattleWindow") as BattleWindow).GetBattleSecond();
                Assert.True(elapsed >= 1f, "elapsed " + elapsed);
                Assert.Contains(string.Format("text=\"00:{0:00}\"", System.Math.Max(0, 30 - (int)elapsed)), MainCity.Do("show " + clock));
                PVPArenaBattleCtrl fight = PVPArenaBattleCtrl.GetPVPInstance();
                ActorData hero = fight.mAList[0].GetActorData(), theirs = fight.mBList[0].GetActorData();
                Assert.Equal(100f, (float)hero.GetMp());
                Assert.True(UICamera.FindPath(MainCity.CT + skill).GetComponent<SkillButton>().dot[0].gameObject.activeSelf);
                // its tap (or the skill guide's) asks the cast: played on the hero's next turn, it
                // spends the energy and takes two blows off the rival at once
                float before = theirs.GetHp();
                Assert.Equal("clicked " + MainCity.CT + skill, UICamera.Execute("click " + MainCity.CT + skill));
                Assert.True(MainCity.Run(() =>
                {
                    if (hero.GetMp() >= 100) before = theirs.GetHp();
                    return hero.GetMp() < 100;
                }, 600), "no cast");
                Assert.Equal(0f, (float)hero.GetMp());
                Assert.Equal(System.Math.Max(0, before - 2 * blow), (float)theirs.GetHp());
                Assert.False(UICamera.FindPath(MainCity.CT + skill).GetComponent<UnityEngine.BoxCollider>().enabled);
                Assert.True(MainCity.WaitFor("ArenaSummaryWindow", 3000), MainCity.Do("windows"));
                MainCity.Click("ArenaSummaryWindow/back");
                MainCity.Click("ArenaWindow/DefaultCloseButton");
                Assert.True(MainCity.WaitFor("MainWindow", 600), MainCity.Do("windows"));
            }
            finally
            {
                lock (MainCity.Server.Accounts)
                {
                    rival.Currencies[point] = held;
                    account.Currencies[point] = mine;
                    account.Heroes[1].Level = level;
                }
            }
        }

        [Fact]
        public void TheBattlesSettingButtonPausesTheFightAndItsSettingsTakeEffectOrLeaveTheFight()
        {
            GameServer.Account account = EnterCopy1();
            MainCity.Story();
            // The setting button pauses the fight and opens the settings over it.
            const string setting = MainCity.CT + "BattleWindow/settingBt";
            Assert.Equal("clicked " + setting, MainCity.Do("click " + setting));
            Assert.True(MainCity.WaitFor("BattleSetWindow", 300), "no settings; windows: " + MainCity.Do("windows"));
            Assert.Equal(0f, UnityEngine.Time.timeScale);
            // Sound off: no effect sounds (ids from 100) play; the setting is kept as the fight goes on.
            MainCity.Click("BattleSetWindow/_ButtonSound");
            Assert.False(GConfig.bPlaySound);
            Assert.Null(AudioSystem.Instance.play(AudioSystem.MaxMusicId));
            // The window's close (its "go on") resumes the fight.
            MainCity.Click("BattleSetWindow/DefaultCloseButton");
            Assert.True(MainCity.Run(() => !MainCity.IsOpen("BattleSetWindow"), 100), "the settings stay");
            Assert.Equal(1f, UnityEngine.Time.timeScale);
            Assert.Equal(0, UnityEngine.PlayerPrefs.GetInt("Setting.Sound", 1));
            // Paused again, sound back on, the player leaves the fight (message 90) for the city, nothing paid.
            Assert.Equal("clicked " + setting, MainCity.Do("click " + setting));
            MainCity.Click("BattleSetWindow/_ButtonSound");
            MainCity.Click("BattleSetWindow/_ButtonBack");
            const string yes = "UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer/m_BtnGrid/btn1";
            Assert.True(MainCity.Run(() => UICamera.FindPath(yes) != null, 100), MainCity.Do("windows"));
            MainCity.Run(() => false, 100);
            Assert.Equal("clicked " + yes, MainCity.Do("click " + yes));
            Assert.True(MainCity.WaitFor("MainWindow", 1500), "no main city; windows: " + MainCity.Do("windows"));
            Assert.False(MainCity.IsOpen("BattleSetWindow"));
            Assert.Equal(1f, UnityEngine.Time.timeScale);
            Assert.Equal(1, UnityEngine.PlayerPrefs.GetInt("Setting.Sound", 0));
            Assert.Equal(0, account.Copy(1).TimesToday);
        }

        [Fact]
        public void ANewPlayerFightsThePrologueWithLentHeroesAndHasTheirOwnBackAfterIt()
        {
            // MainCity's entry fought the prologue with the heroes its object lends (2 and 3), to its end story
            MainCity.Enter();
            Assert.Equal(new[] { 2, 3 }, MainCity.PrologueHeroes.OrderBy(id => id));
            Assert.Contains("The goblins are beaten", MainCity.PrologueEnd);
            Assert.False(GConfig.is_local_story_fb);
            // then (GGameLogic.exitStartScene) the player's own heroes, level and auto-fight bit are back
            GameServer.Account account = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            Assert.Contains(1, HeroManager.GetInstance().heroDict.Keys);
            Assert.All(HeroManager.GetInstance().heroDict, hero => Assert.Equal(account.Heroes[hero.Key].Level, hero.Value.level));
            Assert.Equal(account.Player.Level, (int)PlayerManager.GetInstance().level);
            Assert.True(PlayerManager.GetInstance().HasAnyFunc((uint)Function.FUNC_AUTO_MIDGROUP));
        }

        [Fact]
        public void TheGuideFinishedOnTheFirstEntryToTheCityIsNotShownAgainAfterANewLogin()
        {
            // MainCity's entry played guide 800: its click on the campaign closed it, and the
            // client told the server the step reached.
            MainCity.Enter();
            GameServer.Account account = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            Assert.False(GuideSystem.Instance.isGuiding());
            Assert.True(MainCity.Run(() => account.Player.GuideStep >= 1, 300), "the guide's step was not saved");
            // logged in again (the login starts the guide over), the step comes back from the server
            MainCity.LogInAgain();
            MainCity.Run(() => false, 100);
            Assert.False(MainCity.IsOpen("GuideWindow"));
            Assert.Equal(account.Player.GuideStep, GuideSystem.Instance.GuideProgress);
        }

        [Fact]
        public void AStoryDialogOpensAsCopy1sFightBeginsAndIsClickedThroughToTheFight()
        {
            GameServer.Account account = EnterCopy1();
            // copy 1 not won: its story (TableSitcomTrigger 1) holds the fight, the city's windows hidden
            const string talk = "UI_Root/WinRoot/CT1/SitcomDilalogWindow";
            System.Func<string> shown = () => UICamera.FindPath(talk) != null && UICamera.FindPath(talk).activeInHierarchy ? MainCity.Do("show " + talk) : "";
            Assert.True(MainCity.Run(() => shown() != "", 900), "no dialog; windows: " + MainCity.Do("windows"));
            Assert.False(BattleSceneManager.GetInstance().IsFighting());
            Assert.False(MainCity.IsOpen("BattleWindow"));
            // the battle's start trigger, asked while the story plays, plays nothing and leaves the story's end to begin the fight
            Assert.False(SitcomSystem.Instance.BattleTrigger(SitcomSystem.BattleTriggerType.Start));
            // the story's bars came down over the top and bottom of the screen first (a tenth of it each)
            SitcomMaskWindow bars = UICamera.FindPath("UI_Root/WinRoot/CT1/SitcomMaskWindow").GetComponent<SitcomMaskWindow>();
            Assert.Equal((int)((UILayout.DesignHeight + 8) * 0.1f + 1f), bars.tSp.height);
            Assert.Equal(bars.tSp.height, bars.bSp.height);
            // a click shows the line whole, the next goes on to the next line, and so to the end
            MainCity.Do("click " + talk);
            Assert.Contains("text=\"Slimes have come down from the hills. Drive them back!\"", shown());
            Assert.Contains("text=\"Captain\"", shown());
            Assert.Contains("chooseDlg (inactive)", shown());
            MainCity.Do("click " + talk);
            Assert.True(MainCity.Run(() => shown().Contains("Knight"), 30), shown());
            MainCity.Do("click " + talk);
            Assert.Contains("text=\"Leave them to me.\"", shown());
            MainCity.Do("click " + talk);
            // the fight goes on to its result
            Assert.True(MainCity.Run(() => BattleSceneManager.GetInstance().IsFighting(), 300), "the fight did not go on");
            Assert.True(MainCity.IsOpen("BattleWindow"));
            Assert.True(MainCity.Run(() => UICamera.FindPath("UI_Root/WinRoot/CT1/SitcomMaskWindow") == null, 10), "the bars stay");
            Assert.True(MainCity.Run(() => BattleSceneManager.GetInstance().IsBattleFinished(), 900), "the fight did not end");
            Assert.True(MainCity.Run(() => account.Copy(1).TimesToday > 0, 300), "no result request");
            SceneManager.GetInstance().loadScene("Main", null, true);
            Assert.True(MainCity.WaitFor("MainWindow", 1500), "no main city; windows: " + MainCity.Do("windows"));
            // Copy 1 won, its view replays the story: the dialog plays with no fight, then the city
            // comes back to the copy's view.
            MainCity.Click("MainWindow/m_Town/Campaign");
            const string copy1 = "FightFBWindow/scrollPage/itemMount/Chapter1(Clone)/normal/1/FBItem(Clone)/bossPass/bossOpenIcon";
            Assert.True(MainCity.WaitFor(copy1, 600), MainCity.Do("windows"));
            MainCity.Click(copy1);
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "FightFBViewWindow/name").Contains("text=\"Stage 1-1\""), 100), MainCity.Do("show " + MainCity.CT + "FightFBViewWindow/name"));
            Assert.Contains("text=\"Each fight costs 1 energy", MainCity.Do("show " + MainCity.CT + "FightFBViewWindow/costMoneyText"));
            // Its enemies tab lists the copy's monster shown (DungeonSchedule 57-59: the slimes' model),
            // previewed as the view opens and again on a tap.
            Assert.Equal(101, UICamera.FindPath(MainCity.CT + "FightFBViewWindow/enemies/0/item").GetComponent<EnmeyItem>().monsterId);
            MainCity.Click("FightFBViewWindow/enemies/0/item");
            Assert.True(MainCity.WaitFor("FightFBViewWindow/modeltrans/101", 100), MainCity.Do("show " + MainCity.CT + "FightFBViewWindow/modeltrans"));
            MainCity.Click("FightFBViewWindow/sitcomReview");
            Assert.True(MainCity.Run(() => shown().Contains("text=\"Captain\""), 900), "no replay; windows: " + MainCity.Do("windows"));
            Assert.False(MainCity.IsOpen("BattleWindow"));
            // its Stop asks (MsgConfig 96); answered yes, the replay stops
            MainCity.Do("click UI_Root/WinRoot/CT1/SitcomMainWindow/iconStop");
            Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer").Contains("Stop the story's replay?"), 300));
            Assert.Equal("clicked UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer/m_BtnGrid/btn1", MainCity.Do("click UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer/m_BtnGrid/btn1"));
            Assert.True(MainCity.WaitFor("FightFBViewWindow", 1500), "not back to the copy; windows: " + MainCity.Do("windows"));
            Assert.False(DataManager.Instance.fbDataSelf.zfIsOnlyWatchSitcom);
            MainCity.Click("FightFBViewWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 1500), "no main city; windows: " + MainCity.Do("windows"));
            // The other tests play a new player: copy 1 not won, copy 2 locked.
            account.Copies.Remove(1);
            account.Copies.Remove(2);
            DataManager.Instance.fbDataSelf.setFbState(GameServer.Server.CopyStates(account));
        }
    

        [Fact]
        public void AnEliteCopyIsFoughtFromTheEliteMapAndItsDailyCountIsResetForItsPrice()
        {
            MainCity.Enter();
            GameServer.Account account = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            // The map's elite button (Function.HangUpModel_ProfessionMap, opened by FunctionOpen 581)
            // shows chapter 1's elite copies in place of its normal ones.
            const string map = "FightFBWindow/scrollPage/itemMount/Chapter1(Clone)/normal/";
            MainCity.Click("MainWindow/m_Town/Campaign");
            MainCity.Click("FightFBWindow/bt_profess");
            Assert.True(MainCity.Run(() => MainCity.IsOpen(map + "1001") && !MainCity.IsOpen(map + "1"), 300), MainCity.Do("show " + MainCity.CT + "FightFBWindow/scrollPage"));
            MainCity.Click(map + "1001/FBItem(Clone)/bossPass/bossOpenIcon");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "FightFBViewWindow/name").Contains("text=\"Elite 1-1\""), 100), MainCity.Do("show " + MainCity.CT + "FightFBViewWindow"));
            // It is fought and won as the normal copies are, one of its three fights a day.
            DataManager.Instance.fbDataSelf.currInstanceID = (MyInt)1001;
            HeroManager.GetInstance().bag.Clear();
            HeroManager.GetInstance().bag.Add(1);
            GGameLogic.reqEnterBattle();
            Assert.True(MainCity.WaitFor("BattleWindow", 600), "no battle; windows: " + MainCity.Do("windows"));
            MainCity.Story();
            Assert.True(MainCity.Run(() => BattleSceneManager.GetInstance().IsBattleFinished(), 900), "the fight did not end");
            Assert.True(DataManager.Instance.m_BattleResultData.m_IsWin);
            Assert.True(MainCity.Run(() => account.Copy(1001).TimesToday == 1, 300), "no result request");
            SceneManager.GetInstance().loadScene("Main", null, true);
            Assert.True(MainCity.WaitFor("MainWindow", 1500), "no main city; windows: " + MainCity.Do("windows"));
            // Its three fights spent, its fight button offers a reset of the day's count (MsgConfig
            // 5064) for the first reset's price (ConstDefinition 59: 10 diamonds), one of the VIP
            // level's resets (VipBase copyResetNum).
            account.Copy(1001).TimesToday = 3;
            DataManager.Instance.fbDataSelf.copyInfo(1001).todayCount = 3;
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_diamond, 100);
            long diamonds = account.Currency((int)com.elvitix.mo.message.PlayerAttType.player_diamond);
            MainCity.Click("MainWindow/m_Town/Campaign");
            MainCity.Click("FightFBWindow/bt_profess");
            MainCity.Click(map + "1001/FBItem(Clone)/bossPass/bossOpenIcon");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "FightFBViewWindow/moneyTable").Contains("text=\"Fights left today: 0\""), 100), MainCity.Do("show " + MainCity.CT + "FightFBViewWindow"));
            MainCity.Click("FightFBViewWindow/fightBtn");
            const string dialog = "UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer/";
            Assert.True(MainCity.Run(() => MainCity.Do("show " + dialog + "m_LabelTextContent").Contains("Reset them for 10 diamonds?"), 100), MainCity.Do("show " + dialog));
            Assert.Equal("clicked " + dialog + "m_BtnGrid/btn1", MainCity.Do("click " + dialog + "m_BtnGrid/btn1"));
            Assert.True(MainCity.Run(() => account.Copy(1001).TimesToday == 0, 300), "not reset");
            Assert.Equal(diamonds - 10, account.Currency((int)com.elvitix.mo.message.PlayerAttType.player_diamond));
            Assert.True(MainCity.Run(() => PlayerManager.GetInstance().PlayerRealMoney == diamonds - 10, 100), "diamonds " + PlayerManager.GetInstance().PlayerRealMoney);
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "FightFBViewWindow/moneyTable").Contains("text=\"Fights left today: 3\""), 100), MainCity.Do("show " + MainCity.CT + "FightFBViewWindow/moneyTable"));
            // VIP level 0 has one reset a day (VipBase copyResetNum): none is left.
            Assert.Equal(0, DataManager.Instance.fbDataSelf.getRefresgRest(1001));
            MainCity.Click("FightFBViewWindow/DefaultCloseButton");
            MainCity.Click("FightFBWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 1500), "no main city; windows: " + MainCity.Do("windows"));
        }

        [Fact]
        public void TheMapsSweepButtonListsTheWonCopiesAndSweepsOneWithItsRewards()
        {
            MainCity.Enter();
            GameServer.Account account = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            account.Copy(1).Star = 5;
            DataManager.Instance.fbDataSelf.setFbState(GameServer.Server.CopyStates(account));
            // the map's sweep button (HangUpOperation.MopUp, FunctionOpen 13) lists the won copy with its rewards,
            // and the copies' lineup (a new player's hero 1 after its first fight) a hero a slot
            System.Collections.Generic.List<int> team = HeroManager.GetInstance().CopyTeam, kept = new System.Collections.Generic.List<int>(team);
            team.Clear();
            team.Add(1);
            MainCity.Click("MainWindow/m_Town/Campaign");
            MainCity.Click("FightFBWindow/btn_mopsUp");
            Assert.True(MainCity.WaitFor("MoopingUpWindow/Scroll/mGrid/B_1", 300), MainCity.Do("windows"));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "MoopingUpWindow/Scroll/mGrid/B_1").Contains("sprite=item_iron_ore"), 100), MainCity.Do("show " + MainCity.CT + "MoopingUpWindow/Scroll/mGrid/B_1"));
            // chosen, the copy is swept for its runs left today (one, after nine) through CSSweep: a ticket and
            // its energy a run, its two Iron Ores shown counted up in the reward row
            int level = account.Player.Level, exp = account.Player.Exp, ores = account.Count(502);
            GameServer.Reward tickets = new GameServer.Reward(account);
            tickets.Item(512, System.Math.Max(0, 2 - account.Count(512)));
            TaskManager.PutReward(tickets.Message, false, null, "test");
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_energy, 20);
            int left = account.Count(512);
            account.Copy(1).TimesToday = 9;
            DataManager.Instance.fbDataSelf.copyInfo(1).todayCount = 9;
            MainCity.Click("MoopingUpWindow/Scroll/mGrid/B_1");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "MoopingUpWindow/mMoppingUpBt").Contains("text=\"Sweep 1 times\""), 100), MainCity.Do("show " + MainCity.CT + "MoopingUpWindow"));
            MainCity.Click("MoopingUpWindow/mMoppingUpBt");
            Assert.True(MainCity.Run(() => account.Copy(1).TimesToday == 10, 300), "no sweep");
            Assert.Equal(left - 1, account.Count(512));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "MoopingUpWindow/mRewardRoot").Contains((ores + 2) + "/2"), 300), MainCity.Do("show " + MainCity.CT + "MoopingUpWindow/mRewardRoot"));
            MainCity.Run(() => MainCity.IsOpen("LeveUpWindow"), 100);
            if (MainCity.IsOpen("LeveUpWindow")) MainCity.Click("LeveUpWindow");
            // a hero's tap shows the hero's info
            MainCity.Click("MoopingUpWindow/heroes/0");
            Assert.True(MainCity.WaitFor("HeroInfoWindow", 300), MainCity.Do("windows"));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "HeroInfoWindow").Contains("HeroNameLb text=\"Knight\""), 100), MainCity.Do("show " + MainCity.CT + "HeroInfoWindow"));
            MainCity.Click("HeroInfoWindow/DefaultCloseButton");
            MainCity.Click("MoopingUpWindow/DefaultCloseButton");
            MainCity.Click("FightFBWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 1500), MainCity.Do("windows"));
            lock (MainCity.Server.Accounts)
            {
                account.Player.Level = level;
                account.Player.Exp = exp;
                HeroToolkit.SetPlayerAttribute(GameServer.Server.PlayerAttribute(account, (int)com.elvitix.mo.message.PlayerAttType.player_lv), true);
                HeroToolkit.SetPlayerAttribute(GameServer.Server.PlayerAttribute(account, (int)com.elvitix.mo.message.PlayerAttType.player_exp), true);
            }
            LeveUpWindow.init();
            team.Clear();
            team.AddRange(kept);
            account.Copies.Remove(1);
            DataManager.Instance.fbDataSelf.setFbState(GameServer.Server.CopyStates(account));
        }

        [Fact]
        public void TheComboPanelShowsAKillStreaksRatingAndItsFullBallStrikesWithTheGodSword()
        {
            MainCity.Enter();
            // artifact 2 (a pet, as the artifact shop sells it) held and carried into copy 2 (two goblins)
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            me.Copy(2);
            bool lent = !me.Artifacts.ContainsKey(2);
            GameServer.Artifact pet = new GameServer.Artifact { Id = 2 };
            lock (MainCity.Server.Accounts) me.Artifacts[2] = pet;
            PetManager.GetInstance().AddArtifact(GameServer.Server.ArtifactMessage(pet));
            int carried = PetManager.GetInstance().CarriedHeroPetID;
            PetManager.GetInstance().CarriedHeroPetID = 2;
            try
            {
                DataManager.Instance.fbDataSelf.currInstanceID = (MyInt)2;
                HeroManager.GetInstance().bag.Clear();
                HeroManager.GetInstance().bag.Add(1);
                GGameLogic.reqEnterBattle();
                Assert.True(MainCity.WaitFor("BattleWindow", 600), "no battle; windows: " + MainCity.Do("windows"));
                ComboData combo = DataManager.Instance.comboData;
                // the kills of the fights before (the prologue's at least) are not counted on into this one's streak
                Assert.Equal(0, combo.mKillerNum);
                MainCity.Story();
                Assert.NotNull(PetManager.GetInstance().hero);
                // the ball (FunctionOpen 15) fills by play, a skill's cast and a kill each half of it (ConstDefinition 45 against
                // 56): the hero's skill tapped once ready and the first goblin felled, BeheadSystem shows it full (isBall) while
                // the other stands, and its tap strikes with the god sword
                ActorDummy hero = HeroManager.GetInstance().m_HeroList[0];
                string skill = MainCity.CT + "BattleWindow/skillItemMount/0/UI_BattleSkillItem(Clone)";
                Assert.True(MainCity.Run(() => hero.IsSkillReady(), 900), "energy " + (float)hero.m_ActorData.GetMp());
                Assert.Equal("clicked " + skill, MainCity.Do("click " + skill));
                Assert.True(MainCity.Run(() => combo.isBall, 1500), "ball " + combo.ballValue);
                Assert.NotEmpty(MonsterManager.GetInstance().Monsters);
                Assert.Equal("clicked " + MainCity.CT + "BattleWindow/comboItem/ball", MainCity.Do("click " + MainCity.CT + "BattleWindow/comboItem/ball"));
                Assert.True(combo.ballValue == 0f, "after the tap " + combo.ballValue);
                // three kills in a row (MonsterDummy counts them as mKillerNum) pop the streak's rating over the panel
                combo.mKillerNum = 3;
                combo.addHeroEvaluate(ComboData.EvaluateType.LianSha);
                Assert.True(MainCity.Run(() => UICamera.FindPath(MainCity.CT + "BattleWindow/comboItem/LianSha3(Clone)") != null, 300), MainCity.Do("show " + MainCity.CT + "BattleWindow/comboItem"));
                Assert.True(MainCity.Run(() => BattleSceneManager.GetInstance().IsBattleFinished(), 1500), "the fight did not end");
            }
            finally
            {
                // the later tests fight without the pet, as a new player (as the artifact shop's test leaves it)
                PetManager.GetInstance().CarriedHeroPetID = carried;
                if (lent)
                {
                    MainCity.TakeArtifact2Back(me);
                }
                SceneManager.GetInstance().loadScene("Main", null, true);
                me.Copies.Remove(2);
                DataManager.Instance.fbDataSelf.setFbState(GameServer.Server.CopyStates(me));
            }
            Assert.True(MainCity.WaitFor("MainWindow", 1500), "no main city; windows: " + MainCity.Do("windows"));
        }
    }
}
