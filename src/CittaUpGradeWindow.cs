/*
 * Drives the hero citta upgrade window: it shows the hero's citta slots, the current citta's
 * attributes and progress bar, and the items and coin that the next level or grade costs. Start
 * first rebuilds the page and the cost list, then subscribes to bag, player and hero data changes.
 * A button click records the kind of upgrade in upType, sends a CSCittaUpgrade request and waits
 * for the reply. On success, clones fly from each cost button to the target icon, and the last
 * arrival refreshes the page. While upType is anything but none the data-change handlers skip
 * refreshing, and UpdateConsumeItem ends that busy state by setting it back to none.
 */
using ElviTix.TableUtility;
using com.elvitix.mo.message;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CittaUpGradeWindow : WindowActor
{
    public const string m_WinName = "CittaUpGradeWindow";
    [System.NonSerialized]
    public static ActorData m_TargetActor = null;
    public static ActorData CurHeroInfo { get { return m_TargetActor; } set { m_TargetActor = value; } }

	public UILabel					LvTxtLabel;
	public GameObject 				upEffectRoot;
	public UISprite					GradeSprite;
    public ButtonAgent  			consumeBtn;//第一个消耗品Button agent;
    public UILabel 					consumeCoinTxt;//消耗金币
	public UIProgressBar            scorllBar;//进度条
    public GameObject[]             heroAttAdd;
    public UILabel[]                heroAttName;
    public UILabel[]                heroAttCount;
    public UILabel[]				heroAttChange;//属性变化

	public GameObject				FinalPage;
	public GameObject 				rightPage;

    public ButtonAgent upLevelOnceBtn;//升级心法按钮
    public ButtonAgent upLevelMaxBtn;//升级心法到最大按钮
    public ButtonAgent upGradeBtn;//升级心法品阶的按钮

	public ButtonAgent[] cittaBtn;
	public UISprite[] cittaLine;
	public UISprite[] cittaIcon;//心法按钮图片
	public UISprite[] cittaBox;//心法框图
	public UISprite[] cittaLock;//心法锁
	public GameObject[] TweenObjects;


    /// <summary>
    /// Filled by GetCanUpLevelMaxLv during UpdateConsumeItem and sent as the level count when the
    /// max button is pressed.
    /// </summary>
    private int maxUpLevelNum;//当前可升到的最大级数
    private int haveUpLevelNum;//当前可消耗可制作的最大级数（主要是为了升到最大级时可以升最大）
    /// <summary>
    /// Built from the hero table's citta id list, so it holds one entry per slot whether owned or
    /// not; InitCittaIcon indexes it for every icon.
    /// </summary>
    private List<CittaData> curCittaList = new List<CittaData>();//英雄当前心法，品阶和等级都是当前的状态
    /// <summary>
    /// The first citaBeginLevel entries of the full list; its last element is the citta that the
    /// bar, attributes and request all refer to.
    /// </summary>
    private List<CittaData> curHaveCittaList = new List<CittaData>();//英雄当前拥有的心法

    private Transform stuffTrans;
	private Transform[] effectTransform;
	private bool isBegin;
    public int upEffectId = 1220;
	public int flyId = 1273;//特效Id 飞奖励用
    public float srcSpeed = 0f;
	public int upLevelBoomId = 1074;
	public int upGradeBommId = 1072;

	/// <summary>
	/// Anything other than none marks an upgrade as in flight: the data-change handlers then skip
	/// refreshing, and the effects pick their target icon from it.
	/// </summary>
	private UpType upType = UpType.none;
	private UpLevelType upLevelType = UpLevelType.none;

    public float speedMax = 0.1f;//进度条最大速度（用1/n表示）
    public float stayTime = 0.0001f;//进度条填充完时，停顿时间
    public float flyTime = 0.25f;//飞奖励动画时间
    public float DelayTime = 0.25f;//创建心法奖励，到被吸之间的延迟间隔;0.25f
	public float boomStayTime = 1f;//吸完奖励以后爆炸效果的停顿时间;默认爆炸动画肯定不会超过这个值，因为爆炸不会影响下一个动画
    public int upOnceFlyNum = 3;
	public int UpTenFlyNum = 10;//XXXXXXXXXXXXXXx自动取值 0 - 10	//XXXXXXXXXXXXXX 先暂时改成固定值 10个
	public int upGradeFlyNum = 3;
	/// <summary>
	/// Copied from m_HeroCitta in UpdateCittaPage and used as the current citta level in the
	/// progress, attribute and request code.
	/// </summary>
	private MyInt citaNeedHeroLevel = (MyInt)0;//升到下一级需要的英雄等级
	/// <summary>
	/// Copied from m_HeroCittaLv; it counts the owned citta slots, so index citaBeginLevel - 1 is
	/// the current one and citaBeginLevel the next.
	/// </summary>
	private MyInt citaBeginLevel = (MyInt)0;//需要到达 的心法等级
    public float 	changedSpeed = 0.3f;//数量变动的速度

	/// <summary>
	/// Shared by UpdateScrollBar and Update: the value the bar shows now, which Update moves toward
	/// currentProgress.
	/// </summary>
	private float lastProgress;//上次的进度
	private float currentProgress;//当前的进度
	private bool scrollBarChanging;//是否进度条变化

	private int consumeMoney;//消耗金币
	/// <summary>
	/// Reset in PlayCittaUpEffect and incremented once per non-final fly arrival.
	/// </summary>
	private int still;// 不足
    private List<BagData.Item> itemList = new List<BagData.Item>();//当前消耗品的Item列表					    
    private List<GameObject> buttonList = new List<GameObject>();//当前消耗品button列表
    AudioSystem.Audio AudioTmp;
	/// <summary>
	/// These flags hold whether the bag and coin cover a single level, a grade (the Five flag) or
	/// the full max step; UpdateConsumeItem and GetCanUpLevelMaxLv recompute them.
	/// </summary>
	private bool upAutoLevelable = true;
	private bool upAutoFiveLevelable = true;
	private bool upMaxLevelable = true;

    /// <summary>
    /// True when the citta table has a row at hero id * 10 + grade + 1, e.g. hero 101 at grade 3
    /// looks up 1014. CanUpGrade and the progress check require it.
    /// </summary>
    private bool cittaMaxLevel
    {
        get
        {
            int id = m_TargetActor.m_Id * 10 + (int)citaBeginLevel + 1;
            CittaBase cittaBase = TableManager.GetInstance().GetData<CittaBase>(id);
            if (cittaBase == null)
            {
                return false;
            }
            return true;
        }
    }

    public delegate void CittaChangedNotify();
    /// <summary>
    /// Callbacks run after every successful upgrade reply; as a HashSet it ignores adding a
    /// delegate equal to one already present (same target and method).
    /// </summary>
    public static HashSet<CittaChangedNotify> OnCorrectStrChanged = new HashSet<CittaChangedNotify>();
    public static HashSet<CittaChangedNotify> OnCittaCahange { get { return OnCorrectStrChanged; } }

    public override string name
    {
        get
        {
            return m_WinName;
        }
    }

    public enum UpType
    {
        none = 0,
        upLevel,
        upGrade
    }

    enum UpLevelType
    {
        none = 0,
        upLevelOnce,
        upLevelMax
    }

    /// <summary>
    /// The order matters: UpdateCittaPage fills curHaveCittaList and the level fields that
    /// UpdateConsumeItem indexes.
    /// </summary>
    protected override void Start()
    {
        UpdateCittaPage();
        UpdateConsumeItem();
        InitUIEvent();
        BagData.Instance.onItemChanged.Add(new BagData.ItemCountNotify(OnItemChanged));
        PlayerManager.GetInstance().onDataChanged.Add(new IData.OnDataChanged(OnPlayerDataChanged));
        // These three subscriptions are removed again in OnDestroy.
        m_TargetActor.dataChanged += new IData.OnDataChanged(onDataChanged);
    }

    /// <summary>
    /// InitCittaIcon must run before UpdateCittaAtt and UpdateScrollBar because it is where
    /// curHaveCittaList is rebuilt for the new grade.
    /// </summary>
    void UpdateCittaPage()
    {
        citaNeedHeroLevel = m_TargetActor.m_HeroCitta;
        citaBeginLevel = m_TargetActor.m_HeroCittaLv;
        curCittaList = GetHeroCurCitta();
        InitCittaIcon();
        UpdateCittaAtt();
        UpdateScrollBar();
    }

    /// <summary>
    /// Progress is (level - exp of the previous table row) / (exp of the current row - that
    /// previous exp). For example, previous exp 10, current exp 20 and level 15 give 0.5. When no
    /// previous row exists its exp counts as 0.
    /// </summary>
    void UpdateScrollBar()
    {//计算进度条值
        int currentMaxExp = TableManager.GetInstance().GetData<CittaBase>(curHaveCittaList[curHaveCittaList.Count - 1].cittaId).exp;
        CittaBase lastCittaData = TableManager.GetInstance().GetData<CittaBase>(curHaveCittaList[curHaveCittaList.Count - 1].cittaId - 1);
        int lastExp = 0;
        if (lastCittaData == null)
        {
            lastExp = 0;
        }
        else
        {
            lastExp = lastCittaData.exp;
        }
        // A zero or negative span is logged and skipped only when a next row exists; otherwise the
        // division below still runs.
        if (currentMaxExp - lastExp <= 0 && cittaMaxLevel)
        {
            LogManager.GetInstance().LogError("配表错误，等级之间没等级差或为负，请吃可爱多吧", LogManager.ModuleFilter.Default, null);
            return;
        }

        // During a level-up the bar is not set directly: Update animates it from lastProgress to
        // the new value.
        if (upType == UpType.upLevel)
        {
            currentProgress = (((int)citaNeedHeroLevel - lastExp) * 1.0f) / (currentMaxExp - lastExp);
            if (lastProgress != currentProgress)
            {
                scrollBarChanging = true;
            }
        }
        else
        {
            // Outside a level-up, for example on first open or after a grade, the bar jumps
            // straight to the value with no animation.
            currentProgress = (((int)citaNeedHeroLevel - lastExp) * 1.0f) / (currentMaxExp - lastExp);
            scorllBar.value = currentProgress;
            lastProgress = currentProgress;
        }
    }

    /// <summary>
    /// All slots are first drawn as locked with their connecting lines on; the owned ones are then
    /// unlocked, so each call redraws the full state.
    /// </summary>
    void InitCittaIcon()
    {
        //重置
        int i = 0;
        for (i = 0; i < TweenObjects.Length; i++)
        {
            TweenObjects[i].SetActive(false);
        }
        for (i = 0; i < cittaLine.Length; i++)
        {
            cittaLine[i].enabled = true;
        }
        for (i = 0; i < cittaIcon.Length; i++)
		{//把15个心法图标全打开
            // Needs curCittaList to have at least as many entries as there are icons.
            GHelper.setSprite(cittaIcon[i], curCittaList[i].icon);
            cittaIcon[i].enabled = true;
            GHelper.setSprite(cittaBox[i], Formatter.ReflectLevelBoxSpr(curCittaList[i].quality, false));

            cittaBtn[i].onClickEvent = new UIEventListener.VoidDelegate(onCittaBtn_Click);
            cittaLock[i].gameObject.SetActive(true);
        }
        // citaBeginLevel must not exceed the number of ids in the hero table, because
        // GetHeroCurCittaList indexes that many entries.
        curHaveCittaList = GetHeroCurCittaList((int)citaBeginLevel);
		if(curHaveCittaList == null)
		{
			LogManager.GetInstance().LogError("错误：当前英雄没有心法", LogManager.ModuleFilter.Default, null);
			return;
		}
        for (i = 0; i < curHaveCittaList.Count; i++)
		{//把拥有的心法逐个打开
            cittaIcon[i].enabled = false;
            cittaLock[i].gameObject.SetActive(false);
            // Line i - 1 sits between slots i - 1 and i, so it is turned off once both ends are
            // owned.
            if (i >= 1)
			{
                cittaLine[i - 1].enabled = false;
			}
        }
        // Built at the current level so CanUpGrade checks that level against this citta's
        // next-level requirement.
        CittaData cittaData = new CittaData(curHaveCittaList[curHaveCittaList.Count - 1].cittaId, (int)citaNeedHeroLevel);
        if (CanUpGrade(cittaData))
        {
            // Slot citaBeginLevel is the next, not yet owned slot; TweenObjects must be longer
            // than the grade count.
            TweenObjects[(int)citaBeginLevel].SetActive(true);
            // 可进阶的调出可进阶的界面
        }
        GHelper.setSprite(GradeSprite, string.Format("Cita.Spr_Grade{0}", citaBeginLevel.ToString()));
		if (upType != UpType.none)
		{//需要升级滴时候再播特效
			EffectManager.Instance.play(upEffectId, null, upEffectRoot, null, null, 0);
			AudioSystem.instance.play(252,null,AudioSystem.SwitchType.Fade,null);
			LvTxtLabel.text = "LV"+ citaNeedHeroLevel.ToString();
		}
		else
		{
			LvTxtLabel.text = "LV"+ citaNeedHeroLevel.ToString();
		}
    }

    /// <summary>
    /// Matches the clicked button's transform to find its slot and opens the reward info window
    /// with that slot's full citta entry.
    /// </summary>
    void onCittaBtn_Click(GameObject obj)
    {
        for (int i = 0; i < cittaBtn.Length; ++i)
        {
            if (cittaBtn[i].gameObject.transform == obj.transform)
            {
				RewardInfoWindow.RelicData = curCittaList[i];
                WindowActor.mWinManager.JumpToWindow("RewardInfoWindow", WindowActor.JumpType.forward, null, obj);
            }
        }
    }

    void InitUIEvent()
    {
        upLevelOnceBtn.onClickEvent = new UIEventListener.VoidDelegate(onOnceBtn_Click);
        upLevelMaxBtn.onClickEvent = new UIEventListener.VoidDelegate(onMaxBtn_Click);
        upGradeBtn.onClickEvent = new UIEventListener.VoidDelegate(onUpGradeBtn_Click);
    }

    /// <summary>
    /// The removals use fresh delegate instances; delegates compare equal by target and method, so
    /// they match the ones added in Start.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        BagData.Instance.onItemChanged.Remove(new BagData.ItemCountNotify(OnItemChanged));
        PlayerManager.GetInstance().onDataChanged.Remove(new IData.OnDataChanged(OnPlayerDataChanged));
        m_TargetActor.dataChanged -= new IData.OnDataChanged(onDataChanged);
    }



    /// <summary>
    /// The speed is recomputed each frame from the remaining gap, so the bar eases out. With
    /// changedSpeed 0.3 and a 0.03 s frame, each step covers a tenth of the remaining distance.
    /// </summary>
    protected override void Update()
    {
        ///////////////////////////进度条增加动画////////////////////////////////
		if(scrollBarChanging)
		{//////////////////////////////进度条缓动
			float distance = currentProgress - lastProgress;//大小
			float speed = distance / changedSpeed;
			if(currentProgress != lastProgress)
			{
				lastProgress += speed * Time.deltaTime;
				scorllBar.value += speed * Time.deltaTime;
			}
			else
			{
				lastProgress = currentProgress;
				scrollBarChanging = false;
			}
		}
	}//Update function


    /// <summary>
    /// buttonList and itemList are filled together in UpdateConsumeItem, so a button's index in one
    /// list is also its item's index in the other.
    /// </summary>
    void OnStuffClick(GameObject obj)
    {
        for (int i = 0; i < buttonList.Count; i++)
        {
            if (obj.transform == buttonList[i].transform)
            {
                if (null == buttonList[i])
                {
                    break;
                }
                ItemPathWindow.ShowPath(new ItemPathWindow.SrcInfo(itemList[i]), WindowActor.JumpType.forward, null, null);
                break;
            }

        }
        // The coin cost label's parent acts as a button and opens the coin source path for the
        // current coin cost.
        if (obj.transform == consumeCoinTxt.gameObject.transform.parent.transform)
        {
            ItemPathWindow.ShowCoinPath(consumeMoney, WindowActor.JumpType.forward, null);
        }
    }

    /// <summary>
    /// The three click handlers only set the upgrade kind before sending; SendUpGradeMessage and
    /// the later effects read these fields.
    /// </summary>
    void onMaxBtn_Click(GameObject btn)
    {
        upType = UpType.upLevel;
        upLevelType = UpLevelType.upLevelMax;
        SendUpGradeMessage();
    }

    void onOnceBtn_Click(GameObject btn)
    {
        upType = UpType.upLevel;
        upLevelType = UpLevelType.upLevelOnce;
        SendUpGradeMessage();
    }

    void onUpGradeBtn_Click(GameObject btn)
    {
        upType = UpType.upGrade;
        upLevelType = UpLevelType.none;
        SendUpGradeMessage();
    }


    /// <summary>
    /// The affordability flags are reset here; UpdateConsumeItem recomputes them after the reply's
    /// animation.
    /// </summary>
    void SendUpGradeMessage()
	{
        upAutoLevelable = true;
        upAutoFiveLevelable = true;
        upMaxLevelable = true;

		upLevelMaxBtn.disable = false;
		upGradeBtn.disable = false;
		upLevelOnceBtn.disable = false;

        var tmpObj = PacketDistributed.CreatePacket(MessageID.CSCittaUpgrade) as CSCittaUpgrade;
        // The level field carries the step count: 1 for a single level, maxUpLevelNum for the max
        // button and 0 for a grade.
        if (upType == UpType.upLevel)
        {
            if (upLevelType == UpLevelType.upLevelOnce)
            {
                tmpObj.SetLevel(1);
            }
            else if (upLevelType == UpLevelType.upLevelMax)
            {
                tmpObj.SetLevel(maxUpLevelNum);
            }
        }
        else if (upType == UpType.upGrade)
        {
            tmpObj.SetLevel(0);
        }
		// The citta is identified by the last owned citta id together with the current level.
		int coding = HeroToolkit.CodeCitta(curHaveCittaList[curHaveCittaList.Count - 1].cittaId, (int)citaNeedHeroLevel);
		tmpObj.SetCitta(coding);
        MainToolkit.Instance.Request(tmpObj, MessageID.SCCittaUpgrade, new MainToolkit.RecieveNetMsgBrodcast(onCittaUpGradeHandle));
    }

    /// <summary>
    /// Parses the hero table's citta id string and wraps every id at the current level, so list
    /// order follows the table string.
    /// </summary>
    List<CittaData> GetHeroCurCitta()
    {
        List<CittaData> tmpDataList = new List<CittaData>();

        string cittaString = TableManager.GetInstance().GetData<HeroBase>(m_TargetActor.m_Id).citta;
        int[] cittaIdList = GHelper.toIntArray(cittaString);
        foreach (var id in cittaIdList)
        {
            CittaData tmpData = new CittaData(id, (int)citaNeedHeroLevel);
            tmpDataList.Add(tmpData);
        }
        return tmpDataList;
    }

    /// <summary>
    /// Returns the first count entries; count must not exceed the number of ids, and callers later
    /// read the last element, so it must be at least one.
    /// </summary>
    List<CittaData> GetHeroCurCittaList(int count)
    {//取出目前拥有的心法
        List<CittaData> allCittaList = GetHeroCurCitta();
        List<CittaData> tmpList = new List<CittaData>();
        for (int i = 0; i < count; i++)
        {
            tmpList.Add(allCittaList[i]);
        }
        return tmpList;
    }
    /// <summary>
    /// Each attribute row shows the current value; when another level is possible, it also shows
    /// the gain the next level would give, e.g. 12.0 going to 13.5 shows "+1.5".
    /// </summary>
    void UpdateCittaAtt()//直接赋值
    {
        CittaData cittaData = curHaveCittaList[curHaveCittaList.Count - 1];
        // The list element's level is set here, so the attribute values read below are for the
        // current level.
        cittaData.level = (int)citaNeedHeroLevel;
        HeroAttValue[] attList = cittaData.attributeList;
        
        for (int i = 0; i < heroAttAdd.Length; i++)
        {
            if (i >= cittaData.attributeList.Length)
            {
                heroAttAdd[i].SetActive(false);
            }
            else
            {
                heroAttAdd[i].SetActive(true);
                string name = MainToolkit.LookUpDictionary((int)attList[i].id);
                float count = (float)attList[i].value;
                heroAttName[i].text = name;
                CounterMono addCounter = heroAttCount[i].gameObject.GetComponent<CounterMono>();
                // During an upgrade the counter animates to the new value; otherwise Reset sets it
                // directly.
                if (upType != UpType.none)
                {
                    addCounter.value = count;
                }
                else 
                {
                    addCounter.Reset(count);
                }
                if (CanUpLevel(cittaData))
                {
                    CittaData upLevelData = new CittaData(cittaData.cittaId, (int)citaNeedHeroLevel + 1);
                    float upLevelCount = (float)upLevelData.attributeList[i].value;
                    float changeCount = upLevelCount - count;
                    heroAttChange[i].text = "+" + changeCount.ToString("F1");
                    // During a level-up the gain label stays hidden until the counter finishes,
                    // then the coroutine shows it.
                    if (upType == UpType.upLevel)
                    {
                        heroAttChange[i].gameObject.SetActive(false);
                        StartCoroutine(DelayUpdateAddDeltaUI(heroAttChange[i], addCounter, cittaData));
                    }
                    else
                    {
                        heroAttChange[i].gameObject.SetActive(true);
                    }
                }
                else
                {
                    heroAttChange[i].gameObject.SetActive(false);
                }
            }
        }
        // Layouts are remapped after the active states change so rows close up around the hidden
        // attribute slots.
        for (int i = 0; i < heroAttAdd.Length; i++)
        {
            FlowChildrenTrans flow = heroAttAdd[i].GetComponent<FlowChildrenTrans>();
            if (flow != null)
            {
                flow.Remap();
            }
        }
    }

    /// <summary>
    /// Plays a looping count sound while the counter animates, waiting one frame per check, then
    /// stops it and shows the gain label only if another level is still possible. The sound handle
    /// is kept in the shared AudioTmp field.
    /// </summary>
    System.Collections.IEnumerator DelayUpdateAddDeltaUI(UILabel label, CounterMono counter, CittaData cittaData)
    {
        AudioTmp = null;
        while (true)
        {
            if (AudioTmp == null)
            {
                AudioTmp = AudioSystem.instance.play(253, null, AudioSystem.SwitchType.Fade, null);
            }
			if (!counter.isComplete)			
			{yield return 1; continue;}
			if(AudioTmp != null)	
			{
				AudioTmp.stop();
				AudioTmp = null;
			}
            label.gameObject.SetActive(true); 
            if (!CanUpLevel(cittaData))
            {
                label.gameObject.SetActive(false);
            }
            yield break;
        }
    }

    /// <summary>
    /// Rebuilds the cost list from scratch: the previous cloned buttons are destroyed, then a clone
    /// of consumeBtn is made for each non-zero item id. The call ends the busy state by resetting
    /// upType, upLevelType and isBegin.
    /// </summary>
    void UpdateConsumeItem()
    {
		upAutoLevelable = true;
		upAutoFiveLevelable = true;
		if (itemList != null)
		{
			itemList.Clear();
		}
		if (buttonList != null)
		{//把消耗品一个个实例--
			for (int i = 0; i < buttonList.Count; i++)
			{
				UnityEngine.Object.DestroyImmediate(buttonList[i]);
			}
			buttonList.Clear();
		}
		
		// Index citaBeginLevel - 1 is the last owned citta, the same element that the other
		// methods take as Count - 1.
		CittaData cittaData = curHaveCittaList[(int)citaBeginLevel - 1];

		// When neither a level nor a grade is possible and the table has no further row, the final
		// page replaces the cost page.
		if(!CanUpLevel(cittaData)  && !CanUpGrade(cittaData) && !cittaMaxLevel)
		{
			rightPage.SetActive(false);
			FinalPage.SetActive(true);
			return;
		}

		// A grade costs the next table row's books and grade_coin, while a level costs the current
		// row's itemid, itemnum and coin. The two branches exclude each other because CanUpGrade
		// needs the level at or above nextLevelCitta and CanUpLevel needs it below.
		if (CanUpGrade(cittaData))
		{//可以升阶
			upLevelOnceBtn.gameObject.SetActive(false);
			upLevelMaxBtn.gameObject.SetActive(false);
			upGradeBtn.gameObject.SetActive(true);
			upGradeBtn.disable = true;
			CittaBase nowCitta = TableManager.GetInstance().GetData<CittaBase>(cittaData.cittaId);
			CittaBase nextCitta = TableManager.GetInstance().GetData<CittaBase>(cittaData.cittaId + 1);
			if (nextCitta == null)
			{
				LogManager.GetInstance().LogError("错误：不能继续升阶", LogManager.ModuleFilter.Default, null);
				return;
			}
			int[] bookIds = nextCitta.book;
			for (int i = 0; i < bookIds.Length; i++)
			{
				// Zero ids are skipped, but i still indexes book_num, so the counts stay aligned
				// with the id slots.
				if(bookIds[i] == 0)
				{
					continue;
				}
				GameObject instanceBtn = UnityEngine.Object.Instantiate(consumeBtn.gameObject)as GameObject;
				instanceBtn.SetActive(true);
				instanceBtn.transform.parent = consumeBtn.transform.parent;
				instanceBtn.transform.localScale = Vector3.one;
				buttonList.Add(instanceBtn);


                BagData.Item citaBook = new BagData.Item(bookIds[i]);
                UISprite icon = ComponentToolkit.FindChildByNameWithType<UISprite>(instanceBtn, "m_Icon");
                GHelper.setSprite(icon, citaBook.itemBase.sprite);
                UISprite qualityBox = ComponentToolkit.FindChildByNameWithType<UISprite>(instanceBtn, "m_Box");
                GHelper.setSprite(qualityBox, Formatter.ReflectLevelBoxSpr(citaBook.itemBase.quality, false));
                UILabel count = ComponentToolkit.FindChildByNameWithType<UILabel>(instanceBtn, "m_IconCount");
                int count2 = BagData.Instance.CountItem(citaBook.itemBase.id);
                // The count text starts with one color tag when the bag holds enough and the other
                // when it is short, followed by held/needed.
                count.text = string.Format("[{0}]{1}/{2}", count2 >= nextCitta.book_num[i] ? "44DEB1" : "EC186E", count2.ToString(), nextCitta.book_num[i].ToString());
                itemList.Add(citaBook);
                //判断物品数量是否能够满足
                if (count2 < nextCitta.book_num[i])
                {
                    upAutoFiveLevelable = false;
                }
			}
			consumeCoinTxt.text = string.Format("[{0}]{1}/{2}", (int)PlayerManager.GetInstance().coin >= nextCitta.grade_coin ? "44DEB1" : "EC186E", PlayerManager.GetInstance().coin.ToString(), nextCitta.grade_coin.ToString());
			if ((int)PlayerManager.GetInstance().coin < nextCitta.grade_coin)
			{
				upAutoFiveLevelable = false;
			}
			// The button's disable property takes the value of the grade affordability flag.
			upGradeBtn.disable = upAutoFiveLevelable ? true : false;
		}
		//  升级
		if (CanUpLevel(cittaData))
		{//可以升级
			upLevelOnceBtn.gameObject.SetActive(true);
			upLevelMaxBtn.gameObject.SetActive(true);
			upGradeBtn.gameObject.SetActive(false);
			upLevelOnceBtn.disable = true;
			upLevelMaxBtn.disable = true;
			CittaBase nowCitta = TableManager.GetInstance().GetData<CittaBase>(cittaData.cittaId);
			int[] bookIds = nowCitta.itemid;
			for (int i = 0; i < bookIds.Length; i++)
			{
				if( bookIds[i] == 0)
				{
					continue;
				}
				GameObject instanceBtn = UnityEngine.Object.Instantiate(consumeBtn.gameObject) as GameObject;
				instanceBtn.SetActive(true);
				instanceBtn.transform.parent = consumeBtn.transform.parent;
				instanceBtn.transform.localScale = Vector3.one;
				buttonList.Add(instanceBtn);


                BagData.Item citaBook = new BagData.Item(bookIds[i]);
                UISprite icon = ComponentToolkit.FindChildByNameWithType<UISprite>(instanceBtn, "m_Icon");
                GHelper.setSprite(icon, citaBook.itemBase.sprite);
                UISprite qualityBox = ComponentToolkit.FindChildByNameWithType<UISprite>(instanceBtn, "m_Box");
                GHelper.setSprite(qualityBox, Formatter.ReflectLevelBoxSpr(citaBook.itemBase.quality, false));
                UILabel count = ComponentToolkit.FindChildByNameWithType<UILabel>(instanceBtn, "m_IconCount");
                int count2 = BagData.Instance.CountItem(citaBook.itemBase.id);
                count.text = string.Format("[{0}]{1}/{2}", count2 >= nowCitta.itemnum[i] ? "44DEB1" : "EC186E", count2.ToString(), nowCitta.itemnum[i].ToString());
                itemList.Add(citaBook);
				if (count2 < nowCitta.itemnum[i])
				{
					upAutoLevelable = false;
				}
			}

			consumeCoinTxt.text = string.Format("[{0}]{1}/{2}", (int)PlayerManager.GetInstance().coin >= nowCitta.coin ? "44DEB1" : "EC186E", PlayerManager.GetInstance().coin.ToString(), nowCitta.coin.ToString());
			if ((int)PlayerManager.GetInstance().coin < nowCitta.coin)
			{
				upAutoLevelable = false;
			}
			// The once and max buttons take their disable values from upAutoLevelable and
			// upMaxLevelable; the latter is set by the call just before its use.
			upLevelOnceBtn.disable = upAutoLevelable ? true : false;

			maxUpLevelNum = GetCanUpLevelMaxLv(cittaData);
			upLevelMaxBtn.disable = upMaxLevelable ? true : false;
		}

		ButtonAgent button;
		if (buttonList != null)
		{
			for (int i = 0; i < buttonList.Count; i++)
			{
				button = buttonList[i].GetComponent<ButtonAgent>();
				button.onClickEvent = new UIEventListener.VoidDelegate(OnStuffClick);
			}
		}
		// The coin label's parent button gets the same click handler, which OnStuffClick tells
		// apart by transform.
		if ((bool)consumeCoinTxt)
		{
			ButtonAgent coinItem = consumeCoinTxt.transform.parent.GetComponent<ButtonAgent>();
			coinItem.onClickEvent = new UIEventListener.VoidDelegate(OnStuffClick);
		}

		MapChildrenTrans mapChildren = consumeBtn.transform.parent.GetComponent<MapChildrenTrans>();
		if ((bool)mapChildren)
		{
			mapChildren.Remap();
		}
		upType = UpType.none;
		upLevelType = UpLevelType.none;
		isBegin = false;
    }

    /// <summary>
    /// Needs the current level to have reached the citta's next-level requirement and a further
    /// table row to exist.
    /// </summary>
    bool CanUpGrade(CittaData cittaData)//是否可进阶
    {
        if ((int)m_TargetActor.m_HeroCitta >= cittaData.nextLevelCitta && cittaMaxLevel)
        {
            return true;
        }
        return false;
    }

    bool CanUpLevel(CittaData cittaData)  //这个心法是否可升级
    {
        if ((int)m_TargetActor.m_HeroCitta < cittaData.nextLevelCitta)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The step count is capped by the levels left before the next grade, up to 10, and by how many
    /// times each item and the coin cost can be paid. For example, 4 levels left, 5 held of an item
    /// that costs 2, and enough coin for 10 give min(2, 4) = 2. Since 2 is below 4, upMaxLevelable
    /// becomes false.
    /// </summary>
    int GetCanUpLevelMaxLv(CittaData cittaData)
    {
        int still = cittaData.nextLevelCitta - (int)citaNeedHeroLevel;
        if (still >= 10)
        {
            still = 10;
        }
        // One slot per item plus a last slot for coin; a cost of zero counts as unlimited, i.e.
        // the cap.
        int[] upLevelNums = new int[cittaData.itemIds.Length + 1];
        for (int i = 0; i < cittaData.itemIds.Length; i++)
        {
            int haveNum = BagData.Instance.CountItem(cittaData.itemIds[i]);
            if (cittaData.itemNum[i] == 0)
            {
                upLevelNums[i] = still;
            }
            else
            {
                upLevelNums[i] = haveNum / cittaData.itemNum[i];
                if (upLevelNums[i] > still)
                {
                    upLevelNums[i] = still;
                }
            }
        }
        if (cittaData.coin != 0)
        {
            upLevelNums[upLevelNums.Length - 1] = (int)PlayerManager.GetInstance().coin / cittaData.coin;
        }
        else
        {
            upLevelNums[upLevelNums.Length - 1] = still;
        }
        if (upLevelNums[upLevelNums.Length - 1] > still)
        {
            upLevelNums[upLevelNums.Length - 1] = still;
        }
        // The smallest slot is the most levels every cost can cover at once.
        int minCanUpMaxLv = upLevelNums.Min();
        if (minCanUpMaxLv < still)
        {
            upMaxLevelable = false;
        }
        else
        {
            upMaxLevelable = true;
        }
        return minCanUpMaxLv;

    }

    /// <summary>
    /// Only type 1002 triggers a refresh, and only while no upgrade is in flight.
    /// </summary>
    void OnPlayerDataChanged(int type, object valueObj)
    {
        if (type == 1002)
        {
            if (m_TargetActor != null)
            {
                if (upType == UpType.none)
                {
                    UpdateConsumeItem();
                }
            }
        }
    }

    void OnItemChanged(int id, int count)
    {
        if (m_TargetActor != null)
        {
            if (upType == UpType.none)
            {
                UpdateConsumeItem();
            }
        }
    }

    /// <summary>
    /// A hero data change redraws both the page and the costs, but not mid-upgrade, so the
    /// animation's final callback does the refresh instead.
    /// </summary>
    void onDataChanged(int dataType, object valueObj = null)
    {
        if (m_TargetActor != null)
        {
            if (upType == UpType.none)
            {
                UpdateCittaPage();
                UpdateConsumeItem();
            }
        }
    }

    /// <summary>
    /// Zero means success: the hero's change listeners and the static callbacks are told before the
    /// fly effects start. Any other value clears the busy state and shows a message.
    /// </summary>
    void onCittaUpGradeHandle(int isSuccess, object orgMsg)
    {
        if (isSuccess == 0)
        {
			HeroManager.NotifyHeroChanged(m_TargetActor, HeroDataType.citta_upLevel);
			HeroManager.NotifyHeroChanged(m_TargetActor, HeroDataType.citta_upGrade);
            if (OnCorrectStrChanged != null)
            {
                foreach (var tmpFunc in OnCorrectStrChanged)
                {
                    tmpFunc();
                }
            }
			PlayCittaUpEffect();
        }
        else
        {
            LogManager.GetInstance().LogError("收到消息，错误 需要同步数据", LogManager.ModuleFilter.Default, null);
            upType = UpType.none;
            upLevelType = UpLevelType.none;
            MsgCenter.ShowMessage(5009);
            isBegin = false;
        }
    }


    /// <summary>
    /// A level-up flies to the current slot's icon and a grade to the next slot's. Each cost button
    /// sends flyNumber clones that start DelayTime apart, and each button starts flyTime * 0.4
    /// after the previous one. With the defaults, button 0 sends at 0, 0.25 and 0.5 s and button 1
    /// at 0.1, 0.35 and 0.6 s.
    /// </summary>
    void PlayCittaUpEffect()
    {//创建目标心法与消耗品的飞行目标
        for (int i = 0; i < heroAttChange.Length; i++)
        {
            heroAttChange[i].gameObject.SetActive(false);
        }
        if (upType == UpType.upLevel || upType == UpType.upGrade)
        {//要升级时，
            if (upType == UpType.upLevel)
            {
                stuffTrans = cittaIcon[(int)citaBeginLevel - 1].gameObject.transform;
            }
            else
            {
                stuffTrans = cittaIcon[(int)citaBeginLevel].gameObject.transform;
            }
            effectTransform = new Transform[buttonList.Count];
            for (int i = 0; i < buttonList.Count; i++)
            {
                effectTransform[i] = buttonList[i].transform;
            }

        }
        int flyNumber = 3;
        if (upType == UpType.upGrade)
        {//进阶只飞3个
            flyNumber = upGradeFlyNum;
        }
        else if (upType == UpType.upLevel)
        {
            if (upLevelType == UpLevelType.upLevelOnce)
            {
                flyNumber = upOnceFlyNum;
            }
            else if (upLevelType == UpLevelType.upLevelMax)
            {
                flyNumber = UpTenFlyNum;
            }
        }

		AudioSystem.instance.play(105,null,AudioSystem.SwitchType.Fade,null);
		
        float fDelayTime = 0f;
        still = 0;
        AudioSystem.instance.play(235,null,AudioSystem.SwitchType.Fade,null);
		// With no cost buttons, the final callback runs at once so the page still refreshes and
		// the busy state ends.
		if (effectTransform.Length == 0)
		{//没有消耗品按钮时直接刷新
			StuffTouchCallback(null, 0f);
			return;
		}

		for (int i = 0; i < effectTransform.Length; i++)
		{
			PushEffect PushCom = buttonList[i].GetComponent<PushEffect>();
			if (PushCom == null)
			{
				PushCom = buttonList[i].AddComponent<PushEffect>();
			}

			for (int j = 0; j < flyNumber; j++)
			{//每个conssuct Button中复制flyNumber个实例
				
				// The clone from the last button's last round starts latest, so it is the one that
				// gets the refreshing callback.
				bool bLast = (j == flyNumber - 1) && (i == effectTransform.Length - 1);
				GameObject refetchableFly = ComponentToolkit.FindChildByName(effectTransform[i].gameObject, "Fly");
				
				GameObject fly = EffectCloneItem(refetchableFly.transform);
				fly.name = "push_clone";
				EffectManager.Instance.play(flyId, null, fly, null, null, 0);

                PushCom.Push(null, effectTransform[i].position, stuffTrans.position, srcSpeed, flyTime, fDelayTime + DelayTime * j, fly, (!bLast) ? new PushEffect.TouchCallback(StuffEveryTouchCallBack) : new PushEffect.TouchCallback(StuffTouchCallback), false);
            }
            fDelayTime += flyTime * 0.4f;
        }
    }

    /// <summary>
    /// Each arrival restarts the burst effect on the target icon, so only one burst plays at a
    /// time.
    /// </summary>
    void StuffEveryTouchCallBack(object param, float time)//接收时候处理接收所有物品的表现
    {
		if(boomEffect != null)
		{
			boomEffect.stop();
			boomEffect = null;
		}
		if (upType == UpType.upLevel)
		{
			boomEffect =  EffectManager.Instance.play(upLevelBoomId, null, cittaIcon[(int)citaBeginLevel - 1].gameObject, null, null, 0);
		}
		else if (upType == UpType.upGrade)
		{
			boomEffect =  EffectManager.Instance.play(upGradeBommId, null, cittaIcon[(int)citaBeginLevel].gameObject, null, null, 0);
		}
        still++;
        AudioSystem.instance.play(108,null,AudioSystem.SwitchType.Fade,null);
    }

    /// <summary>
    /// Refreshes while upType still holds the upgrade kind, so the bar and counters animate;
    /// UpdateConsumeItem then resets upType to none.
    /// </summary>
    void StuffTouchCallback(object param, float time)//接收时候处理接收一个物品的表现
    {
		if(boomEffect != null)
		{
			boomEffect.stop();
			boomEffect = null;
		}
		if (upType == UpType.upLevel)
		{
			boomEffect =  EffectManager.Instance.play(upLevelBoomId, null, cittaIcon[(int)citaBeginLevel - 1].gameObject, null, null, 0);
		}
		else if (upType == UpType.upGrade)
		{
			boomEffect =  EffectManager.Instance.play(upGradeBommId, null, cittaIcon[(int)citaBeginLevel].gameObject, null, null, 0);
		}
        UpdateCittaPage();
        UpdateConsumeItem();

    }

    private GameObject EffectCloneItem(Transform mTransform)
    {
        GameObject clone = null;
        clone = ComponentToolkit.Copy(mTransform.gameObject);
        return clone;
    }
    private Effect boomEffect;//爆炸特效

    /// <summary>
    /// Returns false only for null. A hero whose citta level is 0 gets the compose window for the
    /// first citta's compose item instead of this window.
    /// </summary>
    public static bool ShowCittaWin(ActorData actorData)
    {//需要传进来，当前选中的英雄，m_TargetActor；
        if (actorData == null)
        {
            return false;
        }
        int beginLevel = (int)actorData.m_HeroCittaLv;
        int level = (int)actorData.m_HeroCitta;

        if (level == 0)
        {
            string cittaString = TableManager.GetInstance().GetData<HeroBase>(actorData.m_Id).citta;
            int[] cittaIdList = MainToolkit.StringToIntArray(cittaString, ',', true);
            int showId = TableManager.GetInstance().GetData<CittaBase>(cittaIdList[0]).composeId;
           
			int consumeId = TableManager.GetInstance().GetData<Compose>(showId).item;
			UpGradeWindow.ShowUpgradeWindow(UpGradeWindow.ActionType.Compose, consumeId, new BagData.Item(consumeId), false);
        }
        else
        {
            // Assigned before the jump because Start reads it when the window is created.
            m_TargetActor = actorData;
            WindowActor.mWinManager.JumpToWindow(m_WinName, WindowActor.JumpType.forward, null,null);
        }
        return true;
    }
}
