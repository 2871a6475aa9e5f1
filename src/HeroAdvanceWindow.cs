/*
 * Window that shows the items and coin needed to advance the hero shown in an open
 * HeroDetailWindow, which it looks up by name each time and which owns the cost, the item slots
 * and the enough-check. ResumeAffairs fills the UI and wires the buttons. Advancing either closes
 * at once or first asks for confirmation when mCostStuffs[4] holds a substitute item; both paths
 * set mNeedCloseWhenThisClosed. When the window is destroyed with that flag set, OnWindowEvent
 * calls HeroDetailWindow.StartCompose, so the request is sent only after this window has left the
 * stack.
 */
using com.elvitix.mo.message;
using ElviTix.Manager;
using UnityEngine;

using MessageID = com.elvitix.mo.message.MessageID;
using msg = com.elvitix.mo.message;
using UModule.Net;
using ElviTix.Store;

public class HeroAdvanceWindow : WindowActor
{
    public const string WindowClassName = "HeroAdvanceWindow";
    // The window stack that this window jumps through.
    static WindowStack s_Instance { get { return WindowStack.instance; } }

    public ButtonAgent CloseBtn;
    public UISprite CardSprite1;
    public UISprite CardSprite2;
    public UISprite CardSprite3;
    public UISprite CardSprite4;
    public UILabel CardCount1;
    public UILabel CardCount2;
    public UILabel CardCount3;
    public UILabel CardCount4;
    public UILabel HasCardNum;
    public UISprite SaveSprite;
    public UILabel SaveNeedNum;
    public ButtonAgent AdvanceBtn;


    // Script call this function when start to do UI initialize - including fetch ui control component.
    // return true if this window will take affairs for long time.
    protected override bool ResumeAffairs(bool bFirst, float duringTime)
    {
        // Runs on every resume, so slot contents and the compose flag are rebuilt each time the
        // window returns.
        UpdateStuff();
        UIEventListener.Get(AdvanceBtn.gameObject).onClick = AdvanceBtn_Click;
        UIEventListener.Get(CloseBtn.gameObject).onClick = Close_Click;
        UIEventListener.Get(CardSprite1.gameObject).onClick = OnStuffClick;
        UIEventListener.Get(CardSprite2.gameObject).onClick = OnStuffClick;
        UIEventListener.Get(CardSprite3.gameObject).onClick = OnStuffClick;
        UIEventListener.Get(CardSprite4.gameObject).onClick = OnStuffClick;

        // False tells the caller that no long-running work was started.
        return false;
    }

    protected override bool OnWindowEvent(WindowEvent wEvent)
    {
        switch (wEvent)
        {
            case WindowEvent.onDestroy:
                {
                    // The detail window is looked up again here; if it has closed meanwhile, no
                    // compose is sent.
                    if (mNeedCloseWhenThisClosed)
                    {
                        HeroDetailWindow window = WindowManager.inst.findWindow("HeroDetailWindow") as HeroDetailWindow;
                        if (window)
                        {
                            window.StartCompose();
                        }
                    }
                }
                break;
        }
        // Every event is reported as handled, not only onDestroy.
        return true;
    }


    // Return Windos class name
    public override string windowClassName { get { return WindowClassName; } }


    private void UpdateStuff()
    {
        HeroDetailWindow heroDetailWindow = WindowManager.inst.findWindow("HeroDetailWindow") as HeroDetailWindow;
        // Without an open HeroDetailWindow there is no data to show, so the labels keep their
        // previous values.
        if (!heroDetailWindow) return;
        SetNeedCoin(heroDetailWindow.cost);

        // Item 510's owned count and icon are shown apart from the four slots; each label or
        // sprite is optional and skipped when unassigned.
        if (HasCardNum)
            HasCardNum.text = BagData.inst.CountItem(510).ToString();
        if (SaveSprite)
            GHelper.setSprite(SaveSprite, MainToolkit.FoundItemIcon(510));

        // Reads indexes 0 to 3 of the detail window's mStuffGoods, so that array must hold at
        // least four entries.
        SetStuff(CardSprite1, CardCount1, heroDetailWindow.mStuffGoods[0]);
        SetStuff(CardSprite2, CardCount2, heroDetailWindow.mStuffGoods[1]);
        SetStuff(CardSprite3, CardCount3, heroDetailWindow.mStuffGoods[2]);
        SetStuff(CardSprite4, CardCount4, heroDetailWindow.mStuffGoods[3]);

        AdvanceBtn.isEnabled = heroDetailWindow.IsItemOrCoinEnough;
        // A resumed window starts with no compose pending.
        mNeedCloseWhenThisClosed = false;


    }

    private void OnStuffClick(GameObject go)
    {
        string name = go.name;
        // The last character of the sprite's name is used directly as the index into mStuffGoods:
        // a name ending in 2 reads mStuffGoods[2]. Names not ending in a digit are ignored.
        name = name.Substring(name.Length - 1, 1);
        int id;
        if (int.TryParse(name, out id))
        {
            HeroDetailWindow heroDetailWindow = WindowManager.inst.findWindow("HeroDetailWindow") as HeroDetailWindow;
            if (!heroDetailWindow) return;
            DirectToGetPath(heroDetailWindow.mStuffGoods[id]);
        }

    }

    /// <summary>
    /// 跳至获取该道具的路径
    /// </summary>
    /// <param name="itemData"></param>
    private void DirectToGetPath(BagData.Item itemData)
    {
        if (itemData)
            ItemPathWindow.ShowPath(itemData.config, WindowActor.JumpType.exchange);
    }


    private void SetStuff(UISprite Icon, UILabel number, BagData.Item itemData)
    {
        // Each control is null-checked, so a window layout may leave any slot's sprite or label
        // unassigned.
        if (Icon) Icon.gameObject.SetActive(itemData);
        if (number) number.gameObject.SetActive(itemData);

        if (itemData)
        {
            if (Icon) GHelper.setSprite(Icon, itemData.config.icon);
            if (number)
            {
                string strFormat;
                int curNum = DataManager.inst.bagData.CountItem(itemData.config.ident);
                // Owned below needed shows red, otherwise green, for example "[00ff00]6/5[-]" when
                // 6 are owned and 5 are needed.
                if (curNum < itemData.count)
                    strFormat = "[ff0000]{0}/{1}[-]";
                else
                    strFormat = "[00ff00]{0}/{1}[-]";
                number.text = string.Format(strFormat, curNum, itemData.count);
            }
        }
    }

    private void SetNeedCoin(int cost)
    {
        string str = MainToolkit.LookUpDictionary(240036);
        // Both parameters must be declared before DefaultComplateStr fills the template;
        // coinEnough is 0 when coin is below cost.
        UIParamsPool.singleton.Declare("coinEnough", (int)PlayerManager.GetInstance().coin < cost ? 0 : 1);
        UIParamsPool.singleton.Declare("needCoin", cost);
        str = Strings.DefaultComplateStr(str);
        SaveNeedNum.text = str;
    }

    /// <summary>
    /// Set on advance or on a confirmed prompt; read in OnWindowEvent to decide whether destroying
    /// this window starts the compose.
    /// </summary>
    private bool mNeedCloseWhenThisClosed = false;
    private void AdvanceBtn_Click(GameObject go)
    {
        HeroDetailWindow heroDetailWindow = WindowManager.inst.findWindow("HeroDetailWindow") as HeroDetailWindow;
        if (!heroDetailWindow) return;
        if (heroDetailWindow.IsItemOrCoinEnough)
        {
            // With no item in mCostStuffs[4] the advance goes ahead at once; otherwise the names
            // from mCostStuffs[1] and [4] and the count of [4] are declared for message 45, and
            // UseWuCaiShiConfirm decides.
            if (heroDetailWindow.mCostStuffs[4] == null)
            {
                mNeedCloseWhenThisClosed = true;
                Close_Click(go);
            }
            else
            {
                UIParamsPool.singleton.Declare("stoneName", heroDetailWindow.mCostStuffs[1].metaName);
                UIParamsPool.singleton.Declare("stoneNum", (int)heroDetailWindow.mCostStuffs[4].count);
                UIParamsPool.singleton.Declare("insteadStoneName", heroDetailWindow.mCostStuffs[4].metaName);
                MsgCenter.ShowMessage(45, UseWuCaiShiConfirm);
            }

        }

    }

    private bool UseWuCaiShiConfirm(int id)
    {
        // Only a reply of 1 confirms; any other reply leaves the window open with no compose
        // pending.
        if (id == 1)
        {
            mNeedCloseWhenThisClosed = true;
            Close_Click(AdvanceBtn.gameObject);
        }
        return true;
    }

    private void Close_Click(GameObject go)
    {
        // Passing null with JumpType.forback leaves this window through the stack; the compose
        // itself waits for the onDestroy event.
        s_Instance.JumpToWindow(null, JumpType.forback);
    }
}
