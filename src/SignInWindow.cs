/*
 * Builds a calendar for the login month and handles daily sign-in and paid make-up sign-in.
 * SignInWindow.Start reads the login date and fills the grid with one SignInItem per day. Each
 * item loads its reward from the SignIn table in Init. Sign-in progress comes from PlayerManager
 * (SignInCount, HadSignInCan), and both classes send CSSignIn packets. When PlayerManager raises
 * update 199, the window refreshes its title and every item's state. An item whose state changes
 * floats a fading copy of itself upward, and the shared static LastReplenishDay staggers these
 * copies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.elvitix.mo.message;

public class SignInItem : MonoBehaviour
{
    /// <summary>
    /// getState picks one value per day. hasSign means the day is within SignInCount. cantSign
    /// means the day is after today. needSign is the next unsigned day while HadSignInCan is false.
    /// addSign covers every other day up to today.
    /// </summary>
    private enum SignState
    {
        hasSign = 0,
        needSign = 1,
        addSign = 2,
        cantSign = 3
    }

    /// <summary>
    /// Delay in seconds for the next doAnimation. Each animation takes the current value and then
    /// adds 0.2, so a batch of items changing together plays in a cascade. Both make-up send paths
    /// reset it to zero.
    /// </summary>
    public static float LastReplenishDay = 0;

    /// <summary>
    /// Set in OnDestroy so that onTweenNotify does nothing once this item is gone.
    /// </summary>
    private bool isDestroyed;

    public int month;

    /// <summary>
    /// Day of the month this cell stands for, starting at 1. getState compares it with SignInCount,
    /// which it treats as the number of days signed in order.
    /// </summary>
    public int day;
    //当月的当日

    public int curDay;

    public UILabel numLb;

    public UILabel vipLb;

    public UISprite rewardSp;

    public UISprite frameSp;

    public UISprite fragSp;

    public GameObject signedMark;

    public GameObject addSignMark;

    public GameObject signBt;

    public GameObject cover;

    public GameObject line;

    private Effect mEffect;

    private SignState state;

    /// <summary>
    /// Reward parsed from the SignIn row in Init. onSign opens RewardInfoWindow with it.
    /// </summary>
    private TaskReward rwd;

    /// <summary>
    /// Must run after SignInWindow.Start has set month, day and curDay.
    /// </summary>
    public void Init()
    {
        addSignMark.SetActive(false);

        //SignIn表里对偶数月的签到编号增加了100 所以这里进行区分
        int signInId = month % 2 > 0 ? day : (100 + day);
        // For example, month 3 day 5 looks up id 5, and month 4 day 5 looks up id 105.
        ElviTix.TableUtility.SignIn si = ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.SignIn), signInId) as ElviTix.TableUtility.SignIn;

        // A reqVip below 1 hides the VIP label. Otherwise the label shows string 300001 formatted
        // with the required level.
        if (si.reqVip < 1)
        {
            vipLb.gameObject.SetActive(false);
        }
        else
        {
            vipLb.pureText = string.Format(GHelper.id2Str(300001), si.reqVip);
        }
        rwd = TaskReward.NewReward(si.prize);
        if (rwd.type == TaskReward.RewardType.item)
        {
            ElviTix.TableUtility.ItemBase item = ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.ItemBase), rwd.id) as ElviTix.TableUtility.ItemBase;
            // Item types 2 and 3 turn on fragSp. Other types leave it as the prefab has it.
            if (item.type == 2 || item.type == 3)
            {
                fragSp.gameObject.SetActive(true);
            }
        }
        frameSp.spriteName = Formatter.ReflectLevelBoxSpr(rwd.Quality, rwd.type == TaskReward.RewardType.hero);
        GHelper.setSprite(rewardSp, TaskReward.GetIcon(rwd, string.Empty));
        numLb.pureText = "x" + rwd.count.ToString();

        UIEventListener.Get(signBt).onClick = onSign;

        // Passing false applies the visuals directly. state starts at the enum default hasSign, so
        // an animated first call would treat most days as a change and play the float-up.
        updateState(false);

    }

    /// <summary>
    /// The checks run in order. Example with SignInCount 3, curDay 6 and HadSignInCan false: day 2
    /// is hasSign, day 4 needSign, day 5 addSign and day 7 cantSign. With HadSignInCan true, day 4
    /// becomes addSign.
    /// </summary>
    SignState getState()
    {
        int signday = PlayerManager.GetInstance().SignInCount;
        bool iscanSign = PlayerManager.GetInstance().HadSignInCan;

        if (day <= signday)
        {
            return SignState.hasSign;
        }
        else if (day > curDay)
        {
            return SignState.cantSign;
        }

        if (!iscanSign && day == signday + 1)
        {
            return SignState.needSign;
        }
        else
        {
            return SignState.addSign;
        }
    }

    /// <summary>
    /// When animating and the state changed, only the coroutine starts and the switch is skipped.
    /// The new look is applied later through onTweenNotify, which acts only for hasSign.
    /// </summary>
    public void updateState(bool animation = true)
    {
        SignState oldState = state;
        state = getState();

        if (animation && oldState != state)
        {
            StartCoroutine(doAnimation());
            return;
        }

        switch (state)
        {
            case SignState.hasSign:
                addSignMark.SetActive(false);
                signedMark.SetActive(true);
                break;

            case SignState.needSign:
                if (mEffect == null)
                {
                    // Effect 1158 starts once on the parent and is kept in mEffect. onTweenNotify
                    // stops it when the day turns to hasSign.
                    mEffect = EffectManager.GetInstance().play(1158, null, transform.parent.gameObject);
                }
                addSignMark.SetActive(false);
                break;

            case SignState.addSign:
                // cover is hidden only when HadSignInCan is true. Otherwise it keeps its current
                // state.
                if (PlayerManager.GetInstance().HadSignInCan)
                {
                    cover.SetActive(false);
                }
                break;
            case SignState.cantSign:
                addSignMark.SetActive(false);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// needSign sends a normal sign-in for this day with bAllDay 0. addSign asks the player to
    /// confirm a price. Any other state, or an addSign click that falls through, opens the reward
    /// preview, and only for item and hero rewards.
    /// </summary>
    void onSign(GameObject go)
    {
        if (state == SignState.needSign)
        {
            //签到
            CSSignIn cs = PacketDistributed.CreatePacket(MessageID.CSSignIn) as CSSignIn;
            cs.day = day;
            cs.bAllDay = 0;
            UModule.Net.NetworkManager.GetInstance().SendToGameServer(10703, cs);
            return;
        }
        else if (state == SignState.addSign)
        {
            //补签
            int cursignInDay = PlayerManager.GetInstance().SignInCount;
            // In addSign state, day is above SignInCount, so this price prompt appears unless the
            // count has moved past this day since getState ran. Then the click falls through to the
            // reward preview.
            if (day > cursignInDay)
            {
                ElviTix.TableUtility.ConstDefinition fillIn = ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.ConstDefinition), 29) as ElviTix.TableUtility.ConstDefinition;
                int[] priceArr = GHelper.toIntArray(fillIn.stringValue);
                int vipLv = PlayerManager.GetInstance().VipLevel;
                // The price is the entry at the player's VIP level in ConstDefinition 29's list.
                // Message 21001 receives it as itemNum and passes the chosen button to
                // onMsgResult.
                MsgCenter.ShowMessage(21001, onMsgResult, "itemNum=" + priceArr[vipLv]);
                return;
            }
        }

        if (rwd.type == TaskReward.RewardType.item)
        {
            RewardInfoWindow.mReward = rwd;
            WindowActor.CurrentActor.JumpToWindow("RewardInfoWindow", WindowActor.JumpType.forward, null);
        }
        else if (rwd.type == TaskReward.RewardType.hero)
        {
            RewardInfoWindow.mReward = rwd;
            WindowActor.CurrentActor.JumpToWindow("RewardInfoWindow", WindowActor.JumpType.forward, null);
        }
    }


    /// <summary>
    /// Button id 1 confirms, and the method returns true for every button. The price is read again
    /// at confirmation. If diamonds fall short, the shortfall goes to BuyDiamond and nothing is
    /// sent: a price of 20 with 15 diamonds asks to buy 5.
    /// </summary>
    bool onMsgResult(int id)
    {
        if (id == 1)
        {
            //请求补签
            ElviTix.TableUtility.ConstDefinition fillIn = ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.ConstDefinition), 29) as ElviTix.TableUtility.ConstDefinition;
            int[] priceArr = GHelper.toIntArray(fillIn.stringValue);
            int vipLv = PlayerManager.GetInstance().VipLevel;

            //消耗总价
            int sum = 0;

            //消钻石总价
            int diamond = (int)PlayerManager.GetInstance().Diamond;
            sum += priceArr[vipLv];
            if (diamond < sum)
            {
                PropShopWindow.BuyDiamond(sum - diamond);
            }
            else
            {
                CSSignIn cs = PacketDistributed.CreatePacket(MessageID.CSSignIn) as CSSignIn;
                // bAllDay carries a day count here: 1 for this single day. The window's make-up
                // sends the count from SignInCount + 1 up to today.
                cs.day = day;
                //已经补签天数
                cs.bAllDay = 1;
                UModule.Net.NetworkManager.GetInstance().SendToGameServer(10703, cs);

                LastReplenishDay = 0;
            }
        }
        return true;
    }

    /// <summary>
    /// Clones this cell and hides the clone's marks, line and VIP label. It disables the clone's
    /// SignInItem and GridItem, then moves the clone 80 units up while fading it to zero over 1.5 s
    /// and destroys it. The original cell stays in place, and the move tween calls this item's
    /// onTweenNotify.
    /// </summary>
    IEnumerator doAnimation()
    {
        // The value is read before adding, so the first animation in a batch waits 0 s, the second
        // 0.2 s and the third 0.4 s.
        float delay = LastReplenishDay;
        LastReplenishDay += 0.2f;
        yield return new WaitForSeconds(delay);
        GameObject go = Instantiate(gameObject) as GameObject;
        SignInItem item = go.GetComponent<SignInItem>();
        item.addSignMark.SetActive(false);
        item.signedMark.SetActive(false);
        item.line.SetActive(false);
        item.vipLb.gameObject.SetActive(false);
        go.GetComponent<SignInItem>().enabled = false;
        go.GetComponent<GridItem>().enabled = false;
        go.transform.parent = transform.parent;
        go.transform.position = transform.position;
        go.transform.localScale = transform.localScale;
        // When the cell is visible in the grid panel, the clone gets its own panel one depth
        // above, so it draws over the grid. Otherwise no panel is added.
        if (SignInWindow.panel.IsVisible(item.frameSp))
        {
            UIPanel tempPanel = go.AddComponent<UIPanel>();
            tempPanel.depth = SignInWindow.panel.depth + 1;
        }

        AudioSystem.GetInstance().play(150);

        Vector3 pos = go.transform.localPosition;
        ACManager.GetInstance().Play(
            "signin.move",
            "signin.move",
            1.5f,
            go,
            pos, pos + new Vector3(0, 80, 0),
            ACTween.TweenType.position,
            true,
            ACTween.PlayMode.Once,
            TimeManager.TimeType.scale_time,
            onTweenNotify
            );
        ACManager.GetInstance().Play(
            "signin.alpha",
            "signin.alpha",
            1.5f,
            go,
            new Vector3(1, 1, 1), new Vector3(0, 0, 0),
            ACTween.TweenType.alpha,
            true,
            ACTween.PlayMode.Once,
            TimeManager.TimeType.scale_time,
            null
            );
        Destroy(go, 1.5f);
    }

    void OnDestroy()
    {
        isDestroyed = true;
    }

    /// <summary>
    /// isPlay is not read. Only the hasSign state changes visuals: it shows the signed mark and
    /// stops the sign effect.
    /// </summary>
    void onTweenNotify(bool isPlay)
    {
        if (isDestroyed)
        {
            return;
        }

        switch (state)
        {
            case SignState.hasSign:
                addSignMark.SetActive(false);
                signedMark.SetActive(true);
                if (mEffect != null)
                {
                    mEffect.stop();
                    mEffect = null;
                }
                break;
            case SignState.needSign:
                break;

            case SignState.addSign:
                break;

            case SignState.cantSign:
                break;

            default:
                break;
        }
    }
}

public class SignInWindow : WindowActor
{
    /// <summary>
    /// Days per month, January first. Start writes 29 into February for a leap login year, and the
    /// array is static and shared between windows.
    /// </summary>
    static int[] MonthDays =
    {
        31,
        28,
        31,
        30,
        31,
        30,
        31,
        31,
        30,
        31,
        30,
        31
    };

    public const string NAME = "SignInWindow";

    public GridSupport signGrid;

    public UILabel signLb;

    public UILabel sumLb;

    public ButtonAgent buqianBt;

    public GameObject itemSample;

    public UIPanel gridPanel;

    /// <summary>
    /// Grid panel shared with SignInItem.doAnimation for its visibility test and depth. It is
    /// assigned near the end of Start.
    /// </summary>
    static public UIPanel panel;

    public static bool IsOpen = false;
    // Set once the window has opened this login; the main window opens it on its own only before.
    public static bool isSignIn { get { return IsOpen; } set { IsOpen = value; } }
    public static bool isRefresh { get { return IsOpen; } }

    DateTime date;


    public override string WindowName
    {
        get
        {
            return NAME;
        }
    }


    protected override void Start()
    {
        base.Start();
        IsOpen = true;
        UIEventListener.Get(buqianBt.gameObject).onClick = onBuQian;

        // The login time, not the device clock, decides the month and today. It is kept in date
        // for onBuQian and onMsgResult.
        date = DataManager.GetInstance().PlayerData2.LoginTime;

        signLb.pureText = string.Format("{0}年{1}月{2}日", date.Year, date.Month, date.Day);

        if (DateTime.IsLeapYear(date.Year))
        {
            MonthDays[1] = 29;
        }

        // Rows of five, rounded up: 31 days gives (31+4)/5 = 7 rows, and 28 days gives 6.
        int gridNum = (MonthDays[date.Month - 1] + 4) / 5;

        int itemday = 1;
        for (int i = 0; i < gridNum; ++i)
        {
            GridItem go = signGrid.AddItem(i.ToString());
            Transform[] parts = go.GetComponentsInChildren<Transform>();
            // Index 0 of GetComponentsInChildren is the row's own transform, so slots start at 1.
            // Placing stops once the month's days run out, which leaves later slots empty.
            for (int j = 1; j < parts.Length; ++j)
            {
                if (itemday > MonthDays[date.Month - 1])
                {
                    break;
                }

                GameObject itemGo = Instantiate(itemSample) as GameObject;
                itemGo.SetActive(true);
                SignInItem item = itemGo.GetComponent<SignInItem>();
                item.day = itemday++;
                item.curDay = date.Day;
                item.month = date.Month;
                itemGo.transform.parent = parts[j];
                itemGo.transform.localPosition = Vector3.zero;
                itemGo.transform.localScale = Vector3.one;
                item.Init();
            }
        }

        DestroyObject(signGrid.renderer);
        DestroyObject(itemSample);
        signGrid.Reposition(false, false);

        // Removed again in OnDestroy, so updates stop reaching a closed window.
        PlayerManager.GetInstance().updateEvent.Add(onDataChanged);

        SignInWindow.panel = gridPanel;

        showTitle();

        Invoke("showSignItem", 0.1f);
    }

    private void showSignItem()
    {
        int signday = PlayerManager.GetInstance().SignInCount;
        // With 15 or more days signed, the grid moves up three cell heights and the scroll view is
        // pulled back within bounds. This brings the later rows into view.
        if (signday >= 15)
        {
            Vector3 v = signGrid.transform.localPosition;
            v.y += 3 * signGrid.cellHeight.y;
            signGrid.transform.localPosition = v;
            UIScrollView scrollView = gridPanel.GetComponent<UIScrollView>();
            scrollView.RestrictWithinBounds(true);
        }
    }

    void showTitle()
    {
        int cumsignday = PlayerManager.GetInstance().SignInCount;

        buqianBt.gameObject.SetActive(false);

        sumLb.pureText = string.Format(GHelper.id2Str(300000), cumsignday);
    }


    protected override void OnDestroy()
    {
        base.OnDestroy();
        PlayerManager.GetInstance().updateEvent.Remove(onDataChanged);
    }

    /// <summary>
    /// Only update id 199 is handled. updateState defaults to animating, so every item whose state
    /// changed plays the float-up, staggered by LastReplenishDay.
    /// </summary>
    void onDataChanged(int id, object args = null)
    {
        if (id != 199)
        {
            return;
        }
        showTitle();
        SignInItem[] items = signGrid.GetComponentsInChildren<SignInItem>();
        for (int i = 0, imax = items.Length; i < imax; ++i)
        {
            items[i].updateState();
        }
    }

    /// <summary>
    /// replenishDays is today minus SignInCount: day 10 with 6 signed gives 4. Nothing happens
    /// below 1, and message 21002 shows when HadSignInCan is false. The price sums replenishDays
    /// consecutive entries starting at the VIP level index: VIP 2 with 4 days adds entries 2 to 5.
    /// </summary>
    void onBuQian(GameObject go)
    {
        int replenishDays = date.Day - PlayerManager.GetInstance().SignInCount;
        if (replenishDays < 1)
        {
            return;
        }
        if (!PlayerManager.GetInstance().HadSignInCan)
        {
            MsgCenter.ShowMessageIgnoreSame(21002);

            return;
        }
        //消耗钻石
        ElviTix.TableUtility.ConstDefinition fillIn = ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.ConstDefinition), 29) as ElviTix.TableUtility.ConstDefinition;
        int[] priceArr = GHelper.toIntArray(fillIn.stringValue);
        int vipLv = PlayerManager.GetInstance().VipLevel;

        int sum = 0;
        for (int i = 0; i < replenishDays; ++i)
        {
            sum += priceArr[vipLv + i];
        }

        MsgCenter.ShowMessage(21001, onMsgResult, "itemNum=" + sum);

    }


    /// <summary>
    /// Recomputes the day count and price from current data on confirmation. The request starts at
    /// SignInCount + 1, and bAllDay carries the count up to today. For example, 6 signed on day 10
    /// sends day 7 with bAllDay 4.
    /// </summary>
    bool onMsgResult(int id)
    {
        if (id == 1)
        {
            //请求补签
            ElviTix.TableUtility.ConstDefinition fillIn = ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.ConstDefinition), 29) as ElviTix.TableUtility.ConstDefinition;
            int sum = 0;

            int replenishDays = date.Day - PlayerManager.GetInstance().SignInCount;
            int vipLv = PlayerManager.GetInstance().VipLevel;
            int[] priceArr = GHelper.toIntArray(fillIn.stringValue);

            for (int i = 0; i < replenishDays; ++i)
            {
                sum += priceArr[vipLv + i];
            }

            //消钻石总价
            int diamond = (int)PlayerManager.GetInstance().Diamond;

            if (diamond < sum)
            {
                // Only the missing amount goes to the diamond purchase. No sign-in is sent in that
                // case.
                PropShopWindow.BuyDiamond(sum - diamond);
            }
            else
            {
                int currentDay = PlayerManager.GetInstance().SignInCount;

                CSSignIn cs = PacketDistributed.CreatePacket(MessageID.CSSignIn) as CSSignIn;
                //是从当前已签天数开始补签
                cs.day = currentDay + 1;

                //已经补签天数
                cs.bAllDay = date.Day - currentDay;
                UModule.Net.NetworkManager.GetInstance().SendToGameServer(10703, cs);
                SignInItem.LastReplenishDay = 0;
            }
        }
        return true;
    }
}
