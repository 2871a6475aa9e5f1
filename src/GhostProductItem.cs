/*
 * Shows one item a ghost produces as a grid cell, with its icon, grade frame and count, and opens
 * a reward popup when clicked. When the ghost is not Uplock the label shows the stored count. When
 * it is Uplock the label shows a projected count built from the ghost's active skills and its
 * starvingPoint. mData and mGhost must be set before updateProduceInfo is called.
 */
using System.Collections.Generic;
using System.Linq;
using com.mivoto.rs2.constant;
using ElviTix.TableUtility;
using UnityEngine;

public class GhostProductItem : GridItem
{
    public UISprite mProductIcon;
    public UISprite mLevelBox;
    public UILabel mNumLabel;
    public GhostData.Product mData;
    public GhostData.Ghost mGhost;
    public GhostData.Product mItem { get { return mData; } set { mData = value; } }
    void Start()
    {
    }
    public void updateProduceInfo()
    {
        ItemBase data = TableManager.GetInstance().GetData<ItemBase>(mData.mId);
        GHelper.setSprite(mProductIcon, data.icon);
        // The label is hidden when the stored count is 0, even though the Uplock branch below
        // still writes a projected value.
        mNumLabel.gameObject.SetActive(mData.mCount > 0);
        if(mGhost.status != GhostData.Ghost.State.Uplock)
            mNumLabel.text = string.Format("x{0}", mData.mCount);
        else// 空闲状态 显示全技能加成值
            mNumLabel.text = string.Format("x{0}", enableAllSkill(mGhost.skills));
        GHelper.setSprite(mLevelBox, Formatter.ReflectLevelBoxSpr(data.grade, false));
        GetComponent<ButtonAgent>().onClick = onProduceClick;
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// Keeps the nonzero skill ids that have a table entry, then returns ceil((count + AddFactor) *
    /// (1 + GrossFactor) * HappyFactor). For example, count 10, add 2, gross 0.5 and happy 1.2 give
    /// ceil(21.6) = 22.
    /// </summary>
    int enableAllSkill(byte[] skillIds)
    {
        List<int> activeId = new List<int>();
        SpritePetSkill skillitem = null;
        for (int i = 0; i < skillIds.Length; i++)
        {
            if (skillIds[i] != 0)
            {
                skillitem = TableManager.GetInstance().GetData<SpritePetSkill>(skillIds[i]);
                if(skillitem != null) activeId.Add(skillIds[i]);
            }
        }
        int totalNum = Mathf.CeilToInt((mData.mCount + AddFactor(activeId)) * (1 + GrossFactor(activeId)) * HappyFactor(mGhost.starvingPoint));
        return totalNum;
    }

    /// <summary>
    /// Sums effect_value over the skills of effect_type 1 whose aff_item list contains this item.
    /// </summary>
    int AddFactor(List<int> skillIds)
    {
        int add = 0;
        SpritePetSkill skillitem = null;
        for (int i = 0; i < skillIds.Count; i++)
        {
            if (skillIds[i] != 0)
            {
                skillitem = TableManager.GetInstance().GetData<SpritePetSkill>(skillIds[i]);
                if (skillitem.aff_item.ToArray().Contains(mData.mId) && skillitem.effect_type == 1)
                {
                    add += skillitem.effect_value;
                }
            }
        }
        return add;
    }

    /// <summary>
    /// Sums effect_value / 100 over the matching skills of effect_type 2. For example, values 20
    /// and 30 give 0.5.
    /// </summary>
    float GrossFactor(List<int> skillIds)
    {
        float gross = 0;
        SpritePetSkill skillitem = null;
        for (int i = 0; i < skillIds.Count; i++)
        {
            if (skillIds[i] != 0)
            {
                skillitem = TableManager.GetInstance().GetData<SpritePetSkill>(skillIds[i]);
                if (skillitem.aff_item.Contains(mData.mId) && skillitem.effect_type == 2)
                {
                    gross += skillitem.effect_value / 100.0f;
                }
            }
        }
        return gross;
    }

    /// <summary>
    /// Reads three floats from constant 233. A starvingPoint of 80 or more picks values[2], 40 to
    /// 79 picks values[1], and anything lower picks values[0].
    /// </summary>
    float HappyFactor(int starvingPoint)
    {
        ConstDefinition constData = TableManager.GetInstance().GetData<ConstDefinition>(233);
        float[] values = GHelper.toFloatArray(constData.Value);
        float val = values[0];
        if(starvingPoint >= 80)
        {
            val = values[2];
        }
        else if(starvingPoint >= 40 && starvingPoint <= 79)
        {
            val = values[1];
        }
        else
        {
            val = values[0];
        }
        return val;
    }

    /// <summary>
    /// Adds a RuinsShowReward to this object when it is missing, then shows a reward built from the
    /// item's limitValue.
    /// </summary>
    void onProduceClick(GameObject obj)
    {
        ItemBase item = TableManager.GetInstance().GetData<ItemBase>(mData.mId);
        if (item != null)
        {
            RuinsShowReward r = NGUITools.AddMissingComponent<RuinsShowReward>(gameObject);
            if (null != r)
            {
                r.ShowRewardInfo(TaskReward.NewReward(item.limitValue, 0));
            }
        }
    }
}
