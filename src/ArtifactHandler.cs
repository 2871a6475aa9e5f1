/*
 * Handles the two artifact replies: fetching the artifact list and upgrading an artifact. On
 * success, each handler pushes artifact data into ArtifactManager. The upgrade handler also
 * applies item changes, player attributes and task data. On failure, both show the return code as
 * a message. Both always forward the reply to MessageMgr.
 */
using com.elvitix.mo.message;
using UModule.Net;

public class SCGetArtifactHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 10324;
    }
    public void Handle(Packet pPacket)
    {
        SCGetArtifact rsp = pPacket.Body as SCGetArtifact;
        if (rsp.retCode == 0)
        {
            // The loop is bounded by artifactCount rather than by the list's own length.
            for (int i = 0; i < rsp.artifactCount; i++)
            {
                // 神器列表更新
                ArtifactManager.Instance.Update(rsp.artifacts[i]);
            }
        }
        else
        {
            MsgCenter.ShowMessage(rsp.retCode);
        }

        MainToolkit.MessageMgr.OnRecievedNetMsg(MessageID.SCGetArtifact, rsp.retCode, rsp);
    }
}

public class SCArtifactUpgradeHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 10322;
    }
    public void Handle(Packet pPacket)
    {
        SCArtifactUpgrade rsp = pPacket.Body as SCArtifactUpgrade;
        if (rsp.retCode == 0)
        {
            for (int i = 0; i < rsp.itemCount; i++)
            {
                ItemInfo pNewItem = rsp.items[i];
                // A positive count adds items; zero or a negative count is spent with its sign
                // flipped. For example, a count of -5 uses 5 items.
                if (pNewItem.count > 0)
                {
                    //增加道具
                    BagData.Item item = BagData.Instance.AddItem(pNewItem);
                    SDKManager.OnGetItem(item, pNewItem.count, "神器升级");
                }
                else
                {
                    BagData.Instance.UseItem(pNewItem.itemId, null, -pNewItem.count);
                    SDKManager.OnUseItem(pNewItem.itemId, -pNewItem.count, "神器升级");
                }
            }

            // 神器列表更新
            ArtifactManager.Instance.Update(rsp.artifact);

            // 玩家属性
            for (int i = 0; i < rsp.attrCount; ++i)
            {
                HeroToolkit.SetPlayerAttribute(rsp.attrs[i], false, "神器升级");
            }

            // 更新任务数据
            TaskDataProvider.Instance.UpdateDatas(rsp.taskDatas);
        }
        else
        {
            MsgCenter.ShowMessage(rsp.retCode);
        }
        MainToolkit.MessageMgr.OnRecievedNetMsg(MessageID.SCArtifactUpgrade, rsp.retCode, rsp);
    }
}
