/*
 * Applies the server's reply to a friend operation (opcode 10902) to the shared chat data held by
 * DataManager. On a zero result, the action code picks one ChatData update that receives the
 * reply's friendInfo. For joinGang, only a fixed message is shown and no data changes, and an
 * action outside the listed cases is ignored. Any non-zero result is itself handed to MsgCenter as
 * the message to show.
 */
using com.elvitix.mo.message;
using UModule.Net;

public class SCAddFriendRetHandler : IPacketHandler
{
    private static int reserved;
    public int GetOpcode()
    {
        return 10902;
    }

    public void Handle(Packet packet)
    {
        SCOperateFriendRet message;
        ChatData chatData;
        chatData = DataManager.Instance.chatData;
        message = packet.message as SCOperateFriendRet;
        if (message.result == 0)
        {
            switch ((friendActionCode) message.action)
            {
                case friendActionCode.@add:
                    chatData.addFriend(message.friendInfo);
                    break;
                case friendActionCode.delete:
                    chatData.delFriend(message.friendInfo);
                    break;
                case friendActionCode.black:
                    chatData.addBlack(message.friendInfo);
                    break;
                case friendActionCode.delBlack:
                    chatData.delBlack(message.friendInfo);
                    break;
                case friendActionCode.stateChange:
                    chatData.setContacter(message.friendInfo);
                    break;
                case friendActionCode.joinGang:
                    MsgCenter.ShowMessage(0x85, new string[0]);
                    break;
            }
        }
        else
        {
            MsgCenter.ShowMessageIgnoreSame(message.result, new string[0]);
        }
    }
}
