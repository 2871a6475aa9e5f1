using ElviTix.TableUtility;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Program.Tests
{
    /// <summary>Battle rules (part battle) that build today: the AI's strategies and skill damage modifiers.</summary>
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
    
        [Fact]
        public void CampaignCopyLoadsTheBattleWithBothSidesFromTheTables()
        {
            MainCity.Enter();
            // The copy's fight button (FightFBViewWindow.onFight) names the copy, the hero choice
            // (ChooseHeroWindow) the lineup: the new player's hero 1; then the battle is entered.
            DataManager.Instance.fbDataSelf.currInstanceID = (MyInt)1;
            HeroManager.GetInstance().bag.Clear();
            HeroManager.GetInstance().bag.Add(1);
            GGameLogic.reqEnterBattle();
            Assert.True(MainCity.WaitFor("BattleWindow", 600), "no battle; windows: " + MainCity.Do("windows"));
            Assert.IsType<NormalBattleCtrl>(BattleSceneManager.GetInstance());
            // Copy 1's monster group 1: one wave of two monsters of row 1; the lineup's hero 1 on
            // the other side.
            System.Collections.Generic.List<ActorDummy>[] waves = MonsterManager.GetInstance().monsterGroupList;
            Assert.Single(waves);
            Assert.Equal(2, waves[0].Count);
            Assert.All(waves[0], monster => Assert.Equal(1, ((MonsterDummy)monster).tableData.DropID));
            Assert.Single(HeroManager.GetInstance().m_HeroList);
            // Leaving the battle (BattleSetWindow's quit) goes back to the main city.
            SceneManager.GetInstance().loadScene("Main", null, true);
            Assert.True(MainCity.WaitFor("MainWindow", 1500), "no main city; windows: " + MainCity.Do("windows"));
        }
    }
}
