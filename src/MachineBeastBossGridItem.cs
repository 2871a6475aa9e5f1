/*
 * Grid row whose go button, wired in Start, clears MachineBeastEntry.NeedShow, then requests
 * CSGetGBoss from the chat server and names SCGetGBoss as the reply.
 */
using UnityEngine;
using UModule.Net;
using com.elvitix.mo.message;

public class MachineBeastBossGridItem : MonoBehaviour
{
    public ButtonAgent mBtnGo;

    void Start()
    {
        mBtnGo.BtnClickAgent = BtnGo_Click;
    }

    void Update()
    {

    }

    private void BtnGo_Click(GameObject go)
    {
        MachineBeastEntry.NeedShow = false;
        CSGetGBoss package = PacketDistributed.CreatePacket(MessageID.CSGetGBoss) as CSGetGBoss;
        MainToolkit.instance.Request(package, MessageID.SCGetGBoss, NetworkManager.ServerType.Chat);
    }
}
