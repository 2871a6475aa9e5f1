/// <summary>
/// A cursor over an input's text: m_Cur is the cursor, m_Start..m_End the line it is on;
/// MoveSelector moves it by characters, MoveSelectorLine by lines (keeping the column).
/// </summary>
public class InputReader
{
    public string m_Content = string.Empty;
    int cur;

    public int m_Cur
    {
        get { return cur; }
        set { cur = Clamp(value, 0, Length); }
    }

    int Length { get { return m_Content == null ? 0 : m_Content.Length; } }

    // Start of the cursor's line.
    public int m_Start
    {
        get
        {
            if (m_Content == null || cur == 0) return 0;
            int nl = m_Content.LastIndexOf('\n', cur - 1);
            return nl + 1;
        }
    }

    // End of the cursor's line (its length when it is the last line).
    public int m_End
    {
        get
        {
            if (m_Content == null) return 0;
            int nl = m_Content.IndexOf('\n', cur);
            return nl < 0 ? Length : nl;
        }
    }

    // Moves the cursor by step characters; wrap lets it go round the ends of the text.
    public void MoveSelector(int step, bool wrap)
    {
        int next = cur + step;
        if (wrap && Length > 0)
            next = ((next % (Length + 1)) + Length + 1) % (Length + 1);
        m_Cur = next;
    }

    // Moves the cursor by step lines, keeping its column where the line is long enough.
    public void MoveSelectorLine(int step, bool wrap)
    {
        int column = cur - m_Start;
        for (int i = 0; i < System.Math.Abs(step); i++)
        {
            if (step > 0)
            {
                if (m_End >= Length) { if (wrap) cur = 0; else break; }
                else cur = m_End + 1;
            }
            else
            {
                if (m_Start == 0) { if (wrap) cur = Length; else break; }
                else cur = m_Start - 1;
            }
            cur = System.Math.Min(m_Start + column, m_End);
        }
    }

    static int Clamp(int v, int min, int max)
    {
        return v < min ? min : (v > max ? max : v);
    }
}
