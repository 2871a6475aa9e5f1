/*
 * Keeps the client's copy of gacha draw counters and the free-draw cooldowns for coin and diamond
 * draws as one lazily created singleton. Server attributes arrive through UpdateDrawData, and
 * SyncDrawAttr asks the server for them. Once TickDrawFree(true) registers OnDrawFreeTick with
 * TimeManager, each tick counts the cooldowns down by one and sets or clears the "Draw.Free.Coin"
 * and "Draw.Free.Diam" tips whenever readiness changes. ResetFreeDraw restarts a cooldown after a
 * free draw, and DeleteDrawDatas stops the tick and drops the instance.
 */
using static TipView;
using com.elvitix.mo.message;
using ElviTix;
using ElviTix.TableUtility;
using UnityEngine;

public class DrawDatas
{
    private static DrawDatas s_mrd;

    /// <summary>
    /// Both constants are read as milliseconds and stored as seconds; for example, 300000 becomes
    /// 300.
    /// </summary>
    private DrawDatas ()
    {
        m_free_delta_interval_coin = MainToolkit.ConstInteger(17) * 0.001f; // convert to sec
        m_free_delta_interval_diamond = MainToolkit.ConstInteger(18) * 0.001f;
    }

    /// <summary>
    /// Returns null for no types; otherwise the packet lists each type's id in the order given.
    /// </summary>
    public static CSSyncDrawAtt SyncDrawAttrPacket(params DrawAttType[] param)
    {
        if (param == null || param.Length < 1)
            return null;

        CSSyncDrawAtt p = PacketDistributed.CreatePacket(MessageID.CSSyncDrawAtt) as CSSyncDrawAtt;

        for (int i = 0; i < param.Length; i++)
            p.AddDrawAttIDArray((int)param[i]);

        return p;
    }

    /// <summary>
    /// 到伺服器同步G蛋的數據
    /// </summary>
    public static void SyncDrawAttr(MainToolkit.RecieveNetMsgBrodcast callback,
        params DrawAttType[] param)
    {
        if (param == null || param.Length < 1)
            return;

        CSSyncDrawAtt p = SyncDrawAttrPacket(param);
        MainToolkit.s_net.Request(p, MessageID.SCSyncAttDrawRet, callback);
    }

    public static void DeleteDrawDatas()
    {
        // After this, the next Instance access builds a new object with all counters at zero.
        if (s_mrd != null)
        {
            s_mrd.TickDrawFree(false);
            s_mrd = null;
        }
    }

    public static DrawDatas Instance_ { get { return Instance; } }
    public static DrawDatas GetInstance() { return Instance; }
    public static DrawDatas instance { get { return Instance; } }

    // The draw counters under the names the draw window uses.
    public int m_CoinAllCount { get { return m_coin_draw_count; } }
    public int m_CoinLeft { get { return FreeDrawCount; } }
    public float m_CoinCD { get { return FreeCoinRemain; } }
    public float m_DiamondCD { get { return FreeDiamondRemain; } }
    public bool m_CoinFree { get { return IsFreeCoinReady; } }
    public bool m_DiamondFree { get { return IsFreeDiamondReady; } }

    public static DrawDatas Instance
    {
        get
        {
            if (s_mrd == null)
            {
                s_mrd = new DrawDatas();
            }
            return s_mrd;
        }
    }

    public static void OnDailyReset()
    {
        // Asks for all five draw attributes again and passes no callback.
        SyncDrawAttr(null,
                    DrawAttType.coin_count,
                    DrawAttType.diamond_count,
                    DrawAttType.last_coin_delta_time,
                    DrawAttType.last_diamond_delta_time,
                    DrawAttType.coin_free_count);
    }

    public float FreeIntervalCoin
    {
        get
        {
            return m_free_delta_interval_coin;
        }
    }

    public float FreeIntervalDiamond
    {
        get
        {
            return m_free_delta_interval_diamond;
        }
    }

    /// <summary>
    /// Before registering the tick, it snapshots readiness and brings each tip into line only where
    /// HasTip differs. Passing false just unregisters the tick.
    /// </summary>
    public void TickDrawFree(bool tick)
    {
        if (tick)
        {
            m_b_free_draw_stat_coin = IsFreeCoinReady;
            m_b_free_draw_stat_diam = IsFreeDiamondReady;

            if (m_b_free_draw_stat_coin ^ TipManager.HasTip("Draw.Free.Coin"))
                TipManager.SetTip("Draw.Free.Coin", m_b_free_draw_stat_coin);

            if (m_b_free_draw_stat_diam ^ TipManager.HasTip("Draw.Free.Diam"))
                TipManager.SetTip("Draw.Free.Diam", m_b_free_draw_stat_diam);

            TimeManager.Instance.RegistAffairs("OnDrawFreeTick",
                    OnDrawFreeTick, TimeManager.TimeType.real_time, 1, -1, true);
        }
        else
        {
            TimeManager.Instance.UnRegistAffairs("OnDrawFreeTick");
        }
    }

    /// <summary>
    /// A free coin draw uses one free count and restarts the full cooldown. The tip is removed if
    /// it was shown, and the next tick then sees readiness change to false.
    /// </summary>
    public void ResetFreeDraw(DrawType dt)
    {
        if (dt == DrawType.free_coin)
        {
            m_free_draw_count--;
            m_free_delta_time_coin = m_free_delta_interval_coin;

            if (m_b_free_draw_stat_coin)
                TipManager.RemoveTip("Draw.Free.Coin");
        }
        else if (dt == DrawType.free_diamond)
        {
            m_free_delta_time_diamond = m_free_delta_interval_diamond;

            if (m_b_free_draw_stat_diam)
                TipManager.RemoveTip("Draw.Free.Diam");
        }
    }

    public void UpdateDrawData(AttStruct a)
    {
        if (a == null)
            return;

        switch ((DrawAttType)a.att)
        {
            case DrawAttType.coin_count:
                m_coin_draw_count = a.point;
                break;
            case DrawAttType.coin_free_count:
                m_free_draw_count = a.point;
                break;
            case DrawAttType.diamond_count:
                m_diamond_draw_count = a.point;
                break;
            case DrawAttType.last_coin_delta_time:
                // Point is taken as milliseconds already elapsed and turned into seconds left:
                // with a 300 s interval, 120000 gives 180 s, and anything over 300000 gives 0,
                // which means ready.
                m_free_delta_time_coin = Mathf.Clamp(
                        m_free_delta_interval_coin - a.point * 0.001f, 0, m_free_delta_interval_coin);
                break;
            case DrawAttType.last_diamond_delta_time:
                m_free_delta_time_diamond = Mathf.Clamp(
                        m_free_delta_interval_diamond - a.point / 1000f, 0,
                        m_free_delta_interval_diamond);        
                break;
        }
    }

    public int TotalDrawCount
    {
        get
        {
            return m_coin_draw_count + m_diamond_draw_count;
        }
    }

    public bool IsFreeCoinReady
    {
        get
        {
            // A coin draw needs both a free count left and a finished cooldown; a diamond draw
            // only needs the cooldown.
            return m_free_draw_count > 0 && m_free_delta_time_coin <= 0; 
        }
    }

    public bool IsFreeDiamondReady
    {
        get
        {
            return m_free_delta_time_diamond <= 0;
        }
    }

    public int FreeDrawCount
    {
        get
        {
            return m_free_draw_count;
        }
    }

    public float FreeCoinRemain
    {
        get
        {
            return Mathf.Max(0, m_free_delta_time_coin);
        }
    }

    public float FreeDiamondRemain
    {
        get
        {
            return Mathf.Max(0, m_free_delta_time_diamond);
        }
    }

    private void OnDrawFreeTick()
    {
        // The coin cooldown runs only while free coin draws remain, so it pauses at zero count.
        if (m_free_draw_count > 0 && m_free_delta_time_coin > 0)
            m_free_delta_time_coin--;

        if (m_free_delta_time_diamond > 0)
            m_free_delta_time_diamond--;

        bool b1 = IsFreeCoinReady;
        bool b2 = IsFreeDiamondReady;

        // XOR is true only when readiness differs from the last published state, so the tips are
        // written only on a change.
        if (m_b_free_draw_stat_coin ^ b1)
            OnFreeCoinStatChanged(b1);
        if (m_b_free_draw_stat_diam ^ b2)
            OnFreeDiamStatChanged(b2);
    }

    private void OnFreeCoinStatChanged(bool b)
    {
        m_b_free_draw_stat_coin = b;
        TipManager.SetTip("Draw.Free.Coin", b);
    }

    private void OnFreeDiamStatChanged(bool b)
    {
        m_b_free_draw_stat_diam = b;
        TipManager.SetTip("Draw.Free.Diam", b);
    }

    /// <summary>
    /// Delta times are seconds left until the free draw, and the two stat flags are the readiness
    /// last pushed to the tips.
    /// </summary>
    private int m_free_draw_count = 0;
    private float m_free_delta_time_coin = 0;
    private float m_free_delta_time_diamond = 0;
    private int m_coin_draw_count = 0;
    private int m_diamond_draw_count = 0;
    private float m_free_delta_interval_coin = 0;
    private float m_free_delta_interval_diamond = 0;
    private bool m_b_free_draw_stat_coin = false;
    private bool m_b_free_draw_stat_diam = false;
}
