/*
 * Reward popup for the record under DataManager.curActiveId. Start fills slot i with the icon, box
 * and count of mRewardList[i] and keeps the BoxCollider off while PlayReward animates each reward.
 * The collider is turned back on at the end, after which OnClick clears the list and goes back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using com.elvitix.mo.message;

public class RuinsRewardWindow : WindowActor
{
    public       Transform[] mRewardRoot;
    public       UISprite[]  mSprIcon;
    public       UISprite[]  mSprBox;
    public       UILabel[]   mTxtNum;
    public const string      windowName = "RuinsRewardWindow";
    private BoxCollider      m_Box;
    private RuinsData m_aData;

    public override string WindowName
    {
        get { return RuinsRewardWindow.windowName; }
    }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        // With no record, Start returns before m_Box and m_aData are set, and OnClick checks
        // m_aData for null.
        if (!DataManager.instance.CItemUnionDatas.ContainsKey(DataManager.curActiveId))
        {
            return;
        }
        m_aData = DataManager.instance.CItemUnionDatas[DataManager.curActiveId];
        m_Box = GetComponent<BoxCollider>();
        m_Box.enabled = false;


        List<TaskReward> L = m_aData.mRewardList;
        // A null list turns the collider on at once, with no animation.
        if (L==null)
        {
            m_Box.enabled = true;
            return;
        }
        // The slot arrays need at least L.Count entries.
        for (int i = 0; i < L.Count; i++)
        {            
            string[] icon = TaskReward.GetIconAndBox(L[i]);
            GHelper.setSprite(mSprIcon[i], icon[0]);
            GHelper.setSprite(mSprBox[i], icon[1]);
            mTxtNum[i].text = L[i].count.ToString();
            mRewardRoot[i].gameObject.SetActive(true);
        }
        StartCoroutine(PlayReward());
    }
    protected override void Update()
    {
    }
    void OnClick()
    {
        if (m_aData != null)
        {
            // Clearing the list means a reopened window takes the null-list path.
            m_aData.mRewardList = null;
        }
        WindowActor.WindowStack.instance.JumpToWindow(null, WindowActor.JumpType.forback, this, null);
    }
    
    IEnumerator PlayReward()
    {          
        yield return new WaitForSeconds(0.005f);
        UIResize[] resize = GetComponentsInChildren<UIResize>();       
        // Needs at least two UIResize children; the second starts first, 0.005 s before the first.
        resize[1].m_bBegin = true;
        yield return new WaitForSeconds(0.005f);     
        resize[0].m_bBegin = true;
        List<TaskReward> L = m_aData.mRewardList;
        for (int i = 0; i < L.Count; i++)
        {
            TweenCtrl ctrl = mRewardRoot[i].GetComponent<TweenCtrl>();
            TweenCtrl.Tweener t = ctrl.GetCurve(TweenCtrl.TweenType.effect_call, null);
            // Quality 4 or above gets effect 1058, sound 165 and a 1 s pause; lower quality gets
            // 1057, sound 164 and 0.2 s. Qualities 2, 4 and 1 take about 1.4 s in all.
            t.m_Integer = L[i].Quality < 4 ? 1057 : 1058;
            if (L[i].Quality >= 4)
            {
                AudioSystem.instance.play(165);
            }
            else
            {
                AudioSystem.instance.play(164);
            }
            ctrl.Play(new TweenCtrl.PlayMode[1]);
            if (L[i].Quality >= 4)
            {        
                yield return new WaitForSeconds(1f);
            }
            else
            {        
                yield return new WaitForSeconds(0.2f);
            }
          
        }
        m_Box.enabled = true;
        yield return null;
    }
}
