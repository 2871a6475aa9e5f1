/*
 * Drives one star button in a star map. Start builds the star's numeric id from the manager's
 * current star-part id and the parent object's name, and reads the star's quality from the
 * TableStarMap table. RefreshItem then shows one of three state objects for that quality, chosen
 * by comparing the id with StarMapManager. Start also wires the click, which selects the star in
 * StarMapManager and turns on its focus object.
 */
using UnityEngine;
using ElviTix.TableUtility;
using Object = UnityEngine.Object;

[System.Serializable]
public class StarStates
{
    public GameObject active_state;
    public GameObject next_state;
    public GameObject inactive_state;
    public GameObject focus_state;
}

public class StarItem : MonoBehaviour {
    /// <summary>
    /// There is one entry per quality and star_quality indexes it, so table qualities 1 to 3 map to
    /// entries 0 to 2.
    /// </summary>
    public StarStates[] star_object = new StarStates[3]; 
    public ButtonAgent button_agent;
    public Transform attribute_win_mount;
    public GameObject temp_object;
    private int star_quality;
    private int state;                                                //0:点亮 1:下一阶段 2:不能点亮
    private int state_id;

    /// <summary>
    /// The values of stateID: a lit star, the next star that can be lit, a star still locked.
    /// </summary>
    public const int STATE_MAXLEVEL = 0;
    public const int STATE_ACTIVATED = 1;
    public const int STATE_UNACitvated = 2;
    public enum StarState
    {
        stage_passed = STATE_MAXLEVEL,
        stage_actived = STATE_ACTIVATED,
        stage_locked = STATE_UNACitvated,
    }

    // The star's state under the names callers use.
    public int currentState { get { return state; } }
    public StarState isActive { get { return (StarState)state; } }
    public int m_starId { get { return state_id; } }
    public int starID { get { return state_id; } }
    /// <summary>
    /// Adds back the 1 removed in Start, giving the table's quality.
    /// </summary>
    public int m_nStarType { get { return star_quality + 1; } }

    public int stateID
    {
        get { return state; }
    }
    public int starId
    {
        get { return state_id; }
    }
    void Awake()
    {
    }
    void Start()
    {
        // The digits are joined, not added: star part 3 and a parent named "05" give "305", so
        // state_id is 305. int.Parse throws if the parent name is not numeric. Without a manager
        // instance the part is 1.
        int star_part = (StarMapManager.mInstance == null) ? 1 : StarMapManager.mInstance.mysave.mCurrentStarpartID;
        string id = star_part + gameObject.transform.parent.name;
        state_id = int.Parse(id);
        TableStarMap star_data = TableManager.GetInstance().GetData<TableStarMap>(state_id);
        // With no table row, star_quality stays 0 and RefreshItem is skipped, so state remains 0
        // and no state object is switched.
        if (star_data != null)
        {
            star_quality = star_data.star_quality - 1;
            RefreshItem();
        }
        button_agent.onPush = OnBtnClick;
        if (state_id == StarMapManager.GetNextStarId(StarMapManager.mInstance))
        {
            StarMapManager.SelectStar(state_id, this);
            star_object[star_quality].focus_state.SetActive(true);
        }
        if (null == StarMapManager.percent_win)
        {
            StarMapManager.Instance.Button_FastLight.gameObject.SetActive(false);
            StarMapManager.Instance.Button_Light.gameObject.SetActive(false);
        }
        StarMapManager.Instance.updateLightBtn();
    }

    public void RefreshItem()
    {
        // Ids up to the manager's current star are lit. Otherwise a zero result from CheckLevelUp
        // marks the star as next, and any other result leaves it locked.
        if (state_id <= StarMapManager.GetCurrentStarId(StarMapManager.mInstance))
        {
            star_object[star_quality].active_state.SetActive(true);
            star_object[star_quality].next_state.SetActive(false);
            star_object[star_quality].inactive_state.SetActive(false);
            state = 0;
        }
        else if (StarMapManager.CheckLevelUp(StarMapManager.mInstance, state_id, true) == 0)
        {
            star_object[star_quality].active_state.SetActive(false);
            star_object[star_quality].next_state.SetActive(true);
            star_object[star_quality].inactive_state.SetActive(false);
            state = 1;
        }
        else
        {
            star_object[star_quality].active_state.SetActive(false);
            star_object[star_quality].next_state.SetActive(false);
            star_object[star_quality].inactive_state.SetActive(true);
            state = 2;
        }
    }
    /// <summary>
    /// Forces the lit look without asking the manager, and leaves the focus object as it is.
    /// </summary>
    public void SetActive()
    {
        star_object[star_quality].active_state.SetActive(true);
        star_object[star_quality].next_state.SetActive(false);
        star_object[star_quality].inactive_state.SetActive(false);
        state = 0;
    }

    public void OnBtnClick(GameObject game)
    {
        StarMapManager.SelectStar(state_id, this);
        SetFocus(true);
    }
    public void SetFocus(bool ifActive)
    {
            star_object[star_quality].focus_state.SetActive(ifActive);
    }
}
