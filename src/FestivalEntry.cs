/*
 * Shows the festival activity's entry point and keeps it in step with the activity's timeline.
 * Once a second, UpdateState compares the current time with the start, end, close and hide times
 * from the activity manager's config. It uses them to show or hide activeRoot and to fill the
 * countdown label. The red point follows a user-record flag, which is checked on enable and on the
 * manager's "showPoint" notification. Start registers the change handler with the manager, and
 * OnDestroy removes it and stops the timer.
 */
using UnityEngine;
using System;

public class FestivalEntry : MonoBehaviour
{
  public GameObject activeRoot;
  public UILabel mTxtLeftTime;
  public ButtonAgent mActivityBtn;
  public MapChildrenTrans mMapChild;
  public UnityEngine.GameObject redPoint;
 

  private FestivalActiveManager man;

  public void OnEnable()
  {
    // Only the key's existence is tested here, while OnDataChange also requires the stored boolean
    // to be true.
    if (RecordManager.instance.userRecord.HasKey(FestivalActiveWindow.QueFlag))
    {
      redPoint.SetActive(true);
    }
    else
    {
     redPoint.SetActive(false);
    }
  }

  void Start() {
    // If this lookup gives no FestivalActiveManager, the timer still ticks but UpdateState does
    // nothing and clicks are ignored.
    man = OperateActivityManager.instance.FindActivity(1140850736) as FestivalActiveManager;
    // A zero delay runs the first update at once, then once per second.
    InvokeRepeating("UpdateState", 0, 1);
    if(man != null)
    {
      man.notifyList.Add(this.OnDataChange);
    }
    mActivityBtn.btnListener = onBtn_Click;
  }

  private void onBtn_Click (GameObject go) {
    if (man == null) return;
    DateTime present = MoDateUtil.Now;
    DateTime hideTime, endTime, closeTime; 
    TimeRange tr = man.config.timeRange;
    hideTime = tr.hideTime;
    // The bool result is ignored; only the endTime and closeTime filled for the present moment are
    // used.
    man.config.timeRange.HasFirstTimeRange(present,out endTime,out closeTime);
    // The window opens only strictly between the end time and the hide time; at any other time
    // message 377 is shown instead.
    if(present < hideTime && present > endTime)
    {
      WindowActor.instance.RedirectToWindow("FestivalActiveWindow",WindowActor.JumpType.forward,null);
    }
    else
    {
      MsgCenter.ShowMessage(377);

    }
  }

  void OnDataChange(string type,object arg)
  {
      // This handler only ever turns the red point on; hiding it is left to OnEnable.
      if(type == "showPoint")
    {

      if(RecordManager.instance.userRecord.HasKey(FestivalActiveWindow.QueFlag) && RecordManager.instance.userRecord.GetBoolean(FestivalActiveWindow.QueFlag,false))
        {
          redPoint.SetActive(true);
        }
    }
  }

  void UpdateState() {
    if (man != null) {
      DateTime present = MoDateUtil.Now;
      DateTime startTime, endTime, closeTime, hideTime; 
      TimeRange tr = man.config.timeRange;
      startTime = tr.startTime;
      tr = man.config.timeRange;
      tr.HasFirstTimeRange (present,out endTime,out closeTime);
      hideTime = man.config.timeRange.hideTime;


      // Phases run in order: before start the entry is hidden, before end it counts down to end,
      // before close it counts down to close, before hide it shows fixed text, and after that it
      // is hidden and polling stops.
      if (present < startTime) {
        activeRoot.SetActive(false);
      }
      else if(present < endTime) {
        TimeSpan ts = endTime - present;
        int day = ts.Days;
        // Days counts whole days, so 2 days 23 hours left still shows; 3 days or more hides the
        // entry.
        if(day > 2)
        {
          activeRoot.SetActive(false);
        }
        else
        {
          if (day >= 1)
          {
            activeRoot.SetActive(true);
            mTxtLeftTime.text =Strings.LookUpDictionary(270040) + day +Strings.LookUpDictionary(241403); 
          }
          else
          {
            activeRoot.SetActive(true);
            // Here day is 0, so 5h 3m 9s left renders as "05:03:09" on a new line.
            int hour = day *24+ts.Hours;
            mTxtLeftTime.text = Strings.LookUpDictionary(270040) +"\n"+ String.Format("{0:00}:{1:00}:{2:00}",hour,ts.Minutes,ts.Seconds);
          }
        }
      }
      else if(present < closeTime)
      {
        activeRoot.SetActive(true);
        TimeSpan ts = closeTime - present;
        int day = ts.Days;
        if(day >= 1)
        {
          mTxtLeftTime.text =Strings.LookUpDictionary(270041) + day +Strings.LookUpDictionary(241403); 
        }
        else
        {
          mTxtLeftTime.text = Strings.LookUpDictionary(270041) +"\n"+ String.Format("{0:00}:{1:00}:{2:00}",ts.Hours,ts.Minutes,ts.Seconds);
        }


      }
      else if(present < hideTime)
      {
        activeRoot.SetActive(true);
        mTxtLeftTime.text = Strings.LookUpDictionary(270042);
      }
            else {
                activeRoot.SetActive(false);
                // InvokeRepeating is only set up in Start, so this instance stops updating for
                // good.
                CancelInvoke("UpdateState");
            }
    }
  }

  public void OnDestroy()
  {
    if (man != null)
    {
      man.notifyList.Remove(this.OnDataChange);
    }
    CancelInvoke("UpdateState");
  }
}
