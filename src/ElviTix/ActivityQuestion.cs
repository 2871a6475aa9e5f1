using System;
using Newtonsoft.Json.Linq;

namespace ElviTix
{
namespace TableUtility
{
public class ActivityQuestion : TableBase
{
    private int m_Right;
    private int[] m_Wrongs = new int[4];

    public int Right{ get { return m_Right; } }
    public int[] Wrongs{ get { return m_Wrongs; } }
    // The question under the names the answer window uses: its id, the answers with the right one
    // first (the wrong ones that are set follow), and the question text id (column 3, read when
    // the row has it).
    private int m_Content;
    public int ID{ get { return DropID; } }
    public int Content{ get { return m_Content; } }
    public int[] Ans
    {
        get
        {
            System.Collections.Generic.List<int> ans = new System.Collections.Generic.List<int>();
            ans.Add(m_Right);
            foreach (int w in m_Wrongs)
                if (w != 0) ans.Add(w);
            return ans.ToArray();
        }
    }

    /// <summary>
    /// 重写TableBase的初始化函数。
    /// </summary>
    public override void init(string[] ds)
    {
        base.init(ds);
        int.TryParse(ds[1], out m_Right);
        int wrongsCount = ds[2].Split(new char[]{','}).Length;
       // Exactly four wrong answers are kept. Example: "2,5" gives [2,5,0,0].
       for(int i = 0; i < 4; i++){
            if(i < wrongsCount){
                int.TryParse(ds[2].Split(new char[]{','})[i], out m_Wrongs[i]);
            }else{
                m_Wrongs[i] = 0;
            }
        }
        if (ds.Length > 3)
            int.TryParse(ds[3], out m_Content);
    }
}
}
}
