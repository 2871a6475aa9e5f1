/*
 * A window for placing a wager. The send node lists four wagers from constant row 53, and picking
 * a slot in the drag list sets the wait time from row 54 and enables the confirm button.
 * Confirming shows a prompt with the chosen wager, checks the player's diamonds, then sends a bet
 * request over the PVP module. switchToWait swaps to the wait node, hides the close button and
 * runs a countdown that enables the collect button when it ends.
 */
using UnityEngine;
using System.Collections;
using com.elvitix.mo.message;
using ElviTix.TableUtility;
using ElviTix.Manager;
using UModule.Net;

public class ProvocateWindow : WindowActor
{
    #region 
    public const string UI_PROVOCATEWINDOW = "ProvocateWindow";
    public override string Name
    {
        get { return UI_PROVOCATEWINDOW; }
    }
    #endregion

    public GameObject sendNode;
    public GameObject waitNode;

    ///////////send node
    public ButtonAgent yesBt;
    public UILabel wager1;
    public UILabel wager2;
    public UILabel wager3;
    public UILabel wager4;
    private int m_selSeat;
    //////////wait node
    public UILabel timeLb;
    public ButtonAgent getBt;
    
    public float waitTime = 30;

    public UIDragItem dragItem;
    public UISprite m_light;

    protected override void Start()
    {
        m_selSeat = 0;

        yesBt.onDelegate = new UIEventListener.VoidDelegate(onYesClick);
        getBt.onDelegate = new UIEventListener.VoidDelegate(onGetClick);

        // Row 53 must hold at least four numbers, one per wager label; m_selSeat later indexes the
        // same list.
        ConstDefinition data = TableManager.GetInstance().GetData<ConstDefinition>(53);
        int[] wagers = GHelper.toIntArray(data.m_Data);
        wager1.text = wagers[0].ToString();
        wager2.text = wagers[1].ToString();
        wager3.text = wagers[2].ToString();
        wager4.text = wagers[3].ToString();

        dragItem.onSelectedChange = onItemSelectedChange;
        // The starting seat comes from the drag item's current selection, replacing the 0 set
        // above, but waitTime keeps its serialized value until a selection event arrives.
        m_selSeat = dragItem.selected;
        
    }

    void onItemSelectedChange(int index, GameObject go, bool isSelected)
    {
        // isSelected true hides the light and disables confirm; false stores the index, takes the
        // wait time for that seat and enables confirm.
        if (isSelected)
        {
            m_light.gameObject.SetActive(false);
            yesBt.isEnabled = false;
        }
        else
        {
            ConstDefinition data = TableManager.GetInstance().GetData<ConstDefinition>(54);
            int[] waits = GHelper.toIntArray(data.m_Data);
            m_selSeat = index;
            // Row 54 is indexed by the seat, so it needs an entry for each selectable index.
            waitTime = waits[m_selSeat];
            m_light.gameObject.SetActive(true);
            yesBt.isEnabled = true;
        }
    }

    IEnumerator waitAnimation()
    {
        WaitForSeconds wait = new WaitForSeconds(0.5f);
        float s_time = Time.realtimeSinceStartup;
        float e_time = 0;
        timeLb.text = waitTime.ToString();
        // Real time since startup drives the countdown, so it ignores time scale; the label
        // updates every half second, e.g. waitTime 30 after 12.4 s shows 00:18.
        while (e_time < waitTime)
        {
            e_time = Time.realtimeSinceStartup - s_time;
            if (e_time > waitTime)
                e_time = waitTime;
            timeLb.text = string.Format("00:{0:00}", waitTime - (int)e_time);

            yield return wait;
        }
        // One more half-second wait follows the loop before the collect button is enabled.
        yield return wait;

        getBt.isEnabled = true;
    }

    private bool onCloseMsgResult(int index)
    {
        if (index == (int)MsgCenter.PROMPT_RESULT_TYPE.PROMPT_YES)
        {
            CSArenaPVP sendInfo = PacketDistributed.CreatePacket(MessageID.CSArenaPVP) as CSArenaPVP;
            sendInfo.reqType = (int)EReq_Type.EReq_Type_CurStatus;
            NetworkManager.Instance.SendSocketMessage((byte)ENetModule.EMODULE_PVP, 10917, sendInfo);
        }
        return true;
    }

    void onYesClick(GameObject go)
    {
        ConstDefinition data = TableManager.GetInstance().GetData<ConstDefinition>(53);
        int[] wagers = GHelper.toIntArray(data.m_Data);
        // The prompt shows the wager for the current seat as goldNum, and the answer goes to
        // onMsgResult.
        MsgCenter.ShowMessage((int)EMessageString.ARENA_GOLD_SURE, new MsgCenter.MsgResult(onMsgResult), 
            string.Format("goldNum={0}", wagers[m_selSeat]));
    }

    void onGetClick(GameObject go)
    {
        CSGetGift getit = PacketDistributed.CreatePacket(MessageID.CSGetGift) as CSGetGift;
        // The collect request is sent with no fields set, on the same PVP module.
        NetworkManager.Instance.SendSocketMessage((byte)ENetModule.EMODULE_PVP, 10919, getit);
    }

    private bool onMsgResult(int index)
    {
        if (index == (int)MsgCenter.PROMPT_RESULT_TYPE.PROMPT_YES)
        {
            // Below 100 diamonds no bet is sent and a second prompt is shown that can redirect to
            // RechargeWindow; this path returns false instead of true.
            if (DataManager.Instance.m_myPlayerData.m_Diamond < 100)
            {
                MsgCenter.ShowMessage((int)EMessageString.STORE_DIAMOND_OBT, new MsgCenter.MsgResult(onStoreMsgResult));
                return false;
            }
            CSArenaPVP sendInfo = PacketDistributed.CreatePacket(MessageID.CSArenaPVP) as CSArenaPVP;
            sendInfo.reqType = (int)EReq_Type.EReq_Type_Bet;
            // The seat index is sent as chooseKind.
            sendInfo.chooseKind = m_selSeat;
            NetworkManager.Instance.SendSocketMessage((byte)ENetModule.EMODULE_PVP, 10917, sendInfo);
        }
        return true;
    }

    private bool onStoreMsgResult(int index)
    {
        if (index == (int)MsgCenter.PROMPT_RESULT_TYPE.PROMPT_YES)
        {
            WindowActor.CurrentWindowManager.RedirectToWindow("RechargeWindow", WindowActor.JumpType.popup);
        }
        return true;
    }

    public void switchToWait()
    {
        sendNode.gameObject.SetActive(false);
        waitNode.gameObject.SetActive(true);

        // The default close button is hidden during the wait, and getBt stays disabled until the
        // countdown finishes.
        m_DefaultCloseButton.gameObject.SetActive(false);
        getBt.isEnabled = false;
        StartCoroutine(waitAnimation());
    }
}
