/*
 * Keeps the guild battle main entry visible only while a battle is running and the player belongs
 * to a guild. Start sets the first state from the battle status and server time, then follows
 * battle start and finish changes and the player's guild quit, create and load events. Every
 * visibility change is followed by mMapChild.Remap(), and OnDestroy removes the same handlers that
 * Start added.
 */
using UnityEngine;
using ElviTix.Sociaty;
using com.elvitix.mo.message;

/// <summary>
/// 公会战主界面类，主界面的数据更新由这个类统一管理
/// </summary>
public class GuildBattleMainEntry : MonoBehaviour
{
    #region 属性

    public MapChildrenTrans mMapChild;
    #endregion

    #region 方法

    // Use this for initialization
    void Start ()
    {
        GuildBattleManager.GetInstance().OnDataChange_e += DataChange;

        // With no battle the entry is hidden whatever the time is.
        if (GuildBattleManager.GetInstance().mStatus == GangBattleStatus.nobattle)
        {
            this.gameObject.SetActive(false);
            mMapChild.Remap();
        }
        else if (MoDateUtil.ServerTimeDefault >= GuildBattleManager.GetInstance().mReadyBeginMs &&
        MoDateUtil.ServerTimeDefault <= GuildBattleManager.GetInstance().mEndMs)
        {
            // Both bounds are inclusive, so at exactly mReadyBeginMs or mEndMs the entry still
            // shows, but only when the guild manager exists and the player has a guild.
            this.gameObject.SetActive(SociatyManager.instance != null && SociatyManager.instance.MyGang != null);
            mMapChild.Remap();
        }
        else
        {
            this.gameObject.SetActive(false);
            mMapChild.Remap();
        }

        // Guild events are followed only if the guild manager exists when Start runs.
        if (SociatyManager.instance != null)
        {
            SociatyManager.instance.AddEventListener(SociatyMemberQuitEvent, GangEvent.quit_member);
            SociatyManager.instance.AddEventListener(SociatyCreateGangEvent, GangEvent.create_gang);
            SociatyManager.instance.AddEventListener(SociatyLoadGangEvent, GangEvent.load_my_gang);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// 数据变化触发
    /// </summary>
    private void DataChange(GuildBattleManager.StatusChangeType type, object param = null)
    {
        switch (type)
        {
            case GuildBattleManager.StatusChangeType.startBattle:
                this.gameObject.SetActive(SociatyManager.instance != null && SociatyManager.instance.MyGang != null);
                mMapChild.Remap();
                break;
            case GuildBattleManager.StatusChangeType.finished:
                this.gameObject.SetActive(false);
                mMapChild.Remap();
                break;
        }
    }

    void OnDestroy()
    {
        // GetInstanceWithoutInit is checked first so that destroying this object does not create
        // the battle manager just to unsubscribe.
        if (GuildBattleManager.GetInstanceWithoutInit() != null)
        {
            GuildBattleManager.GetInstance().OnDataChange_e -= DataChange;
        }

        if (SociatyManager.instance != null)
        {
            SociatyManager.instance.RemoveEventListener(SociatyMemberQuitEvent, GangEvent.quit_member);
            SociatyManager.instance.RemoveEventListener(SociatyLoadGangEvent, GangEvent.load_my_gang);
            SociatyManager.instance.RemoveEventListener(SociatyCreateGangEvent, GangEvent.create_gang);
        }
    }

    /// <summary>
    /// 成员退出公会触发
    /// </summary>
    private void SociatyMemberQuitEvent(GangEvent type, object mine, params object[] args)
    {
        GangMember leaveMember = args[0] as GangMember;

        // Another member leaving changes nothing; only the local player's own quit hides the
        // entry.
        if (leaveMember.memberID == PlayerManager.GetInstance().roleId)
        {
            this.gameObject.SetActive(false);
            mMapChild.Remap();
            return;
        }

    }

    /// <summary>
    /// 加载公会触發
    /// </summary>
    private void SociatyLoadGangEvent(GangEvent type, object mine, params object[] args)
    {
        // After a guild is loaded or created, visibility follows the battle manager's
        // mIsAciveInBattle flag rather than the time window used in Start.
        this.gameObject.SetActive(GuildBattleManager.GetInstance().mIsAciveInBattle);
        mMapChild.Remap();
    }

    /// <summary>
    /// 创建公会触發
    /// </summary>
    private void SociatyCreateGangEvent(GangEvent type, object mine, params object[] args)
    {
        this.gameObject.SetActive(GuildBattleManager.GetInstance().mIsAciveInBattle);
        mMapChild.Remap();
    }
}
#endregion
