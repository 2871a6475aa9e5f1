/*
 * Popup that lists the items and coin needed to raise a hero's star level and sends the compose
 * request. Start loads the actor chosen by HeroDetailWindow.myActorDataId and UpdateStuff fills
 * four item slots and the coin cost from its star level. Pressing AgainDrawBtn only sets a flag
 * and closes; OnThisClosed then calls StartCompose, so the request leaves after the popup is gone.
 * On success OnComposeOver deducts the items and coin locally, refreshes the linked detail window
 * and rebuilds the slots for the new star level.
 */
using com.elvitix.mo.message;
using ElviTix.Manager;
using UnityEngine;

using MessageID = com.elvitix.mo.message.MessageID;
using msg = com.elvitix.mo.message;
using UModule.Net;
using ElviTix.Store;

public class HeroAdvancePopup : Popup
{
    public ButtonAgent AdvanceBtn;
    public UISprite CardSprite1;
    public UISprite CardSprite2;
    public UISprite CardSprite3;
    public UISprite CardSprite4;
    public UILabel CardCount1;
    public UILabel CardCount2;
    public UILabel CardCount3;
    public UILabel CardCount4;
    public UILabel NeedCoin;
    public ButtonAgent AgainDrawBtn;

    /// <summary>
    /// Filled by HeroToolkit.CheckCompose; the code reads indexes 0 to 3, so it must hold at least
    /// four entries, and empty slots are hidden.
    /// </summary>
    private BagData.Item[] mStuffGoods;
    private int cost;
    private ActorData mActorData;
    /// <summary>
    /// Set only by AdvanceBtn_Click; tells OnThisClosed whether closing should start a compose, so
    /// a plain close sends nothing.
    /// </summary>
    private bool mNeedCloseWhenThisClosed = false;
    private HeroDetailWindow _heroDetailWindow;

    public HeroDetailWindow myHeroDetailWindow
    {
        get { return _heroDetailWindow; }
        set { _heroDetailWindow = value; }
    }

    void Start()
    {
        mActorData = HeroManager.GetInstance().GetUnlockedActor(HeroDetailWindow.myActorDataId);
        UpdateStuff();        
        // AgainDrawBtn starts the compose, while AdvanceBtn only closes the popup.
        UIEventListener.Get(AgainDrawBtn.gameObject).onClick = AdvanceBtn_Click;        
        UIEventListener.Get(AdvanceBtn.gameObject).onClick = Close_Click;
        UIEventListener.Get(CardSprite1.gameObject).onClick = OnStuffClick;
        UIEventListener.Get(CardSprite2.gameObject).onClick = OnStuffClick;
        UIEventListener.Get(CardSprite3.gameObject).onClick = OnStuffClick;
        UIEventListener.Get(CardSprite4.gameObject).onClick = OnStuffClick;

        CenterChildren cc = this.transform.GetComponentInChildren<CenterChildren>();
        if (cc)
        {
            cc.m_Horizontal = true;
        }
    }


    private void UpdateStuff()
    {
        int number = mActorData.m_ActorObject.mStarLevel;        
        HeroToolkit.CheckCompose(number, out mStuffGoods, out cost);
        SetNeedCoin();
        SetStuff(CardSprite1, CardCount1, mStuffGoods[0]);
        SetStuff(CardSprite2, CardCount2, mStuffGoods[1]);
        SetStuff(CardSprite3, CardCount3, mStuffGoods[2]);
        SetStuff(CardSprite4, CardCount4, mStuffGoods[3]);

        // The button is enabled only when HeroToolkit reports enough items and coin for the
        // current cost.
        AgainDrawBtn.isEnabled = HeroToolkit.IsItemOrCoinEnough(cost, mStuffGoods);
        mNeedCloseWhenThisClosed = false;
    }

    private void OnStuffClick(GameObject go)
    {
        string name = go.name;
        // The last character of the clicked sprite's name is read as a one-based slot number: a
        // name ending in 3 opens the path for mStuffGoods[2]. Names not ending in a digit are
        // ignored.
        name = name.Substring(name.Length - 1, 1);
        int id;
        if (int.TryParse(name, out id))
        {
            DirectToGetPath(mStuffGoods[id - 1]);
        }

    }

    /// <summary>
    /// 跳至获取该道具的路径
    /// </summary>
    /// <param name="itemData"></param>
    private void DirectToGetPath(BagData.Item itemData)
    {
        if (itemData)
            ItemPathWindow.ShowPath(itemData.config, WindowActor.JumpType.popup);
    }


    private void SetStuff(UISprite Icon, UILabel number, BagData.Item itemData)
    {
        Icon.gameObject.SetActive(itemData);
        number.gameObject.SetActive(itemData);

        if (itemData)
        {
            GHelper.setSprite(Icon, itemData.config.icon);
            string strFormat;
            int curNum = DataManager.inst.bagData.CountItem(itemData.config.ident);
            // Colors the owned/needed pair with NGUI color tags: owning 2 of 5 gives
            // "[ff0000]2/5[-]", red; owning 5 or more gives green.
            if (curNum < itemData.count)
                strFormat = "[ff0000]{0}/{1}[-]";
            else
                strFormat = "[00ff00]{0}/{1}[-]";
            number.text = string.Format(strFormat, curNum, itemData.count);
        }
    }


    private void SetNeedCoin()
    {
        string str = MainToolkit.LookUpDictionary(240036);
        // Both parameters must be declared before DefaultComplateStr fills the template;
        // coinEnough is 0 when the player's coin is below cost.
        UIParamsPool.singleton.Declare("coinEnough", (int)PlayerManager.GetInstance().coin < cost ? 0 : 1);
        UIParamsPool.singleton.Declare("needCoin", cost);
        str = Strings.DefaultComplateStr(str);
        NeedCoin.text = str;
    }

    private void AdvanceBtn_Click(GameObject go)
    {
        mNeedCloseWhenThisClosed = true;
        InactiveThis();
    }

    private void Close_Click(GameObject go)
    {
        InactiveThis();
    }

    protected override void OnThisClosed()
    {
        base.OnThisClosed();
        if (mNeedCloseWhenThisClosed)
        {
            // Sends the compose request; OnComposeOver handles the server's result.
            StartCompose();
            mNeedCloseWhenThisClosed = false;
        }

    }

    private void StartCompose()
    {
        // The flag set here is removed in OnComposeOver once the server answers.
        UIStat.AddFlag(512ul);
        CSCompose msg = PacketDistributed.CreatePacket(MessageID.CSCompose) as com.elvitix.mo.message.CSCompose;
        // The request carries only the first slot's item ident, so mStuffGoods[0] must not be
        // empty here.
        msg.id = mStuffGoods[0].config.ident;
        MainToolkit.inst.Request(msg, MessageID.SCComposeRet, new MainToolkit.RecieveNetMsgBrodcast(OnComposeOver));
    }

    private void OnComposeOver(int errorCode, object data)
    {
        UIStat.RemoveFlag(512ul);
        // On a non-zero error code only the flag is cleared; items, coin and the slots stay as
        // they were.
        if (errorCode == 0)
        {
            foreach (BagData.Item itemData in mStuffGoods)
            {
                if (itemData)
                {
                    DataManager.inst.bagData.UseItem(itemData.config.ident, null, (int)itemData.count, true);
                }
            }
            PlayerManager player = PlayerManager.GetInstance();
            // Coin is deducted locally to match the server-side cost without waiting for a fresh
            // player update.
            player.coin -= cost;
            if (myHeroDetailWindow)
            {
                myHeroDetailWindow.UpdateSummery();
                myHeroDetailWindow.UpdateLeftInfo();
                myHeroDetailWindow.UpdateEquipments();
                // The effect plays on the detail window's model only when that window is assigned.
                EffectManager.inst.play(1021, null, myHeroDetailWindow.m_ModelRoot.gameObject, null);
            }
            // Recomputes slots and cost for the new star level and resets the compose flag.
            UpdateStuff();
                   

        }
    }
}
