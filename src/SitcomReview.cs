/*
 * When the component wakes, replays one after another the sitcoms tied to the current battle area,
 * then returns to the Main scene. Awake filters and orders the trigger rows. onSitcomComplete then
 * pops the next id and plays it through a coroutine, passing itself as the completion callback, so
 * each finished sitcom starts the next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ElviTix.TableUtility;

public class SitcomReview : MonoBehaviour {
    private static SitcomReview mInstance;
	
    private List<TableSitcomTrigger> triggers = new List<TableSitcomTrigger>();

    void Awake()
    {
        mInstance = this;
        int scene = DataManager.Instance.BattleInfo.curAreaID;
        BattleSceneManager.GetInstance().CurrentMissionResult = 0;
        Dictionary<int, TableBase> tables = TableManager.GetInstance().GetDataPool(typeof(TableSitcomTrigger));
        foreach (KeyValuePair<int, TableBase> item in tables)
        {
            TableSitcomTrigger sitcomTrigger = item.Value as TableSitcomTrigger;
            // A row is kept when it matches the area, has triggertime 2, and has executetype 0 to
            // 6 or exactly 10; types 7 to 9 and anything above 10 are skipped.
            if (sitcomTrigger.area != scene || sitcomTrigger.triggertime != 2
				|| sitcomTrigger.executetype > 6 && sitcomTrigger.executetype != 10)
            {
				/*
				 * 0：战斗中该回合结束剧情
				 * 1：战斗开始剧情（目前剧情10用作此功能，战斗开始时播放剧情）
				 * 2：战斗结束剧情
				 * 3：回合结束剧情（战斗中该回合结束剧情）
				 * 4：整个战斗结束剧情（只能重玩时看，重玩非战斗结束剧情）
				 * 5：首杀剧情
				 * 6：普通剧情（任意位置任意时间可调起）
				 * 7：卡牌技能剧情（暂不用）
				 */
                continue;
            }
            triggers.Add(item.Value as TableSitcomTrigger);
        }
        // Sorts by ascending executetype, so a type 2 row plays before a type 5 row.
        triggers.Sort((x, y) => x.executetype - y.executetype);

        onSitcomComplete();
    }
    public static SitcomReview Instance {
        get
        {
            return mInstance;
        }
    }

    /// <summary>
    /// Number of triggers still waiting to play; m_iIndex returns the same count.
    /// </summary>
    public int listSite
    {
        get {
            return triggers.Count;
        }
    }
    public int m_iIndex { get { return listSite; } }
    
    public void close()
    {
        // Emptying the list first means the next onSitcomComplete loads Main instead of another
        // sitcom.
        triggers.Clear();
        SitcomSystem.Instance.skip();
    }
    void OnDestroy()
    {
        mInstance = null;
        DataManager.Instance.BattleInfo.needPlayHalftimeSit = false;
        DataManager.Instance.BattleInfo.bSitcomReview = false;
    }

    private void onSitcomComplete()
    {
        // When no triggers remain, including when none matched in Awake, Main is loaded.
        if (triggers.Count < 1) {
            SceneManager.Instance.loadScene("Main");
            return;
        }
        int triggerid = triggers[0].id;
        triggers.RemoveAt(0);

        DataManager.Instance.BattleInfo.notify((int)DataInfoType.DIT_REFRESH_SET_INFO, null);
        StartCoroutine(playSitcom(triggerid));
    }

    IEnumerator playSitcom(int id)
    {
        // 等待这小段时间完成渲染
        yield return new WaitForEndOfFrame();

        // Places the main camera at (0,-200,0) looking straight down before the sitcom starts.
        Camera.main.transform.position = new Vector3(0, -200, 0);
        Camera.main.transform.rotation = Quaternion.Euler(90, 0, 0);
        SitcomSystem.Instance.ReviewTrigger(id, onSitcomComplete);
    }
	
}
