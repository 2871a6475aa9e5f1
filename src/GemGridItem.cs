/*
 * Shows one group of bag items as a grid cell and tracks which gem level is chosen. The first
 * item's mLevel is the group's level. SetGemSprite builds or reuses one ItemView per item and
 * wires its click and hold handlers. A click records that level in m_SelectItemType, moves the
 * duringPanel highlight onto the tapped icon and passes the item and cell index to
 * UpGradeGemWindow. SetGemSprite and UpdateGridInfo show the highlight only when the cell's level
 * equals m_SelectItemType. A hold adds a RuinsShowReward component to the icon and shows reward
 * info for the item.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.elvitix.mo.message;
using ElviTix.TableUtility;

public class GemGridItem : GridItem
{
    public UILabel m_Label;
    public ItemView m_IconView;
    public GameObject m_IconBorder;
    public GameObject duringPanel;

    public MapChildrenTrans m_ChildrenTrans;

	[NonSerialized]
	public int m_SelectIndex;
    private ItemView[] mItemViews;

    [NonSerialized]
    public int m_SelectItem;
    public int m_SelectItemType;
    public int itemCurLv;
    [NonSerialized]
    public List<BagData.Item> m_Items;
    private int selectedIndex = -1;
    private UpGradeGemWindow m_gemWindow ;

    /// <summary>
    /// Reads items[0], so items must not be empty; the label is formatted from dictionary entry
    /// 120868 with the level and the cell index.
    /// </summary>
    public void SetTitle(List<BagData.Item> items, int index)
    {
        m_Items = items;
        m_SelectItem = items[0].mLevel;
        m_SelectIndex = index;

        string title = string.Format(Strings.LookUpDictionary(120868), m_SelectItem.ToString(), index.ToString());
        m_Label.text = title;
    }

    public void SetGemSprite(List<BagData.Item> items, int index)
    {
        m_Items = items;
        m_SelectItem = items[0].mLevel;
        m_SelectIndex = index;
        // The loop below reads items[i] for every slot of mItemViews, so the array must not end up
        // longer than items.
        MainToolkit.TryMalloc<ItemView>(ref mItemViews, items.Count, false);
        // Slot 0 always reuses the cell's own icon view; any further empty slot is cloned from
        // m_IconBorder.
        mItemViews[0] = m_IconView;
        if(selectedIndex == -1)
        {
            duringPanel.SetActive(false);
        }
        for (int i = 0; i < mItemViews.Length; i++)
        {
            // Views kept from an earlier call are reused, so only empty slots create a new clone.
            if (mItemViews[i] == null)
            {
                GameObject temp = UnityEngine.Object.Instantiate(m_IconBorder) as GameObject;
                temp.transform.parent = gameObject.transform;
                temp.transform.position = Vector3.zero;
                temp.transform.localScale = Vector3.one;
                temp.SetActive(true);
                mItemViews[i] = temp.GetComponent<ItemView>();
                // Falls back to adding an ItemView when the cloned object has none.
                if (mItemViews[i] == null)
                    mItemViews[i] = temp.AddComponent<ItemView>();
            }
            mItemViews[i].SetItem(items[i]);
            // The handlers are assigned, not added, so calling SetGemSprite again replaces them
            // instead of stacking them.
            ButtonAgent btn = ButtonAgent.GetButtonAgent(mItemViews[i].gameObject);
            btn.mOnClick = new UIEventListener.VoidDelegate(ChooseGem_Click);
            btn.onHold = new ButtonAgent.DurativeDo(OnHoldGem);

        }
        m_ChildrenTrans.enabled = true;
        // The highlight shows only when this cell's gem level matches the last chosen one.
        if (m_SelectItemType != m_SelectItem)
        {
            duringPanel.SetActive(false);
        }
        else
        {
            duringPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Changes the stored index and level without touching the highlight, unlike UpdateGridInfo.
    /// </summary>
    public void UpdateSelectInfo(int index , int itemID)
    {
        m_SelectIndex = index;
        m_SelectItem = itemID;
    }

    /// <summary>
    /// Example: with m_SelectItemType 3, passing itemID 3 shows duringPanel and any other value
    /// hides it.
    /// </summary>
    public void UpdateGridInfo(int index, int itemID)
    {
        m_SelectIndex = index;
        m_SelectItem = itemID;
        if (m_SelectItemType != m_SelectItem)
        {
            duringPanel.SetActive(false);
        }
        else
        {
            duringPanel.SetActive(true);
        }
    }


    void ChooseGem_Click(GameObject go)
    {

        duringPanel.SetActive(true);
        // Records the chosen gem level in both fields so later refreshes keep the highlight on this cell.
        m_SelectItemType = m_SelectItem = m_Items[0].mLevel;
        duringPanel.transform.position = go.transform.position;

        m_gemWindow = WindowManager.Instance.findWindow("UpGradeGemWindow") as UpGradeGemWindow;
        // Finds which icon was tapped by matching GameObjects; CurrentGridIndex is set before
        // ChooseGem is called.
        for (int i = 0; i < mItemViews.Length; i++)
        {
            if (mItemViews[i] != null && mItemViews[i].gameObject == go)
            {
                selectedIndex = i;
                m_gemWindow.CurrentGridIndex = m_SelectIndex;
                m_gemWindow.ChooseGem(m_Items[i], m_SelectIndex);
            }
        }
	}

    private void OnHoldGem(GameObject go, Vector2 delta, bool bonlyPressInOut, bool bIsPressed)
    {
        // Only the go argument is used; it finds the tapped icon's slot so the matching item's
        // ItemBase row can be looked up.
        for (int i = 0; i < mItemViews.Length; i++)
        {
            if (mItemViews[i] != null && mItemViews[i].gameObject == go)
            {
                BagData.Item item = m_Items[i];
                RuinsShowReward showRewardCtrl = NGUITools.AddMissingComponent<RuinsShowReward>(mItemViews[i].gameObject);
                ItemBase temBase = TableManager.GetInstance().GetData<ItemBase>(m_Items[i].mItemRow._id);
                if (null != showRewardCtrl)
                {
                    showRewardCtrl.ShowRewardInfo(TaskReward.NewReward(temBase ._id ,  0));
                }
            }
        }
    }
}
