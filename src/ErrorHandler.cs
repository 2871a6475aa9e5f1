/*
 * Reacts to packets whose header carries a server result code: Handle logs the code and flag, then
 * by code either reconnects a socket session directly or shows a numbered message whose button
 * callback restarts, relogs, resends, reconnects or resets send state. A static set of message
 * IDs, shared by every caller, marks requests that must not be resent when the server reports its
 * receive buffer full; AddNoResend and RemoveNoResend edit it and ShouldResend reads it. The
 * callbacks act only when they receive index 3 and always return true.
 */
using System;
using LuaInterface;
using com.elvitix.mo.message;
using System.Collections.Generic;
using UModule.Net;

public class ErrorHandler : IPacketHandler
{
    /// <summary>
    /// Created lazily by AddNoResend; while it is null no message ID is excluded from resending.
    /// </summary>
    static System.Collections.Generic.HashSet<int> s_noResend;

    /// <summary>
    /// Returns true unless the ID was added: with an absent or empty set every ID yields true, and
    /// after AddNoResend(X), ShouldResend(X) is false until RemoveNoResend(X).
    /// </summary>
    public static bool ShouldResend(MessageID mid)
    {
        if (s_noResend == null)
            return true;
        return !s_noResend.Contains((int)mid);
    }

    public static void AddNoResend(MessageID mid)
    {
        if (s_noResend == null)
            s_noResend = new HashSet<int>();
        // HashSet ignores duplicates, so adding the same ID twice needs only one removal.
        s_noResend.Add((int)mid);
    }

    public static void RemoveNoResend(MessageID mid)
    {
        if (s_noResend != null)
            s_noResend.Remove((int)mid);
    }

	#region IPacketHandler Members

	public Int32 GetOpcode()
	{
		return 0;
	}

    public void Handle(Packet packet)
    {
        LogManager.GetInstance().LogError("ErrorHandler. retCode: " + (ErrorType)packet.headInfo.m_retCode + ", flag: " + packet.headInfo.m_flag);

        //Result Code
        int retCode = packet.headInfo.m_retCode;
        // Code 0 does nothing beyond the log above; any code not listed falls to the default,
        // which shows message 100 with the raw code in its text.
        switch (retCode)
        {
            case 0: //成功
                break;
            case (int)ErrorType.E_RC_SERVER_RECV_BUFFER_FULL: //系统繁忙
                // With no last sent message nothing is shown; otherwise the same membership test
                // as ShouldResend picks between resending silently with false and asking via
                // message 101, whose callback resends with true.
                if (NetworkManager.Instance.lastSendMsg != null)
                {
                    if (s_noResend != null && s_noResend.Contains((int)NetworkManager.Instance.lastSendMsg.mid))
                    {
                        // 某些协议允许中途退出游戏，所以不需要重发
                        GGameLogic.reSend(false);
                    }
                    else
                    {
                        MsgCenter.ShowMessage(new MsgCenter.MsgListTrigger(101, OnReSend, string.Empty));
                    }
                }
                break;
            case (int)ErrorType.E_RC_SERVER_LOGOUT: //重新登录
                MsgCenter.ShowMessage(102, OnReLogin, string.Empty);
                break;
            case (int)ErrorType.E_RC_SERVER_NOT_READY:  //服务器稍后再试
                MsgCenter.ShowMessage(103, OnReMain, string.Empty);
                break;
            case (int)ErrorType.E_RC_SERVER_DISCONNECT:
                MsgCenter.ShowMessage(new MsgCenter.MsgListTrigger(110, OnReconnct));
                break;
            case (int)ErrorType.E_RC_SERVER_TCP_TOKEN_INVALID:  //战斗失效
            case (int)ErrorType.E_RC_SERVER_KICKOUT:
                {
                    LogManager.GetInstance().LogError("TCP Token Invalid, Reconnect.");
                    WindowActor.Instance.InterruptRedirection();

                    // Only the flag picks the session: for BATTLE or LOGIC the unsent packets are
                    // collected, then that socket is dropped and reconnected, in that order; any
                    // other flag stops after the log and the redirection interrupt.
                    if (packet.headInfo.m_flag == (int)SessionType.BATTLE)
                    {
                        NetworkManager.Instance.CollectNotSendPacket(SESSION_TYPE.BATTLE);
                        NetworkManager.Instance.DisconnectSocketServer(SESSION_TYPE.BATTLE);
                        NetworkManager.Instance.TryConnectToSocketServer(SESSION_TYPE.BATTLE);
                    }
                    else if (packet.headInfo.m_flag == (int)SessionType.LOGIC)
                    {
                        NetworkManager.Instance.CollectNotSendPacket(SESSION_TYPE.LOGIC);
                        NetworkManager.Instance.DisconnectSocketServer(SESSION_TYPE.LOGIC);
                        NetworkManager.Instance.TryConnectToSocketServer(SESSION_TYPE.LOGIC);
                    }
                    break;
                }
            case (int)ErrorType.E_RC_SERVER_RELOGIN:
            case (int)ErrorType.E_RC_PLAYER_TOKEN_INVALID:
                // Both codes share message 104, and the HasMessage check keeps a second copy from
                // being queued while one is already up.
                if (!MsgCenter.HasMessage(104))
                    MsgCenter.ShowMessage(new MsgCenter.MsgListTrigger(104, OnReLogin, string.Empty));
                break;
            case (int)ErrorType.E_RC_PLAYER_NOT_INIT:
            case (int)ErrorType.E_RC_PLAYER_CHAT_UNPERMITTED:
            case (int)ErrorType.E_RC_PLAYER_MAX_COUNT:
                MsgCenter.ShowMessage(105, OnReMain, string.Empty);
                break;
            case (int)ErrorType.E_RC_MAP_NOT_FOUND:
                MsgCenter.ShowMessage(106, OnReMain, string.Empty);
                break;
            case (int)ErrorType.E_RC_ORDER_SERIAL_NO_MISMATCH:
                MsgCenter.ShowMessage(new MsgCenter.MsgListTrigger(109, OnResetSocketSendState, string.Empty));
                break;
            default:
                MsgCenter.ShowMessage(100, OnReMain, "retCode=" + retCode);
                break;
        }
    }

    private bool OnReSend(int index)
    {
        if (index == 3)
            GGameLogic.reSend(true);

        return true;
    }

    private bool OnReMain(int index)
    {
        if (index == 3)
            GGameLogic.reMain();

        return true;
    }

    private bool OnReLogin(int index)
    {
        if (index == 3)
            GGameLogic.reLogin();

        return true;
    }

    /// <summary>
    /// Resets only sockets that exist and report isNetOk false, so a working session is left
    /// connected while the other is rebuilt.
    /// </summary>
    private bool OnReconnct(int index)
    {
        if (index == 3)
        {
            SocketObject battleSo = NetworkManager.Instance.GetSocketServer(SESSION_TYPE.BATTLE);
            if (battleSo != null && !battleSo.isNetOk())
            {
                battleSo.ResetConnect();
            }

            SocketObject logicSo = NetworkManager.Instance.GetSocketServer(SESSION_TYPE.LOGIC);
            if (logicSo != null && !logicSo.isNetOk())
            {
                logicSo.ResetConnect();
            }
        }

        return true;
    }

    private bool OnResetSocketSendState(int index)
    {
        if (index == 3)
            GGameLogic.resetSocketSendState();

        return true;
    }

    #endregion
}
