/*
 * Shows a guild machine-beast entry button that stays hidden until the boss's open time is close.
 * On Start it either binds to the guild's beast data right away or waits for the guild load and
 * create events. It then follows that data through its change notifications. A repeating timer
 * every 0.3 seconds shows a countdown and stops once the boss is open and an effect is playing.
 * The entry hides again when the boss ends or when the local player leaves the guild, and
 * OnDestroy removes every listener it added.
 */
using ElviTix.Sociaty;
using System;
using UnityEngine;
using UModule.Net;
using com.elvitix.mo.message;

public class MachineBeastEntry : MonoBehaviour
{
    public UILabel mTxtLeftTime;
    public ButtonAgent mBtnBoss;
    public Transform mTransEffRoot;

    private SociatyMachineBeast m_sociatyBeastInfo;
    private Effect m_bossOpenEffect;

    /// <summary>
    /// Static, so it is shared by every instance; the click handler resets it to false.
    /// </summary>
    public static bool NeedShow = false;
    public MapChildrenTrans mMapChild;

    private void Start()
    {
        // Starts hidden; only UpdateBossOpenTime makes the entry visible.
        gameObject.SetActive(false);
        // If guild data is not loaded yet, wait for it to load or be created. If it is loaded but
        // the player has no guild, wait only for a load. Otherwise bind now.
        if (SociatyManager.sInstance.mLoadStatus == eLoadSociatyInfoStatus.None)
        {
            SociatyManager.sInstance.AddEventListener(SociatyLoadGangEvent, GangEvent.load_my_gang);
            SociatyManager.sInstance.AddEventListener(SociatyCreateGangEvent, GangEvent.create_gang);
        }
        else if (SociatyManager.sInstance.mSociatyInfo == null)
        {
            SociatyManager.sInstance.AddEventListener(SociatyLoadGangEvent, GangEvent.load_my_gang);
        }
        else
        {
            InitInfo();
        }

        mBtnBoss.onClickDelegate = BtnBoss_Click;
        SociatyManager.sInstance.AddEventListener(SociatyMemberQuitEvent, GangEvent.quit_member);
    }

    private void Update()
    {
    }

    void SociatyLoadGangEvent(GangEvent evt, object obj, params object[] args)
    {
        // The null check on m_sociatyBeastInfo keeps a repeated load event from subscribing
        // DataChange twice.
        if (m_sociatyBeastInfo == null && SociatyManager.sInstance.mSociatyInfo != null)
        {
            m_sociatyBeastInfo = SociatyManager.sInstance.mSociatyInfo.mSociatyBeast;
            if (m_sociatyBeastInfo == null)
            {
                // Creates empty beast data on the shared guild info so there is an object to
                // subscribe to before the server fills it.
                SociatyManager.sInstance.mSociatyInfo.mSociatyBeast = new SociatyMachineBeast();
                m_sociatyBeastInfo = SociatyManager.sInstance.mSociatyInfo.mSociatyBeast;
            }
            m_sociatyBeastInfo.onDataChange += DataChange;
        }
    }

    void SociatyCreateGangEvent(GangEvent evt, object obj, params object[] args)
    {
        InitInfo();
    }

    void SociatyMemberQuitEvent(GangEvent evt, object obj, params object[] args)
    {
        // Reacts only when the member who quit is the local player.
        GangMember member = args[0] as GangMember;
        if (member.guid == PlayerManager.GetInstance().mGuid)
        {
            CancelInvoke("UpdateBossOpenTime");
            m_sociatyBeastInfo = null;
            gameObject.SetActive(false);
        }
    }

    void DataChange(DataChangeType msg, System.Object param = null)
    {
        // Unity's overloaded equality treats a destroyed object as null, so notifications that
        // arrive after destruction are ignored.
        if (null == gameObject)
        {
            return;
        }
        switch (msg)
        {
            case DataChangeType.bossEnd:
                if (null != m_bossOpenEffect)
                {
                    m_bossOpenEffect.stop();
                    m_bossOpenEffect = null;
                }
                CancelInvoke("UpdateBossOpenTime");
                gameObject.SetActive(false);
                break;
            case DataChangeType.getBoss:
                // A zero mFirstOpenTime means no open time is known, so the entry stays hidden
                // instead of polling.
                if (m_sociatyBeastInfo.mFirstOpenTime != 0)
                {
                    // Runs the first tick at once, then every 0.3 seconds.
                    InvokeRepeating("UpdateBossOpenTime", 0, 0.3f);
                }
                else
                {
                    gameObject.SetActive(false);
                }
                break;
            case DataChangeType.setBoss:
                InvokeRepeating("UpdateBossOpenTime", 0, 0.3f);
                break;
            case DataChangeType.bossOpen:
                // The countdown is no longer needed once the boss is open; the effect is created
                // only if it is not already playing.
                CancelInvoke("UpdateBossOpenTime");
                if (null == m_bossOpenEffect)
                {
                    m_bossOpenEffect = EffectManager.sInstance.play(1228, null, mTransEffRoot.gameObject);
                }
                mTxtLeftTime.gameObject.SetActive(false);
                break;
        }

    }

    void OnDestroy()
    {
        // Unsubscribing stops the manager and the beast data from calling back into a destroyed
        // component.
        if (SociatyManager.sInstance != null)
        {
            SociatyManager.sInstance.RemoveEventListener(SociatyMemberQuitEvent, GangEvent.quit_member);
            SociatyManager.sInstance.RemoveEventListener(SociatyLoadGangEvent, GangEvent.load_my_gang);
            SociatyManager.sInstance.RemoveEventListener(SociatyCreateGangEvent, GangEvent.create_gang);
        }
        if (null != m_sociatyBeastInfo)
        {
            m_sociatyBeastInfo.onDataChange -= DataChange;
        }
    }

    void InitInfo()
    {
        // Requires mSociatyInfo to be non-null; Start calls this only in that case.
        m_sociatyBeastInfo = SociatyManager.sInstance.mSociatyInfo.mSociatyBeast;
        if (m_sociatyBeastInfo == null)
        {
            SociatyManager.sInstance.mSociatyInfo.mSociatyBeast = new SociatyMachineBeast();
            m_sociatyBeastInfo = SociatyManager.sInstance.mSociatyInfo.mSociatyBeast;
            m_sociatyBeastInfo.onDataChange += DataChange;
        }
        else
        {
            m_sociatyBeastInfo.onDataChange += DataChange;
            if (m_sociatyBeastInfo.mFirstOpenTime != 0)
            {
                InvokeRepeating("UpdateBossOpenTime", 0, 0.3f);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }

    void UpdateBossOpenTime()
    {
        // When there is no data or no open time, the entry is hidden.
        if (m_sociatyBeastInfo != null && m_sociatyBeastInfo.mFirstOpenTime != 0)
        {
            DateTime now = MoDateUtil.ServerTimeNow;
            // Shows the entry once server time plus a configured number of minutes reaches
            // mOpenTime. For example, with 30 minutes and an open time of 20:00, it appears at
            // 19:30.
            if (now.AddMinutes(MainToolkit.ConstInteger(99)) >= m_sociatyBeastInfo.mOpenTime)
            {
                if (gameObject.activeSelf == false)
                {
                    gameObject.SetActive(true);
                    // Remap runs only when the entry first turns visible, not on every tick.
                    mMapChild.Remap();
                }
                if (m_sociatyBeastInfo.mOpenTime > now)//没开才显示
                {
                    TimeSpan span = m_sociatyBeastInfo.mOpenTime - now;
                    mTxtLeftTime.gameObject.SetActive(true);
                    // A span of 1 h 5 min 3 s is shown as the looked-up prefix followed by
                    // "01:05:03".
                    mTxtLeftTime.mText = Strings.LookUpDictionary(240537) + string.Format("{0:00}:{1:00}:{2:00}", span.Hours, span.Minutes, span.Seconds);
                }
                else if (m_sociatyBeastInfo.mSociatyBoss != null)//boss开了
                {
                    if (null == m_bossOpenEffect)
                    {
                        m_bossOpenEffect = EffectManager.sInstance.play(1228, null, mTransEffRoot.gameObject);
                    }
                    mTxtLeftTime.gameObject.SetActive(false);
                    CancelInvoke("UpdateBossOpenTime");
                }
            }

        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void BtnBoss_Click(GameObject go)
    {
        if (m_sociatyBeastInfo != null)
        {
            NeedShow = false;
            // Sends a boss query to the chat server and expects an SCGetGBoss reply.
            PacketDistributed pkt = PacketDistributed.CreatePacket(MessageID.CSGetGBoss);
            CSGetGBoss cs = pkt as CSGetGBoss;
            MainToolkit.sInstance.Request(cs, MessageID.SCGetGBoss, NetworkManager.ServerType.Chat);
        }
    }

    public static void SyncPlayerGangInfoCallback(int err, object param)
    {
        // A zero err is treated as success, which triggers a reload of guild data.
        if (err == 0)
        {
            SociatyManager.sInstance.PrepareSociatyDatas( true );
        }
    }

}
