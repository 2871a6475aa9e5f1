using System;
using System.Collections.Generic;
using com.elvitix.core.expression;
using ElviTix.TableUtility;
using expression.fundation;
using Xunit;

namespace Program.Tests
{
    /// <summary>Tables and the expression engine (part data).</summary>
    public class DataTests
    {
        static object Eval(ExpressionBuilder b, string text)
        {
            ExpressionTree tree = b.buildExpressionTree(text);
            Assert.NotNull(tree);
            return tree.getValue();
        }

        [Fact]
        public void ExpressionIsParsedAndEvaluated()
        {
            ExpressionBuilder b = new ExpressionBuilder();
            b.declare("lv", 10);
            b.declare("rate", 1.5f);
            Assert.Equal(17, Eval(b, "lv + 2 * 3 + -(2 - 3)"));
            Assert.Equal(16.5f, Eval(b, "lv * rate + 1.5f"));
            Assert.Equal("high", Eval(b, "lv >= 10 && !(lv == 11) ? \"high\" : \"low\""));
            Assert.Equal(3, Eval(b, "lv % 7"));
            Assert.Equal("b", Eval(b, "lv in (5: \"a\", 10: \"b\", \"c\")"));
            Assert.Equal(12, Eval(b, "x = lv; x += 2; x"));
            // Xor on a non-number runs each side once.
            Assert.Equal(1, Eval(b, "n = 0; (n += 1) ^ true; n"));
        }

        [Fact]
        public void ExpressionErrorsAreReported()
        {
            ExpressionBuilder b = new ExpressionBuilder();
            // An unclosed bracket or a missing operand is no tree at all.
            Assert.Null(b.buildExpressionTree("(1 + 2"));
            Assert.Null(b.buildExpressionTree("1 +"));
            // Text has no minus.
            Assert.Throws<Exception>(() => b.buildExpressionTree("\"a\" - 1").getValue());
            Assert.Equal("a1", Eval(b, "\"a\" + 1"));
        }
    
        class Pool : ReferencePool
        {
            public Dictionary<string, object> values = new Dictionary<string, object>();
            public object GetValue(string name) { object v; return values.TryGetValue(name, out v) ? v : null; }
            public bool IsReference(string name) { return values.ContainsKey(name); }
        }

        [Fact]
        public void ConditionFormulaReadsItsReferences()
        {
            // Task and unlock conditions are EpsTree formulas whose names come from a pool.
            EpsTree tree = ExpressionManager.GetExpression("lv >= 10 && (stars + 1) * 2 > 6 ? 1 : 0");
            Pool pool = new Pool();
            pool.values["lv"] = 12;
            pool.values["stars"] = 3;
            tree.UseReference(pool);
            Assert.Equal(1, tree.Value);
            List<string> names = new List<string>();
            tree.GetReferences(names);
            Assert.Equal(new[] { "lv", "stars" }, names.ToArray());
            pool.values["stars"] = 1;
            Assert.Equal(0, tree.Value);
            // A name the pool does not know counts as 0; without a pool a name is only text.
            EpsTree vip = ExpressionManager.GetExpression("vip > 0");
            Assert.Equal(1, vip.Value);
            vip.UseReference(pool);
            Assert.Equal(0, vip.Value);
            // Chained conditionals group to the right: at level 25 the first branch is taken.
            EpsTree tiers = ExpressionManager.GetExpression("lv > 20 ? 3 : lv > 10 ? 2 : 1");
            tiers.UseReference(pool);
            pool.values["lv"] = 25;
            Assert.Equal(3, tiers.Value);
            // A formula ending in a lone quote is a syntax error: no tree.
            Assert.Null(ExpressionManager.GetExpression("lv == \""));
        }

        [Fact]
        public void TableRowsAreFoundByTheirIdThroughTableManager()
        {
            // Resources/Table/ConstDefinition.txt read by its builder in the started game (its log
            // takes the missing ids): the first cell is the key.
            MainCity.Enter();
            TableManager tables = TableManager.GetInstance();
            ConstDefinition max = tables.GetData<ConstDefinition>(135);
            Assert.Equal(100, max.intValue);
            Assert.Equal(100f, max.floatValue);
            // A device whose locale writes decimals with a comma (de-DE) reads the table's dotted
            // decimals as written: row 150 (the start's roleFarInterval) is 1.5, not 15.
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            try
            {
                System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                string text = UnityEngine.Resources.Load<UnityEngine.TextAsset>("Table/ConstDefinition").text;
                ConstDefinition far = new ConstDefinition();
                far.init(Array.Find(text.Split('\n'), l => l.StartsWith("150\t")).TrimEnd('\r').Split('\t'));
                Assert.Equal(1.5f, far.floatValue);
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
            ConstDefinition partners = (ConstDefinition)tables.GetDataByKey(typeof(ConstDefinition), 173);
            Assert.Equal("10,20,30,40", partners.stringValue);
            Assert.Equal("OK", tables.GetData<Dictionary>(1).text);
            // The '#' line naming the columns is no row (its "#id" would be key 0).
            Assert.Null(tables.GetData<ConstDefinition>(0));
            // A missing id is null, both ways; the pool is built once and then kept.
            Assert.Null(tables.GetData<ConstDefinition>(987654));
            Assert.Null(tables.GetDataByKey(typeof(ConstDefinition), 987654));
            Assert.Same(tables.GetDataPool(typeof(ConstDefinition)), tables.GetDataPool(typeof(ConstDefinition)));
            // A type with no builder has no pool.
            Assert.Null(tables.GetDataPool(typeof(string)));
            Assert.Equal(0, tables.GetPoolSize(typeof(string)));
        }

        [Fact]
        public void StartSetsGameDefinesFromTheConstRows()
        {
            // The start builds the tables and BuildFinished copies the const rows into GameDefines.
            MainCity.Enter();
            Assert.Equal(100, GameDefines.roleMaxLevel);
            Assert.Equal(5 * 60, GameDefines.endlessTowerResetTime);
            Assert.Equal(new[] { 10f, 20f, 30f, 40f }, GameDefines.battlePartnerLevel);
            Assert.Contains(GameDefines.refinedNumber, r => r.Length == 3 && r[0] == 4f && r[2] == 6f);
            // Row 399 read both ways: its int column and its list.
            Assert.Equal(4, GameDefines.vipSpecialFunctionDatabaseIndex);
            Assert.Equal(new[] { 1f, 5f, 10f }, GameDefines.vipSpecialFunctionDatabase);
        }
    }
}
