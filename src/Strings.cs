using System;
using System.Collections;
using System.Text;
using com.elvitix.core.expression;
using ElviTix.TableUtility;
using expression.fundation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// Texts of the game: dictionary texts by id, templates whose `...` parts are names or expressions
/// filled from a pool of values (UIParamsPool by default), number lists written as text, times,
/// and small JSON helpers. One shared ExpressionBuilder evaluates the expressions of the texts.
/// </summary>
public static class Strings
{
    static ExpressionBuilder builder;

    /// <summary>
    /// The shared expression builder; names it does not declare are looked up in UIParamsPool.
    /// </summary>
    public static ExpressionBuilder Instance
    {
        get
        {
            if (builder == null)
            {
                builder = new ExpressionBuilder();
                builder.setExternalVars(UIParamsPool.Instance);
            }
            return builder;
        }
    }
    public static ExpressionBuilder DisplayNamespace { get { return Instance; } }
    public static ExpressionBuilder m_parser { get { return Instance; } }
    public static ExpressionBuilder Evaluator { get { return Instance; } }
    public static ExpressionBuilder GlobalNamespace { get { return Instance; } }
    public static ExpressionBuilder expressionBuilder { get { return Instance; } }

    /// <summary>
    /// Text of the Dictionary row with this id; the id itself when there is no such row. Values
    /// given as "name=value" are declared in UIParamsPool and the text's `...` parts filled.
    /// </summary>
    public static string LookUpDictionary(this int id, params string[] values)
    {
        Dictionary row = TableManager.GetInstance().GetData<Dictionary>(id);
        string text = row == null ? id.ToString() : row.Column1;
        if (values == null || values.Length == 0)
            return text;
        foreach (string kv in values)
        {
            int eq = kv.IndexOf('=');
            if (eq > 0)
                UIParamsPool.Instance.Declare(kv.Substring(0, eq), kv.Substring(eq + 1));
        }
        return GetComplateString(text, '`', '`', UIParamsPool.Instance);
    }

    /// <summary>
    /// Text of a dictionary id that a table holds as text (a name column); text that is not an id
    /// is the text itself.
    /// </summary>
    public static string LookUpDictionary(string id, params string[] values)
    {
        int n;
        return int.TryParse(id, out n) ? LookUpDictionary(n, values) : id;
    }

    /// <summary>
    /// Texts of the dictionary ids, in their order.
    /// </summary>
    public static string[] LookUpGroupDictionary(int[] ids)
    {
        string[] texts = new string[ids.Length];
        for (int i = 0; i < ids.Length; i++)
            texts[i] = LookUpDictionary(ids[i]);
        return texts;
    }

    /// <summary>
    /// The value of a whole text read as one expression (such as title?"a":"b"), after the
    /// values given as "name=value" are declared in UIParamsPool; the text itself when it is none.
    /// </summary>
    public static string DecodeString(string text, params string[] values)
    {
        foreach (string kv in values)
        {
            int eq = kv.IndexOf('=');
            if (eq > 0)
                UIParamsPool.Instance.Declare(kv.Substring(0, eq), kv.Substring(eq + 1));
        }
        return Evaluate(text, UIParamsPool.Instance, null);
    }

    /// <summary>
    /// The arguments of a text that the server sends as one string, separated by commas; none
    /// for an empty string.
    /// </summary>
    public static string[] DeserializeStr(string text)
    {
        return string.IsNullOrEmpty(text) ? new string[0] : text.Split(',');
    }

    /// <summary>
    /// The text with its `...` parts filled: the pairs given (name, value, ...) are declared in
    /// UIParamsPool first.
    /// </summary>
    public static string DefaultComplateStr(this string text, params object[] pairs)
    {
        for (int i = 0; i + 1 < pairs.Length; i += 2)
            UIParamsPool.Instance.Declare(Convert.ToString(pairs[i]), Convert.ToString(pairs[i + 1]));
        return GetComplateString(text, '`', '`', UIParamsPool.Instance);
    }

    /// <summary>
    /// The text with each part between open and close replaced by its value: a name of the pool,
    /// or an expression whose names come from the pool.
    /// </summary>
    public static string GetComplateString(string text, char open, char close, ReferencePool pool)
    {
        return Complete(text, open, close, pool, null);
    }

    /// <summary>
    /// As GetComplateString, with the names declared in the shared builder (Instance).
    /// </summary>
    public static string GetComplateStrWithBuilder(this string text, char open = '`', char close = '`')
    {
        return Complete(text, open, close, null, Instance);
    }

    static string Complete(string text, char open, char close, ReferencePool pool, ExpressionBuilder shared)
    {
        if (string.IsNullOrEmpty(text))
            return text ?? string.Empty;
        StringBuilder sb = new StringBuilder();
        int at = 0;
        while (true)
        {
            int s = text.IndexOf(open, at);
            int e = s < 0 ? -1 : text.IndexOf(close, s + 1);
            if (e < 0)
                break;
            sb.Append(text, at, s - at);
            sb.Append(Evaluate(text.Substring(s + 1, e - s - 1), pool, shared));
            at = e + 1;
        }
        sb.Append(text, at, text.Length - at);
        return sb.ToString();
    }

    static string Evaluate(string expr, ReferencePool pool, ExpressionBuilder shared)
    {
        if (pool != null && pool.IsReference(expr))
            return Convert.ToString(pool.GetValue(expr));
        // a custom entry (TaskDataProvider.DeclareCustom, as a TimeData) is readable, though not declared
        object custom = pool != null ? pool.GetValue(expr) : null;
        if (custom != null)
            return Convert.ToString(custom);
        try
        {
            ExpressionBuilder b = shared;
            if (b == null)
            {
                b = new ExpressionBuilder();
                b.setExternalVars(new PoolVariables(pool));
            }
            ExpressionTree tree = b.buildExpressionTree(expr);
            object value = tree == null ? null : tree.getValue();
            return value == null ? expr : Convert.ToString(value);
        }
        catch (Exception)
        {
            return expr;
        }
    }

    // A pool of names seen as the variables of an expression.
    class PoolVariables : ExpressionBuilder.IVariablePool
    {
        ReferencePool pool;
        public PoolVariables(ReferencePool p) { pool = p; }
        public bool isVarDeclared(string name) { return pool != null && pool.IsReference(name); }
        public object getVarValue(string name) { return isVarDeclared(name) ? pool.GetValue(name) : null; }
    }

    // Numbers written as "1,2,3" (also ';' or '|' between them); false when one is not a number.
    public static bool ParseArray(string text, out int[] values)
    {
        values = new int[0];
        if (string.IsNullOrEmpty(text))
            return false;
        string[] items = text.Split(new char[] { ',', ';', '|' }, StringSplitOptions.RemoveEmptyEntries);
        int[] result = new int[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            if (!int.TryParse(items[i].Trim(), out result[i]))
                return false;
        }
        values = result;
        return true;
    }

    public static bool IsEmpty(string text)
    {
        return string.IsNullOrEmpty(text) || text.Trim().Length == 0;
    }

    // "hh:mm:ss" of a number of seconds (no hours part under an hour: "mm:ss").
    public static string FormatTime(float seconds)
    {
        TimeSpan t = TimeSpan.FromSeconds(Math.Max(0, seconds));
        int hours = (int)t.TotalHours;
        return hours > 0 ? string.Format("{0:D2}:{1:D2}:{2:D2}", hours, t.Minutes, t.Seconds) : string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);
    }

    // A number of seconds in words of days, hours, minutes (and seconds).
    public static string FormatNatureTime(double seconds, bool skipZero, bool withSeconds)
    {
        TimeSpan t = TimeSpan.FromSeconds(Math.Max(0, seconds));
        StringBuilder sb = new StringBuilder();
        if (t.Days > 0 || !skipZero) sb.Append(t.Days).Append("d");
        if (t.Hours > 0 || !skipZero) sb.Append(t.Hours).Append("h");
        if (t.Minutes > 0 || !skipZero) sb.Append(t.Minutes).Append("m");
        if (withSeconds && (t.Seconds > 0 || !skipZero || sb.Length == 0)) sb.Append(t.Seconds).Append("s");
        return sb.ToString();
    }

    // The text cut to max characters, ending with tail when it was cut.
    public static string WrapString(string text, int max, string tail)
    {
        if (string.IsNullOrEmpty(text) || text.Length <= max)
            return text;
        return text.Substring(0, max) + tail;
    }

    // A number in Chinese numerals (up to 99); upper chooses the financial forms.
    public static string ChineseNumber(int n, bool upper)
    {
        string digits = upper ? "零壹贰叁肆伍陆柒捌玖" : "零一二三四五六七八九";
        string ten = upper ? "拾" : "十";
        if (n < 0 || n > 99) return n.ToString();
        if (n < 10) return digits[n].ToString();
        string s = (n / 10 == 1 ? "" : digits[n / 10].ToString()) + ten;
        return n % 10 == 0 ? s : s + digits[n % 10];
    }

    // JSON of name, value pairs.
    public static string KV2Json(bool indented, params object[] pairs)
    {
        JObject json = new JObject();
        for (int i = 0; i + 1 < pairs.Length; i += 2)
            json[Convert.ToString(pairs[i])] = pairs[i + 1] == null ? JValue.CreateNull() : JToken.FromObject(pairs[i + 1]);
        return json.ToString(indented ? Formatting.Indented : Formatting.None);
    }

    public static string KeyValues2Json(IDictionary values, bool indented)
    {
        return JsonConvert.SerializeObject(values, indented ? Formatting.Indented : Formatting.None);
    }

    public static string DescriptObject(object value)
    {
        return JsonConvert.SerializeObject(value);
    }
}
