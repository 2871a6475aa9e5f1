/*
 * Runs a daily quiz on a static list of question ids, fetched from the server when absent and
 * shared by every instance until Clear drops it. The player's AnswerTimes packs two counts: the
 * low 16 bits index the current question in IdList, and the high 16 bits are shown as a progress
 * count. A click on an option sends CSDoExercise. DoExercise marks the result with option tweens,
 * shows a streak hint and schedules InitInfo after ShowAnsTime to load the next question. The
 * tween's finish callback, onRoundOver, shows the extra reward once every question is answered.
 * isAnswering locks the options from the click until InitInfo or a rejected answer clears it.
 */
using UnityEngine;
using ElviTix.TableUtility;
using System.Collections.Generic;
using com.elvitix.mo.message;


public class AnswerActivityWindow : WindowActor
{
		#region Member Variables
    public const string sCacheKey = "AnswerActivityWindow";

    public override string CacheKey { get { return sCacheKey; } }

    public UILabel Info;

    public UILabel RightText;

    public UILabel FaultText;

    public UILabel Reward;

    public UILabel PlayerInfo;

    public UILabel[] AnswerLab;

    public UISprite[] RightNotice;

    public UISprite[] FaultNotice;

    public Transform ExtraReward;

    public GameObject RewardItem;

    public UIPanel HolderPanel;

    public GameObject[] Options;
    /// <summary>
    /// Static, so it outlives this window; Start only requests questions when it is null.
    /// </summary>
    public static List<int> IdList;

    private ActivityQuestion Question;

    private bool isRightAnswer;//判断此题是否答对

    private int RightTimes = 0; 

    private int FaultTimes = 0;

    private List<GameObject> rewardItem = new List<GameObject>();

    /// <summary>
    /// Shuffled permutation of 1..optionNum: option i shows answer Correlation[i] - 1 of
    /// Question.Ans.
    /// </summary>
    private List<int> Correlation = new List<int>();

    private bool isAnswering = false;//是否正在答题

    /// <summary>
    /// Index of the option showing Question.Ans[0], which the code treats as the correct answer.
    /// </summary>
    private int RightTag = -1;

    private int SelectedAns = -1;

    private TweenCtrl tween_fault;

    private TweenCtrl tween_next;

    public float ShowAnsTime = 1f;

    private int TotalReward;//总奖励

    public MapChildrenTrans scaleTrans;

    public TweenCtrl NoticeTween;
		#endregion

		#region Public Methods

    protected override void Start()
    {
        ExtraReward.gameObject.SetActive(false);
        base.Start();
        InitUIEvents();
        if (IdList == null)
        {
            // The reply goes to onGetQuestionsHandle, which fills IdList and calls InitInfo.
            CSSyncQuestions msg = PacketDistributed.CreatePacket(MessageID.CSSyncQuestions) as CSSyncQuestions;
            MainToolkit.Instance.Request(msg, MessageID.SCSyncQuestions, new MainToolkit.RecieveNetMsgBrodcast(onGetQuestionsHandle));
        }
        else
            InitInfo();
        // Removed again in OnDestroy.
        PlayerManager.GetInstance().dataListeners.Add(onPlayerAttChange);
    }

    void onPlayerAttChange(int attKey, object val)
    {
        if ((PlayerAttType)attKey != PlayerAttType.player_answered_times)
            return;

        // When the answered count is reset to 0, all marks are hidden and a fresh question list is
        // requested. FaultNotice is indexed up to RightNotice's length, so both arrays must be the
        // same size.
        if (PlayerManager.GetInstance().AnswerTimes == 0)
        {
            for (int i = 0; i < RightNotice.Length; i++)
            {
                RightNotice[i].alpha = 0;
                FaultNotice[i].alpha = 0;
            }
            Debug.Log("获取新题目");
            CSSyncQuestions msg = PacketDistributed.CreatePacket(MessageID.CSSyncQuestions) as CSSyncQuestions;
            MainToolkit.Instance.Request(msg, MessageID.SCSyncQuestions, new MainToolkit.RecieveNetMsgBrodcast(onGetQuestionsHandle));
        }
    }

    private void InitUIEvents()
    {
        for (int i = 0; i < Options.Length; i++)
        {
            if (null != Options[i])
                UIEventListener.Get(Options[i]).onClick = onAnswered;
        }
        rewardItem.Add(RewardItem);
    }

    private void onAnswered(GameObject go)
    {
        // Ignores clicks while an answer is pending or before a question is loaded.
        if (isAnswering || IdList == null || Question == null)
            return;
        for (int i = 0; i < Options.Length; i++)
        {
            if (Options[i] == go)
            {
                SelectedAns = i;
                break;
            }
        }
        if (SelectedAns < 0 || SelectedAns >= Options.Length)
            return;
        isAnswering = true;
        CSDoExercise exercise = PacketDistributed.CreatePacket(MessageID.CSDoExercise) as CSDoExercise;
        exercise.SetId(Question.ID);
        // The server receives the answer text behind the clicked option, mapped back through
        // Correlation.
        exercise.SetAnswer(Question.Ans[Correlation[SelectedAns] - 1]);
        MainToolkit.Instance.Request(exercise, MessageID.SCDoExercise, new MainToolkit.RecieveNetMsgBrodcast(DoExercise));
    }
    private void InitInfo()
    {
        // A new question is loaded only while the low 16 bits are below IdList.Count. Once all are
        // answered, the last question stays on screen and only the progress line is refreshed.
        if ((PlayerManager.GetInstance().AnswerTimes & 65535) < IdList.Count)
        {
            // Still set when InitInfo follows an answer, so the previous marks are hidden first. A
            // right answer hides the chosen option's right mark; a wrong one hides its wrong mark
            // and the correct option's right mark.
            if (isAnswering)
            {
                if (isRightAnswer)
                    RightNotice[SelectedAns].alpha = 0;
                else
                {
                    FaultNotice[SelectedAns].alpha = 0;
                    RightNotice[RightTag].alpha = 0;
                }
            }
            Question = TableManager.GetInstance().GetData<ActivityQuestion>(IdList[PlayerManager.GetInstance().AnswerTimes & 65535]);
            Info.text = ((PlayerManager.GetInstance().AnswerTimes & 65535) + 1).ToString();

            int optionNum = MainToolkit.IntoIntList(Question.Ans).Count;
         
            Correlation.Clear();
            // Example: with three answers Correlation might be [3, 1, 2], so option 0 shows
            // Ans[2], option 1 shows Ans[0] and RightTag becomes 1.
            Correlation.AddRange(RandomArray(optionNum));

            RightText.text = Strings.LookUpDictionary(Question.Content);
           
            for (int i = 0; i < optionNum; i++)
            {
                Options[i].gameObject.SetActive(true);
                AnswerLab[i].text = Strings.LookUpDictionary(Question.Ans[Correlation[i] - 1]);
                
                if (Correlation[i] - 1 == 0)
                {
                    RightTag = i;
                }
            }
            // Options past the answer count are hidden. Options, AnswerLab and the notice arrays
            // therefore need at least as many entries as the largest question has answers.
            for (int i = optionNum; i < Options.Length; i++)
            {
                Options[i].gameObject.SetActive(false);
            }
        }
        
        int totalTimes = MainToolkit.ConstInteger(373);

        // Shows the high 16 bits of AnswerTimes against a configured total.
        PlayerInfo.text = string.Format(Strings.LookUpDictionary(120963), string.Format("{0}/{1}", (PlayerManager.GetInstance().AnswerTimes >> 16) & 65535, totalTimes));
        // Cleared here, or when the answer is not accepted, so the options stay locked until then.
        isAnswering = false;
    }

    private void DoExercise(int notice_id, object data)
    {
       
        SCDoExercise sedata = data as SCDoExercise;
        // The reward id is kept only when this reply finishes the list, for onRoundOver to look
        // up.
        if (notice_id == 1  || notice_id == 0)
        {
            if ((PlayerManager.GetInstance().AnswerTimes & 65535) == IdList.Count)
            {
                TotalReward = sedata.rewardId;
            }
        }
        if (notice_id == 1)//回答正确
        {
            RightTimes++;
            FaultTimes = 0;
            isRightAnswer = true;
            tween_fault = Options[SelectedAns].GetComponent<TweenCtrl>();
            if (tween_fault)
            {
                tween_fault.onFinished=onRoundOver;
                // This tween's finish drives onRoundOver; InitInfo runs on its own timer after
                // ShowAnsTime.
                tween_fault.Play(new SampleStrFilter("right", false), new TweenCtrl.PlayMode[1]);
            }
            Invoke("InitInfo", ShowAnsTime);
            ShowDialog();
        }
        else if (notice_id == 0)
        {
            RightTimes = 0;
            FaultTimes++;
            isRightAnswer = false;
            tween_fault = Options[SelectedAns].GetComponent<TweenCtrl>();
            if (tween_fault)
            {
                tween_fault.Play(new SampleStrFilter("fault", false), new TweenCtrl.PlayMode[1]);
            }
            // On a wrong answer the correct option also plays its right tween, and that tween's
            // finish triggers onRoundOver instead.
            tween_next = Options[RightTag].GetComponent<TweenCtrl>();
            if (tween_next)
            {
                tween_next.onFinished = onRoundOver;
                tween_next.Play(new SampleStrFilter("right", false), new TweenCtrl.PlayMode[1]);
            }
            Invoke("InitInfo", ShowAnsTime);
            ShowDialog();
        }
        else
        {   
            // Any other code is shown as a message. For 5213 the answered-times attribute is
            // resynced, and onGetAnswerTimes reloads the question on success or unlocks the
            // options on failure.
            MsgCenter.ShowMessage(notice_id);
            if (notice_id == 5213)
            {
               HeroToolkit.SyncPlayerAtt(new MainToolkit.RecieveNetMsgBrodcast(onGetAnswerTimes), PlayerAttType.player_answered_times);
            } 
            else
                isAnswering = false;
        }
    }

    void onGetAnswerTimes(int notice, object obj)
    {
        if (notice == 0)
            InitInfo();
        else
            isAnswering = false;
    }

    void onRoundOver(TweenCtrl.PlayMode mode,bool isForward)
    {
        // Only the forward finish counts. Both finish callbacks are detached so later tweens on
        // these options do not call this again.
        if (isForward)
        {
            bool isComplete = (PlayerManager.GetInstance().AnswerTimes & 65535) == IdList.Count;
            tween_fault.onFinished = null;
            if (null != tween_next)
            {
                tween_next.onFinished = null;
            }
            if (isComplete)
            {
                // The table lookup uses the reward id saved by DoExercise; without a matching
                // entry only the click handler is attached.
                JsonRward reward = TableManager.GetInstance().GetData<JsonRward>(TotalReward);
                if (reward != null)
                {
                    ExtraReward.gameObject.SetActive(true);
                    UIPanel panel = ExtraReward.GetComponent<UIPanel>();
                    if (panel)
                    {
                        // One above HolderPanel's depth so the reward panel draws over the quiz.
                        panel.depth = HolderPanel.depth + 1;
                    }
                    TweenCtrl tween = ExtraReward.GetComponent<TweenCtrl>();
                    if (tween)
                    {
                        tween.PlayForward();
                    }
                    Reward.text = Strings.LookUpDictionary(120965) + string.Format("{0}/{1}", (PlayerManager.GetInstance().AnswerTimes >> 16) & 65535, IdList.Count);

                    // Reward rows are reused by index. rewardItem starts with the template added
                    // in InitUIEvents, and clones are added under its parent when a reward has
                    // more texts.
                    for (int i = 0; i < reward.rewardTexts.Length; i++)
                    {
                        if (i >= rewardItem.Count)
                        {
                            GameObject item = ComponentToolkit.Instantiate(RewardItem.transform.parent, "extraReward" + i, RewardItem);
                            rewardItem.Add(item);
                        }
                        TaskReward taskReward = TaskReward.NewReward(reward.rewardTexts[i]);
                        ItemView itemview = rewardItem[i].GetComponent<ItemView>();
                        if (null != itemview)
                        {
                            itemview.SetReward(taskReward);
                        }
                    }
                    scaleTrans.Remap();
                }
                UIEventListener.Get(ExtraReward.gameObject).onClick = OnClick;
            }
        }
    }

    protected override void  OnDestroy()
    {
        base.OnDestroy();
        PlayerManager.GetInstance().dataListeners.Remove(onPlayerAttChange);
    }
    private void onGetQuestionsHandle(int notice_id, object data)
    {
        SCSyncQuestions sc = data as SCSyncQuestions;

        if (IdList == null)
        {
            IdList = new List<int>();
        }
        else
        {
            // The same list object is refilled when it already exists.
            IdList.Clear();
        }
        IdList.AddRange(sc.nlqids);

        InitInfo();
    }

   
    


    /// <summary>
    /// Drops the shared list so the next Start requests questions again.
    /// </summary>
    public static void Clear()
    {
        Debug.Log("清除昨天的题目");
        if (IdList != null)
        {
            IdList.Clear();
            IdList = null;
        }
    }

    void ShowDialog()
    {
        // Correct streaks of 3-4, 5-6, 7-9 and 10 or more each pick a different hint text, as do
        // wrong streaks of 2-3, 4-5 and 6 or more. Shorter streaks show no hint. DoExercise resets
        // the opposite streak to 0 on every result.
        bool ShowNextHint = true;
        if (isRightAnswer)
        {
            if (RightTimes < 3)
            {
                ShowNextHint = false;
            }
            else
            {
                if (RightTimes >= 3 && RightTimes < 5)
                {
                    FaultText.text = Strings.LookUpDictionary(120954);
                }
                else if(RightTimes>=5&&RightTimes<7)
                {
                    FaultText.text = Strings.LookUpDictionary(120955);
                }
                else if (RightTimes >= 7&&RightTimes<10)
                {
                    FaultText.text = Strings.LookUpDictionary(120956);
                }
                else if (RightTimes >= 10)
                {
                    FaultText.text = Strings.LookUpDictionary(120957);
                }
                NoticeTween.PlayForward();
            }
        }
        else
        {
            if (FaultTimes < 2)
            {
                ShowNextHint = false;
            }
            else if (FaultTimes >= 2 && FaultTimes < 4)
            {
                FaultText.text = Strings.LookUpDictionary(120958);
            }
            else if (FaultTimes >= 4 && FaultTimes < 6)
            {
                FaultText.text = Strings.LookUpDictionary(120959);
            }
            else if (FaultTimes >= 6)
            {
                FaultText.text = Strings.LookUpDictionary(120960);
            }
        }
        if (ShowNextHint)
        {
            NoticeTween.PlayForward();
        }
    }

    void OnClick(GameObject go)
    {
        WindowActor.s_pumpkin.JumpToWindow(null, JumpType.forback);
    }
		#endregion
		
		#region Internal Methods

    public static void UpdateTipView()
    {
        // Reads the first task of group 90; FindGroup's result is used directly, so that group
        // must exist when this is called.
        TOperateActivity task =  OperateActivityManager.Instance.FindGroup(90).ChildAt(0);
        if( task != null )
        {
            task.UpdateState();
            // The tip is on only while the task is in the doing state.
            TipView.TipManager.SetTip(string.Format("OActivity.Complish.{0}.{1}", task.type, task.ID), task.State == TaskState.doing);
        }
    }

    /// <summary>
    /// Returns 1..range in random order by drawing until every value is present, so range 4 yields
    /// something like [2, 4, 1, 3]. A range below 1 gives null and range 1 gives {1}; a positive
    /// seed makes the order repeatable.
    /// </summary>
    private static int[] RandomArray(int range, int seed = 0)
    {
        if (range < 1)
            return null;
        if (range == 1)
            return new int[] { 1 };
        System.Random rd;

        if (seed <= 0)
            rd = new System.Random();
        else
            rd = new System.Random(seed);
        List<int> ls = new List<int>();
        while (ls.Count < range)
        {
            int numCode = rd.Next(1, range + 1);
            if (ls.Contains(numCode))
                continue;
            ls.Add(numCode);
        }
        return ls.ToArray();
    }
		#endregion
}
