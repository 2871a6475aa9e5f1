/*
 * Shows a pool window that lists hero and item rewards in a RealTimeGrid. Init activates the
 * window, fills the grid once with one TaskReward per entry, and hooks cell taps, which it
 * forwards to DrawRoot. Each cell is bound through the InItData callbacks, which hand its reward
 * to the cell's ItemView and ItemPoolTaskReward; the clear callbacks do nothing. The close button
 * only hides the window, so a later Init reuses the cells already filled.
 */
using System.Collections.Generic;
using UnityEngine;
using ElviTix.TableUtility;

public class DrawPoolItem
{
    public int type;
    public int id;
    public int rate;
}

public class DrawCheckWindow : MonoBehaviour
{
    #region UI define
    public ButtonAgent NewCloseButton;
    public ButtonAgent BackGroundButton;
    public Transform gridGrop;
    public GameObject itemObj;

    public DrawWindow2 DrawRoot;
    #endregion

    #region private filed
    /// <summary>
    /// After the first Init, later calls skip filling and keep the cells built from the first
    /// lists.
    /// </summary>
    private bool firstGenerate = true;

    #endregion


    #region Unity metod

    void Start()
    {
        NewCloseButton.onClick += OnBtnClick;
    }
    #endregion

    #region public method
    public void Init(List<HeroBase> hero_list, List<ItemBase> item_list)
    {
        this.gameObject.SetActive(true);
        RealTimeGrid grid = gridGrop.GetComponent<RealTimeGrid>();
        if (firstGenerate)
        {
            firstGenerate = false;
            for (int i = 0; i < hero_list.Count; i++)
            {
                TaskReward rew = new TaskReward();
                rew.type = TaskReward.RewardType.hero;
                rew.id = hero_list[i].uuid;
                grid.AddItem("HeroItem" + i.ToString(), rew, i, HeroInItData, HeroClearData);
            }
            for (int i = 0; i < item_list.Count; i++)
            {
                TaskReward rew = new TaskReward();
                rew.type = TaskReward.RewardType.item;
                rew.id = item_list[i].uuid;
                // Items are placed after all heroes, e.g. with 3 heroes the first item goes to
                // place 3.
                grid.AddItem("ItemItem" + i.ToString(), rew, i + hero_list.Count, ItemInItData, ItemClearData);
            }
        }
        // The handler is removed before it is added, so one tap reaches DrawRoot only once.
        grid.onItemOnClick -= OnItemOnClick;
        grid.onItemOnClick += OnItemOnClick;
        grid.SetDefaultCompare (true);
        grid.Reposition(false, true);
    }

    #endregion


    #region private method
    /// <summary>
    /// data is the TaskReward given to AddItem, and the cell must carry both an ItemView and an
    /// ItemPoolTaskReward component.
    /// </summary>
    private void HeroInItData(uint pid, int place, GridItem grid, object data, bool is_force)
    {
        TaskReward rew = data as TaskReward;
        grid.GetComponent<ItemView>().SetReward(rew, false, true);
        grid.GetComponent<ItemPoolTaskReward>().taskRew = rew;
    }
    private void HeroClearData(uint pid, int place, GridItem grid, object data, bool is_force)
    {
    }
    private void ItemInItData(uint pid, int place, GridItem grid, object data, bool is_force)
    {
        TaskReward rew = data as TaskReward;
        grid.GetComponent<ItemView>().SetReward(rew, false, true);
        grid.GetComponent<ItemPoolTaskReward>().taskRew = rew;
    }
    private void ItemClearData(uint pid, int place, GridItem grid, object data, bool is_force)
    {
    }

    /// <summary>
    /// Hiding rather than destroying keeps the grid and its handler for the next Init.
    /// </summary>
    void OnBtnClick(GameObject obj)
    {
        this.gameObject.SetActive(false);
    }

    private void OnItemOnClick(GameObject obj)
    {
        DrawRoot.OnItemClick(obj);
    }
    #endregion
}
