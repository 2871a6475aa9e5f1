/*
 * Grid row that stands in while data is fetched. Assigning method either ends the countdown (null)
 * or starts a fetch through OnThis_Click; while the timer runs, Update walks a coloured highlight
 * along the pulling text every onCircleTime seconds, and when the time reaches 0 it shows the
 * failure text. A click after the countdown has ended resets it and calls method again.
 */
using UnityEngine;
using Module.Log;
using Module.LanguageConvert;
using ElviTix.Timers;

public class LoadGridItem : GridItem
{
	public TimeManager.CountDownTimer timer;
	private RefreshMethod mMethod;
	public UILabel tip;
	
	private float cdTimeCache;
	private int curCircle;
	
	private bool isInit;
	public float onCircleTime = 0.1f;
	
	public int textID_Fail = 240597;
	public int textID_Pull = 240596;
	
	public string failString = "faild to pull datas, click this to refresh.";
	public string pullString = "pulling datas,please wait a second.";

	public delegate void RefreshMethod();//刷新方法，拉取数据最好放在这个列表中
	// The refresh method and its countdown under the names callers use.
	public RefreshMethod mReFreshMethod { get { return method; } set { method = value; } }
	public RefreshMethod onLoad { get { return method; } set { method = value; } }
	public RefreshMethod onRefresh { get { return method; } set { method = value; } }
	public TimeManager.CountDownTimer Timer { get { return timer; } }
	public TimeManager.CountDownTimer gameConfig { get { return timer; } }
	public TimeManager.CountDownTimer mLoading { get { return timer; } }
	public TimeManager.CountDownTimer timeInfo { get { return timer; } }

	public RefreshMethod method
	{
		get
		{
			return mMethod;
		}
		set
		{
			mMethod = value;
			if(mMethod == null)
			{
				timer.isOver = true;
			}
			else
			{
				OnThis_Click(gameObject);//刷新
			}
		}
	}
	
	/// <summary>
	/// Runs once; a positive text ID whose lookup is non-empty replaces the default string,
	/// otherwise the default stays.
	/// </summary>
	void GetText()
	{
		//查表赋值
		if(!isInit)
		{
			string temp = textID_Fail<=0?null:Strings.LookUpDictionary(textID_Fail);
			if(!string.IsNullOrEmpty(temp))
			{
				failString = temp;
			}
			
			temp = textID_Pull<=0?null: Strings.LookUpDictionary(textID_Pull);
			if(!string.IsNullOrEmpty(temp))
			{
				pullString = temp;
			}
			isInit = true;
		}
	}
	
	void Start()
	{
		GetText();

		ButtonAgent bt = ButtonAgent.GetButtonAgent(gameObject);
		bt.onClick = OnThis_Click;
	}
	
	protected override void Update ()
	{
		base.Update();
		if(timer.isOver == false)
		{
			// Time reaching exactly 0 ends the wait as a failure, and the row can then be clicked
			// to retry.
			if(timer.curTime == 0f)
			{//失败
				timer.isOver = true;

				if(tip)
				{	
					tip.text = failString;
				}
				return;
			}
			
			if(tip)
			{	//加载中提示
				float curTime = timer.curTime;
				// cdTimeCache holds the time of the last step, so the highlight moves once more
				// than onCircleTime has passed; the modulo keeps curCircle below the text length
				// so the inserts in formatText stay in range.
				if(cdTimeCache - curTime > onCircleTime)
				{
					tip.text = formatText(pullString, curCircle, "[000000]", "[415180]");
					curCircle =( curCircle +1)%pullString.Length;
					cdTimeCache = curTime;
				}
			}
		}
	}
	
	private void OnThis_Click(GameObject go)
	{
		// Clicks while a countdown runs are ignored, so method is not called again until it has
		// ended.
		if(timer.isOver == true)
		{
			timer.ResetTime(timer.allTime);//内部isover=false
			timer.isOver = false;//手动解锁(强制完成)
			// Starting the cache at allTime makes the first highlight step wait onCircleTime.
			cdTimeCache = timer.allTime;
				
			GetText();
			if(tip)
			{
				tip.text = formatText(pullString, curCircle, "[000000]", "[415180]");
			}
			if(method!=null)
			{
				method();
			}	
		}
	}
	
	/// <summary>
	/// Example: input "abc", index 1, color "[000000]", close "[415180]" gives "ab[-]c", then
	/// "a[415180]b[-]c", then "[000000]a[415180]b[-]c"; inserting after index first keeps index
	/// valid.
	/// </summary>
	private string formatText(string input, int index, string color, string close)
	{
		if(!string.IsNullOrEmpty(close))
		{
			input =input.Insert(index + 1, "[-]");
			input =input.Insert(index, close);			
		}
		if(!string.IsNullOrEmpty(color))
		{
			input = color + input;
		}
		return input;
	}
}
