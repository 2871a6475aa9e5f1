/*
 * Builds and animates the dungeon map. Awake finds the required normal root and the optional
 * mission, missionzhi and starBox roots, and Start shows the nodes for the current difficulty and
 * fills them. If the first chapter node is empty, an item prefab from FightFBWindow is cloned
 * under every child of each root, and each clone's FBItem takes its stage id from that child's
 * name. Filling the normal root, or changing difficulty, starts showAnimation, which runs the
 * FBItem effects in order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ElviTix.TableUtility;

public class FBMap : MonoBehaviour
{
    Transform _normalRoot;
    Transform _missionRoot;
    /// <summary>
    /// switchDifficultyUI overwrites this with FBData.difficulty, so setDifficulty's guard compares
    /// against that value.
    /// </summary>
    int _difficulty = -1;

    // 噩梦
    Transform _hellRoot;

    // 星将副本
    Transform _starRoot;

    void Awake()
    {
        _normalRoot = GHelper.getSubGameObjectByPath(gameObject, "normal").transform;
        GameObject mission = GHelper.getSubGameObjectByPath(gameObject, "mission");
        if (mission != null)
            _missionRoot = mission.transform;
        mission = GHelper.getSubGameObjectByPath(gameObject, "missionzhi");
        if (mission != null)
            _hellRoot = mission.transform;
        mission = GHelper.getSubGameObjectByPath(gameObject, "starBox");
        if (mission != null)
            _starRoot = mission.transform;
    }

    void Start()
    {
        // Progress in FBData is refreshed before switchDifficultyUI and showFBItem read it.
        DataManager.Instance.FBData.updateLatestFBId();
        _normalRoot.gameObject.SetActive(true);
        switchDifficultyUI();
        showFBItem();
    }

    /// <summary>
    /// 设置当前显示副本是普通 OR 噩梦
    /// </summary>
    public void setDifficulty(int level)
    {
        if (_difficulty == level)
            return;

        _difficulty = level;
        switchDifficultyUI();
        DataManager.Instance.FBData.updateLatestFBId();

        FightFBWindow fbw = WindowManager.Instance.findWindow("FightFBWindow") as FightFBWindow;
        if (fbw != null)
        {
            fbw._rightBt.gameObject.SetActive(fbw.isShowRightBt());
        }
        this.StartCoroutine(showAnimation());
    }

    void switchDifficultyUI()
    {
        _difficulty = DataManager.Instance.FBData.difficulty;

        // Numeric child names are stage ids and show only when the row's group equals the
        // difficulty; for example, a child named 12 whose group is 2 shows on difficulty 2. Other
        // names show only on difficulty 1.
        for (int i = 0; i < _normalRoot.childCount; i++) // 1,2,3……53,随机副本、城主副本
        {
            int levelCount = 0;
            if (!int.TryParse(_normalRoot.GetChild(i).name, out levelCount))
            {
                _normalRoot.GetChild(i).gameObject.SetActive(_difficulty == 1);
            }
            else
            {
                DungeonSchedule dataTemp = TableManager.GetInstance().GetData<DungeonSchedule>(levelCount);
                _normalRoot.GetChild(i).gameObject.SetActive(_difficulty == dataTemp.group);
            }
        }

        if (_missionRoot != null)
            _missionRoot.gameObject.SetActive(_difficulty == 1);

        if (_hellRoot != null)
            _hellRoot.gameObject.SetActive(_difficulty == 1);

        if (_starRoot != null)
            _starRoot.gameObject.SetActive(_difficulty == 2);
    }

    void showFBItem()
    {
        // An empty first chapter node means the items have not been cloned yet, so the fill runs
        // once per map.
        Transform chaperRoot = _normalRoot.GetChild(0);

        if (chaperRoot.childCount < 1)
        {
            FightFBWindow fbWin = WindowManager.Instance.findWindow("FightFBWindow") as FightFBWindow;
            onLoadMapItemFinish(
                fbWin._normalItem,
                _normalRoot,
                null,
                null);

            onLoadMapItemFinish(
                fbWin._missionItem,
                _missionRoot,
                null,
                null);

            onLoadMapItemFinish(
                fbWin._hellItem,
                _hellRoot,
                null,
                null);

            onLoadMapItemFinish(
                fbWin._starItem,
                _starRoot,
                null,
                null);
        }
    }

    void onLoadMapItemFinish(GameObject resObj, object param1 = null,
                                      object param2 = null, object param3 = null)
    {
        GameObject obj = resObj;
        Transform root = param1 as Transform;
        // Optional roots missing from the map arrive as null and are skipped.
        if (!root) return;

        for (int i = 0; i < root.childCount; i++)
        {
            Transform t = root.GetChild(i);

            // Each clone sits at its child's origin with unit scale; FBItem.Start later parses
            // that child's name.
            resObj = Instantiate(obj) as GameObject;
            resObj.transform.parent = t;
            resObj.transform.localPosition = Vector3.zero;
            resObj.transform.localScale = Vector3.one;
        }

        // Only the normal root starts the animation, so it runs once per fill.
        if (root == _normalRoot)
        {
            this.StartCoroutine(showAnimation());
        }
    }

    FBItem getFBItem(int id)
    {
        // Searches inactive nodes too, so a start node hidden by the difficulty filter is still
        // found.
        FBItem[] items = this.GetComponentsInChildren<FBItem>(true);
        for (int i = 0, count = items.Length; i < count; i++)
        {
            if (items[i].contain(id))
                return items[i];
        }
        return null;
    }


    IEnumerator showAnimation()
    {
        // The short wait lets the newly cloned items run Start, which sets FBId and state, before
        // they are queried.
        yield return new WaitForSeconds(0.1f);

        FBData data = DataManager.Instance.FBData;
        FBItem startFb = getFBItem(data.niFbInfo.niFbId);

        if (startFb != null)
            yield return new WaitForSeconds(startFb.showStartEffect());

        bool hasNewFBOpen = false;
        // Only active nodes take part in the unlock and hint steps, unlike in getFBItem.
        FBItem[] fbs = _normalRoot.GetComponentsInChildren<FBItem>();
        for (int i = 0, count = fbs.Length; i < count; ++i)
        {
            if (fbs[i].showUnlockEffect())
                hasNewFBOpen = true;
        }

        // Hints wait one second after any unlock effect so that they appear after it.
        if (hasNewFBOpen)
            yield return new WaitForSeconds(1.0f);

        for (int i = 0, count = fbs.Length; i < count; i++)
        {
            fbs[i].showNextEffect();
        }
    }
}
