/*
 * Holds one table row: init reads an int from column 1 and the text of column 2, turning each
 * literal backslash-n pair into a real line break.
 */
using System;
using Newtonsoft.Json.Linq;

namespace ElviTix
{
namespace TableUtility
{
public class ActivityCounter : TableBase
{
    private int m_Function;
    private string m_Text;

    public int Function{ get { return m_Function; } }
    public string Text{ get { return m_Text; } }

    /// <summary>
    /// 重写TableBase的初始化函数。
    /// </summary>
    public override void init(string[] ds)
    {
        base.init(ds);
        int.TryParse(ds[1], out m_Function);
        m_Text = ds[2];
        m_Text = m_Text.Replace("\\n","\n");
    }
}
}
}
