/*
 * Syncs the player's biography progress from the server. On success, it applies the attribute
 * changes and then matches each entry to the local biography with the same id. It logs and skips
 * any id with no local match, and overwrites every field of the ones it finds. On failure, it logs
 * and shows the return code. It always forwards the reply to MessageMgr.
 */
using com.elvitix.mo.message;
using System.Collections.Generic;
using UModule.Net;

public class SCBiographySyncRetHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 10142;
    }

    public void Handle(Packet pPacket)
    {
        SCBiographySyncRet rsp = pPacket.Body as SCBiographySyncRet;
        if (rsp.retCode == 0)
        {
            // Attributes are applied before the biography entries are copied.
            for (int i = 0; i < rsp.attrs.Count; ++i)
            {
                HeroToolkit.SetPlayerAttribute(rsp.attrs[i], false, "同步人物传记");
            }
            int biogInfoSize = rsp.biogInfoCount;
            for (int i = 0; i < biogInfoSize; i++)
            {
                BiographyInfo bInfo = rsp.GetBiogInfoList(i);
                BiographyData bData = DataManager.PlayerInstance.biographyData;
                BiographyData.Biography bio = DataManager.PlayerInstance.biographyData.getById(bInfo.biogId);
                if (bio == null)
                {
                    LogManager.GetInstance().LogError("not find local Biography id=" + bInfo.biogId);
                    continue;
                }
                else
                {
                    // Integer flags become booleans: zero is false and any other value is true.
                    bio.isOpen = (bInfo.isOpen == 0) ? false : true;
                    bio.progress = bInfo.progress;
                    bio.curStage = bInfo.curStage;
                    // finishedList is replaced with the server's list on every sync.
                    bio.finishedList.Clear();
                    bio.finishedList.AddRange(bInfo.finishedList);
                    bio.isDig = (bInfo.isDig == 0) ? false : true;
                    bio.isReward = (bInfo.isReward == 0) ? false : true;
                    bio.isFirst = bInfo.First != 0;
                    // The fb state bytes are converted to an int list first, so setFbState, called
                    // next with the biography's id, runs after the new states are in place.
                    bio.fbStates = MainToolkit.ByteToIntList(bInfo.fbStates.ToByteArray() , false);
                    BiographyManager.GetInstance().setFbState(bio.id);
                    // The chapter, reward and dig flags arrive as byte strings and are converted
                    // to bool lists.
                    bio.chapterFlags = MainToolkit.ByteToBoolList(bInfo.chapterFlags.ToByteArray());
                    bio.rewardFlags = MainToolkit.ByteToBoolList(bInfo.rewardFlags.ToByteArray());
                    bio.digFlags = MainToolkit.ByteToBoolList(bInfo.digFlags.ToByteArray());
                    bio.digCount = bInfo.digCount;
                    bio.digTime = bInfo.digTime;
                    // Dig count, dig time and score are copied as plain values and overwrite the
                    // local ones.
                    bio.score = bInfo.score;
                }
            }
        }
        else
        {
            LogManager.GetInstance().LogError("同步人物传记信息失败：" + rsp.retCode);
            MsgCenter.ShowMessageIgnoreSame(rsp.retCode);
        }
        MainToolkit.MessageMgr.OnRecievedNetMsg(MessageID.SCBiographySyncRet, rsp.retCode, rsp);
    }
}
