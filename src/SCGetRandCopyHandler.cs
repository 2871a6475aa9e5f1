/*
 * Handles the server's list of random copies. On success it walks the returned notes and,
 * depending on each note's type, either records the random copy's type and end time or rebuilds a
 * ruins entry in DataManager. On failure it shows the error message. Either way it then forwards
 * the result and message to MainToolkit's network-message hook.
 */
using com.elvitix.mo.message;
using UModule.Net;


public class SCGetRandCopyHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCGetRandCopy;
    }

    public void Handle(Packet pkt)
    {
        var msg = pkt.msg as SCGetRandCopy;

        if (msg.result == 0)				// 成功
        {
            // Loops up to noteCount rather than noteList's size and skips null entries, so only
            // non-null notes within that count are applied.
            for (int i=0; i< msg.noteCount; i++)
            {
                RandCopyInfo nt = msg.noteList[i];

                if (nt == null)
                {
                    continue;
                }

                // The first branch needs the player function check on 2u, type 1 and a non-empty
                // rinstance. A note that fails any of these is then tested against the ruins type
                // instead.
                if (PlayerManager.GetInstance().HasAnyFunc(2u) && nt.type == 1 && !string.IsNullOrEmpty(nt.rinstance))
                {
                    int idRandCopy = 0;
                    // A non-numeric rinstance leaves randCopyData unchanged.
                    if (int.TryParse(nt.rinstance, out idRandCopy))
                    {
                        DataManager.instance.randCopyData.copyType = idRandCopy;
                        DataManager.instance.randCopyData.endTime = nt.endTime;
                    }
                 }
                else if (nt.type == (int)RandCopyType.ruins)
                {
                    // The old entry for this instance is dropped and a fresh RuinsData is stored
                    // under the same key, so no field from an earlier reply carries over.
                    if (DataManager.instance.ruinsDatas.ContainsKey(nt.inst))
                    {
                        DataManager.instance.ruinsDatas.Remove(nt.inst);
                    }

                    // Both the current and last ruins IDs follow each ruins note in turn, so with
                    // several ruins notes the last one in the list wins.
                    DataManager.CurRuinsID = nt.inst;
                    DataManager.LastRuinsID = nt.inst;

                    var ruins = new RuinsData();
                    DataManager.instance.ruinsDatas[nt.inst] = ruins;
                    ruins.instID = nt.inst;
                    // the player's own random copies: the ruins that its ticket opened
                    ruins.ownerId = PlayerManager.GetInstance().playerId;

					int level = 0;

					// Level, copy level, lock flag and boss flag are set only when rinstance
					// parses as an integer; otherwise the entry keeps RuinsData's defaults.
					if (int.TryParse(nt.rinstance, out level) == true)
					{
						ruins.level = level;
						ruins.copyLevel = PlayerManager.GetInstance().level;
						ruins.showLock = true;

						ruins.isboss = nt.isBoss == 1;
					}


					// The times are applied whether or not the parse succeeded. The shared
					// ruinsEndTime and ruinsData.startTime are overwritten by each ruins note,
					// while mOpenTime converts beginTime from milliseconds to local time for this
					// entry alone.
					DataManager.instance.randCopyData.ruinsEndTime = nt.endTime;
					DataManager.instance.ruinsData.startTime = nt.beginTime;
					ruins.mOpenTime = JDateTime.MillisecondsToLocalTime(nt.beginTime);
                }
            }
        }
        else
        {
            MsgCenter.ShowMessage(msg.result);
        }

        MainToolkit.instance.OnRecievedNetMsg(MessageID.SCGetRandCopy, msg.result, msg);
    }
}
