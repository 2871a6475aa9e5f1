/*
 * Shows the main-screen entry for a timed monster dungeon while FBData reports a nextFBType. It
 * listens to FBData change events of type 2, runs a 0.3 s repeating countdown of 600 s from
 * openTime, and hides itself and clears nextFBType when time runs out. Clicking it copies
 * openFBType into curFBType and opens "FightFBWindow".
 */
using UnityEngine;
using com.game.manager;
using com.game.module.map;
using StoryCtrl;

public class MonsterFBMainEntry : MonoBehaviour
{
    public UILabel monsterTimeLb;
    public MapChildrenTrans mMapChild;

    FBData fb;

    void Start()
    {
        // Any failure while hooking up hides the entry and logs it instead of throwing.
        try
        {
            fb = DataManager.Instance.fbData;
            fb.dataChanged += onDataChange;
            UIEventListener.Get(gameObject).onClick = onClick;


            // Called by hand once so the first view matches the current data before any event
            // arrives.
            onDataChange(2);
        }
        catch (System.Exception e)
        {
            gameObject.SetActive(false);
            LogManager.GetInstance().LogException("MonsterFBMainEntry Start Error.", e);
        }
    }

    /// <summary>
    /// Unsubscribing stops FBData from calling this object after it is destroyed.
    /// </summary>
    void OnDestroy()
    {
        fb.dataChanged -= onDataChange;
    }
    
    private void onClick(GameObject go)
    {
        DataManager.Instance.fbData.curFBType = fb.openFBType;
        DataManager.Instance.fbData.windowState = 1;

        WindowActor.Instance.JumpToWindow("FightFBWindow", WindowActor.JumpType.forward);
    }

    void onDataChange(int type, object d = null)
    {
        if (type != 2)
            return;

        gameObject.SetActive(fb.nextFBType != 0);

        if (gameObject.activeSelf)
        {
            mMapChild.Remap();
        }

        // freeDataChange is reset after the sound plays, so it sounds once for each time the flag
        // is raised.
        if (gameObject.activeSelf && fb.freeDataChange)
        {
            AudioSystem.Instance.play(169);
            fb.freeDataChange = false;
        }

        if (fb.nextFBType > 0)
        {
            InvokeRepeating("updateMonsterFBTime", 0f, 0.3f);
        }
    }

    void updateMonsterFBTime()
    {
        // Server time and openTime are in milliseconds, since the difference is divided by 1000
        // below. A negative difference is only logged, which gives a countdown above 600 s.
        long timeDet = DataManager.Instance.timeData.serverTime - DataManager.Instance.fbData.openTime;
        if (timeDet < 0)
        {
            LogManager.GetInstance().LogError("time error now=" + DataManager.Instance.timeData.serverTime + ",old=" + DataManager.Instance.fbData.openTime);
        }

        // The cast happens before the division. For example, 125000 ms elapsed gives 600 − 125 =
        // 475 s, shown as 07:55 after the text looked up by id 240232.
        int closeCD = 600 - (int)timeDet / 1000;
        if (closeCD < 0)
        {
            DataManager.Instance.fbData.nextFBType = 0;
            gameObject.SetActive(false);
            return;
        }

        int seconds = closeCD % 60;
        int minutes = closeCD / 60;

        monsterTimeLb.text = GHelper.id2Str(240232) + string.Format("{0:00}:{1:00}", minutes, seconds);
    }
}
