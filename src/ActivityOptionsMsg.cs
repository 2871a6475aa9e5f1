/*
 * Drives a difficulty-select window for the activity held in ActivityManager.Instance.optionsAct,
 * where difficulty toggle i maps to two fbInfos entries: 2i for a normal run and 2i+1 for a treble
 * run. Start fills the toggles, costs and boss panel and subscribes to bag and player changes,
 * which OnDestroy removes. A toggle change runs OnDiff_Change, which sets selectIndex and
 * refreshes buttons and costs. Update then notices the new index and starts LoadModel to show that
 * difficulty's model. Start buttons set currentFbId and redirect, close redirects back, and mop-up
 * checks multiplied costs before requesting.
 */
#pragma warning disable 0219,0414
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityExtension;
using com.u8.Extension;
using UnityEngine;
using ElviTix;
using ElviTix.TableUtility;
using ElviTix.Store;
using Object = UnityEngine.Object;

using expression.fundation;
using com.elvitix.mo.message;

public class ActivityOptionsMsg : WindowActor
{
	public const string s_Name = "ActiveDifficultyYaoQian";

    public override string windowName
    {
        get
        {
            return s_Name;
        }
    }
    public ButtonAgent m_BtnClose;
    [Header("Diff{txtRecLv,txtLockTip,reward0,reward1,reward2}")]
    public UIToggle[] m_Diff;
    public Transform m_ModelRoot;
    public UILabel m_EnemyDetail;
    public UISprite m_Cost1;
    public UISprite m_Cost2;
    public UILabel m_Cost1Amount;
    public UILabel m_Cost2Amount;
    public ButtonAgent m_BtnCost2;
    // treble start part
    public Transform m_NormalRoot;
    public Transform m_TrebleRoot;
    public ButtonAgent m_BtnTreble;
    public ButtonAgent m_BtnNormal;
    public ButtonAgent m_BtnNormalStart;
    public ButtonAgent m_BtnTrebleStart;
    public ButtonAgent m_BtnMoopingUp;
    public UISprite m_BossIcon;
    public UISprite m_TeachIcon;
    public UILabel m_BossLabel;
    public UILabel m_TeachLabel;
    public ItemView m_TrebleReward1;
    public ItemView m_TrebleReward2;

    /// <summary>
    /// Index of the selected difficulty toggle, not an fbInfos index; code shifts it left by one
    /// (times two) to reach the normal entry. FindOptionResult sets it to -1 when no toggle is
    /// checked.
    /// </summary>
    int selectIndex;
    ActivityObject actInstance;
    string[] modelNames;
    string[] enemyDescriptions;
    /// <summary>
    /// One slot per difficulty, filled by LoadModel; instances are only deactivated when another
    /// difficulty is shown, so they can be reused later.
    /// </summary>
    GameObject[] hostedModels;
    /// <summary>
    /// Difficulty whose model LoadModel last instantiated; Update compares it with selectIndex to
    /// decide whether to load.
    /// </summary>
    int initedModel;
    /// <summary>
    /// True while LoadModel runs, so Update does not start a second coroutine.
    /// </summary>
    bool loadingModel;

    /// <summary>
    /// Fills one difficulty toggle from its normal entry fbInfos[toggleIndex * 2], e.g. toggle 1
    /// reads entry 2. The recommended and limit levels are declared in UIParamsPool before the
    /// looked-up text is completed, so that order must be kept.
    /// </summary>
    void SetNode(ActivityObject actObj, int toggleIndex)
	{
        FBStruct fb = actObj.fbInfos[toggleIndex << 1];

        GameObject uiEntry = m_Diff[toggleIndex].gameObject;
        UIParamsPool.Instance.Declare("rec", fb.recLV);
        UIParamsPool.Instance.Declare("limitLV", fb.limitLV);
        string str = MainToolkit.LookUpDictionary(240047);
        str = Strings.DefaultComplateStr(str);
        UILabel allText = uiEntry.FindChildByNameWithType<UILabel>("txtRecLv");
        if (allText)
        {
            allText.text = str;
        }
        allText = uiEntry.FindChildByNameWithType<UILabel>("txtLockTip");
        if (allText)
        {
            // The lock tip is visible only while the player's untLev is below this difficulty's
            // limitLV.
            allText.gameObject.SetActive((int)PlayerManager.GetInstance().untLev < fb.limitLV);
            if (allText.gameObject.activeSelf)
            {
                str = Strings.LookUpDictionary(240251);
                allText.text = Strings.DefaultComplateStr(str);
            }
        }
        // RewardsAtFb is given the toggle index itself, unlike the fbInfos lookup above; a null
        // result becomes an empty array so every reward slot is hidden.
        TaskReward[] rewards = actObj.RewardsAtFb(toggleIndex);
        if (rewards == null)
        {
            rewards = new TaskReward[0];
        }
        // At most three slots, found by the child names reward0 to reward2; absent slots are
        // skipped and slots past the reward count are hidden, e.g. two rewards leave reward2 off.
        for (int i = 0; i < 3; i++)
        {
            ItemView choice = uiEntry.FindChildByNameWithType<ItemView>("reward" + i);
            if (!choice)
            {
                continue;
			}
            choice.gameObject.SetActive(i < rewards.Length);
            if (i < rewards.Length)
            {
                choice.SetReward(rewards[i], false, true);
            }
		}
	}

    protected override void Start()
    {
        base.Start();
        // Read once here; Start dereferences it unconditionally further down, so the activity must
        // already be set in ActivityManager when this window starts.
        actInstance = ActivityManager.Instance.optionsAct;

        if (m_BtnNormalStart)
        {
            m_BtnNormalStart.onClick = BtnStart_Click;
        }

        if (m_BtnTrebleStart)
        {
            m_BtnTrebleStart.onClick = BtnTrebleStart_Click;
        }

        if (m_BtnClose)
        {
            m_BtnClose.onClick = BtnClose_Click;
        }
        if (m_BtnCost2)
        {
            m_BtnCost2.onClick = BtnCost2_Click;
        }

        // treble start
        if (m_BtnTreble)
        {
            m_BtnTreble.onClick = BtnTreble_Click;
        }

        if (m_BtnNormal)
        {
            m_BtnNormal.onClick = BtnNormal_Click;
        }

        if (m_BtnMoopingUp)
        {
            m_BtnMoopingUp.onClick = BtnMoopingUp_Click;
            // The button's sub text is formatted with the activity's choices count.
            m_BtnMoopingUp.subMenu = string.Format(GHelper.id2Str(120030), actInstance.choices);
        }

        foreach (UIToggle t in m_Diff)
        {
            // EventDelegate binds OnDiff_Change by its name string, so renaming that method means
            // changing this string too.
            t.onChange.Add(new EventDelegate(this, "OnDiff_Change"));
        }
        // Half of fbInfos rounded down, e.g. 6 entries give 3 difficulties and 7 entries also give
        // 3.
        modelNames = new string[actInstance.fbInfos.Length >> 1];
        enemyDescriptions = new string[actInstance.fbInfos.Length >> 1];
        hostedModels = new GameObject[actInstance.fbInfos.Length >> 1];
        for (int i = 0; i < modelNames.Length; i++)
        {
            // Model asset name and description come from the even (normal) entry of each pair.
            modelNames[i] = actInstance.fbInfos[i << 1].assetName;
            enemyDescriptions[i] = actInstance.fbInfos[i << 1].fbName;
        }

        for (int i = 0; i < m_Diff.Length; i++)
        {
            // A toggle is shown only when its normal entry 2i exists in fbInfos.
            m_Diff[i].gameObject.SetActive((i << 1) < actInstance.fbInfos.Length);
            if ((i << 1) < actInstance.fbInfos.Length)
            {
                SetNode(actInstance, i);
            }
            if (i == 0)
            {
                m_Diff[i].value = true;
            }
        }
        // selectIndex still holds its default here, so the first cost and model shown belong to
        // difficulty 0.
        UpdateCost();
        UpdateBossInfo();

        if (m_Diff.Length > 0)
        {
            m_Diff[0].value = true;
        }

        // Both subscriptions keep the cost labels current and are removed again in OnDestroy.
        BagData.Instance.m_ItemCountNotify.Add(OnItemCountChanged);
        PlayerManager.GetInstance().onDataChanged.Add(OnPlayereAttChanged);
    }

    /// <summary>
    /// Shows the energy and item costs of the selected normal entry; when useCost is false both
    /// count as 0 and every cost widget is hidden. Labels read have/need and gain the NGUI colour
    /// prefix [ff0000] when short, e.g. 3 energy against a cost of 5 shows [ff0000]3/5, while 10
    /// against 5 shows 10/5.
    /// </summary>
    void UpdateCost()
    {
        int energy = !actInstance.useCost ? 0 : actInstance.fbInfos[selectIndex << 1].cost_hp;
        int item = !actInstance.useCost ? 0 : actInstance.fbInfos[selectIndex << 1].cost_itemCount;
        if (m_Cost1)
        {
            m_Cost1.gameObject.SetActive(energy > 0);
            if (energy > 0)
            {
                GHelper.setSprite(m_Cost1, TaskReward.GetSampleIcon(PlayerAttType.player_energy));
            }
            // The parent UITable is told to lay out again since the icon may have appeared or
            // vanished; the sprite needs a UITable above it.
            m_Cost1.gameObject.GetComponentInParent<UITable>().repositionNow = true;
        }
        if (m_Cost1Amount)
        {
            m_Cost1Amount.gameObject.SetActive(energy > 0);
            if (energy > 0)
            {
                int uHave = (int)PlayerManager.GetInstance().energy;
                string amount = energy <= uHave ? (uHave.ToString() + "/" + energy.ToString()) : ("[ff0000]" + uHave + "/" + energy);
                m_Cost1Amount.text = amount;
            }
        }
        if (m_Cost2)
        {
            m_Cost2.gameObject.SetActive(item > 0);
            if (item > 0)
            {
                GHelper.setSprite(m_Cost2, MainToolkit.FoundItemIcon(actInstance.fbInfos[selectIndex << 1].costid));
            }
            m_Cost2.gameObject.GetComponentInParent<UITable>().repositionNow = true;
        }
        if (m_Cost2Amount)
        {
            m_Cost2Amount.gameObject.SetActive(item > 0);
            if (item > 0)
            {
                BagData bagData = BagData.Instance;
                int uHave = bagData.CountItem(actInstance.fbInfos[selectIndex << 1].costid);
                string amount = item <= uHave ? (uHave.ToString() + "/" + item.ToString()) : ("[ff0000]" + uHave + "/" + item);
                m_Cost2Amount.text = amount;
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();			
        BagData.Instance.m_ItemCountNotify.Remove(OnItemCountChanged);
        PlayerManager.GetInstance().onDataChanged.Remove(OnPlayereAttChanged);
    }

    void UpdateBossInfo()
    {
        // Reads the first element of the activity's extra JSON array "pin" for the boss and teach
        // icons and their dictionary ids.
        Newtonsoft.Json.Linq.JObject resultObj = (actInstance.extObj.o["pin"])[0] as Newtonsoft.Json.Linq.JObject;
        GHelper.setSprite(m_BossIcon, resultObj.Value<string>("bossicon"));
        GHelper.setSprite(m_TeachIcon, resultObj.Value<string>("teachicon"));
        m_BossLabel.text = Strings.LookUpDictionary(resultObj.Value<int>("bossdesc"));
        m_TeachLabel.text = Strings.LookUpDictionary(resultObj.Value<int>("teachdesc"));

        // Treble rewards always come from RewardsAtFb(0), whatever difficulty is selected, and
        // each slot is only switched on here, never off.
        TaskReward[] rewards = actInstance.RewardsAtFb(0);
        if (rewards != null && rewards.Length > 0)
        {
            m_TrebleReward1.gameObject.SetActive(true);
            m_TrebleReward1.SetReward(rewards[0], false, true);
        }
        if (rewards != null && rewards.Length > 1)
        {
            m_TrebleReward2.gameObject.SetActive(true);
            m_TrebleReward2.SetReward(rewards[1], false, true);
        }
    }

    int FindOptionResult()
    {
        // Returns the first checked toggle that also has a model slot, or -1 when none qualifies.
        for (int i = 0; i < m_Diff.Length && i < modelNames.Length; i++)
        {
            if (m_Diff[i] && m_Diff[i].value)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Both start buttons check the normal entry's limitLV, then pass an fbInfos index:
    /// selectIndex*2 for normal and selectIndex*2+1 for treble, e.g. difficulty 1 starts entry 2 or
    /// 3.
    /// </summary>
    void BtnStart_Click(GameObject go)
    {
        if (actInstance.fbInfos[selectIndex << 1].limitLV > (int)PlayerManager.GetInstance().untLev)
        {
            MsgCenter.ShowMessage(5201);
            return;
        }
        OnCustomerChanllengeResult(selectIndex << 1);
    }
    void BtnTrebleStart_Click(GameObject go)
    {
        if (actInstance.fbInfos[selectIndex << 1].limitLV > (int)PlayerManager.GetInstance().untLev)
        {
            MsgCenter.ShowMessage(5201);
            return;
        }
        OnCustomerChanllengeResult((selectIndex << 1) + 1);
    }

    void BtnClose_Click(GameObject gameObject)
    {
        // -1 is never a valid index, so OnCustomerChanllengeResult redirects back.
        OnCustomerChanllengeResult(-1);
    }

    void OnDiff_Change()
    {
        selectIndex = FindOptionResult();
        // An out-of-range selection leaves the detail text, buttons and costs as they were.
        if (selectIndex < 0 || selectIndex >= enemyDescriptions.Length)
        {
            return;
        }
        m_EnemyDetail.text = enemyDescriptions[selectIndex];
        // Locked when the player is below this difficulty's limitLV or choices is below 1: start
        // and mop-up buttons are disabled and the treble button hidden. Otherwise the treble
        // options appear only while threeStarState is 0.
        if (actInstance.fbInfos[selectIndex << 1].limitLV > (int)PlayerManager.GetInstance().untLev || actInstance.choices < 1)
        {
            if (m_BtnNormalStart)
            {
                m_BtnNormalStart.isEnabled = false;
            }
            if(m_BtnTreble)
            {
                m_BtnTreble.gameObject.SetActive(false);
            }
            if (m_BtnTrebleStart)
            {
                m_BtnTrebleStart.isEnabled = false;
            }
            if (m_BtnMoopingUp)
            {
                m_BtnMoopingUp.isEnabled = false;
            }
        }
        else
        {
            if (m_BtnNormalStart)
            {
                m_BtnNormalStart.isEnabled = true;
            }
          
            if (m_BtnMoopingUp)
            {
                m_BtnMoopingUp.isEnabled = true;
            }
            if (m_BtnTreble)
            {
                m_BtnTreble.gameObject.SetActive(actInstance.threeStarState == 0);
            }
            if (m_BtnTrebleStart)
            {
                m_BtnTrebleStart.isEnabled = actInstance.threeStarState == 0;
            }
        }
        if (m_BtnNormalStart)
        {
            // The start buttons' parent grid lays out again because the treble button may have
            // been shown or hidden.
            CenterChildren uiGrid = m_BtnNormalStart.transform.parent.GetComponent<CenterChildren>();
            if (uiGrid)
            {
                uiGrid.Reposition = true;
            }
        }
        if (m_BtnNormal)
        {
            // Simulates a click on the normal tab so each difficulty change returns to the normal
            // panel.
            ButtonAgent.ClickButton(m_BtnNormal.gameObject);
        }

        UpdateCost();
    }

    GameObject FindModel(string mName)
    {
        // Searches every slot by GameObject name, not only the selected one.
        for (int i = 0; i < hostedModels.Length; i++)
        {
            if (hostedModels[i] && hostedModels[i].name == mName)
            {
                return hostedModels[i];
            }
        }
        return null;
    }

    protected override void Update()
    {            
        if (actInstance == null)
        {
            return;
        }
        // Polls each frame: with no load running, a new load starts when the selected difficulty
        // differs from the last loaded one or its instance is gone.
        if (!loadingModel && ((selectIndex << 1) < actInstance.fbInfos.Length))
        {
            if (initedModel != selectIndex || !hostedModels[selectIndex])
            {
                // The coroutine is started by name, so this string must match the LoadModel method
                // name.
                StartCoroutine("LoadModel");
            }
        }
    }

    /// <summary>
    /// Waits one frame, hides the other models, then reactivates an existing instance or loads the
    /// asset and builds a new one. If the asset is still missing after one retry a frame later, the
    /// loop repeats each frame until it can be loaded.
    /// </summary>
    [DebuggerHidden]
    IEnumerator LoadModel()
    {
        loadingModel = true;
        yield return null;
        do
        {
            string modelName = modelNames[selectIndex];
            for (int i = 0; i < hostedModels.Length; i++)
            {
                // Other difficulties' models are deactivated, not destroyed.
                if (hostedModels[i] && hostedModels[i].name != modelName)
                {
                    hostedModels[i].SetActive(false);
                }
            }
            GameObject model = FindModel(modelName);
            if (model)
            {
                model.SetActive(true);
                break;
            }
            Object asset = GetAsset(modelNames[selectIndex], true);
            if (!asset)
            {
                yield return null;
                asset = GetAsset(modelNames[selectIndex], true);
            }
            if (!asset)
            {
                yield return null;
                continue;
            }
            // The new instance is stored in the slot of the selected difficulty under m_ModelRoot.
            hostedModels[selectIndex] = ComponentToolkit.Instantiate(m_ModelRoot, modelNames[selectIndex], asset);

            // The prefab must carry both CharacterController and NavMeshAgent, since the
            // GetComponent results are used without checks.
            hostedModels[selectIndex].GetComponent<CharacterController>().enabled = false;
            hostedModels[selectIndex].GetComponent<NavMeshAgent>().enabled = false;
            hostedModels[selectIndex].AddComponent<ModelAI>();
            hostedModels[selectIndex].AddComponent<UpdateRenderQAsParentPanel>();
            // Placed on the UI layer and scaled by the entry's profile scale; particles then scale
            // by the largest axis of the resulting lossyScale, e.g. (1, 2, 1.5) gives 2.
            hostedModels[selectIndex].SetLayerRecursively(LayerMask.NameToLayer("UI"));
            hostedModels[selectIndex].transform.localScale = actInstance.fbInfos[selectIndex<<1].profile.scale * Vector3.one;
            Vector3 scalev = hostedModels[selectIndex].transform.lossyScale;
            float scale = Mathf.Max(scalev.x, scalev.y, scalev.z);
            hostedModels[selectIndex].SetParticleScaleRecursively(scale);
            initedModel = selectIndex;
           
            break;
        } while (true);
        // Cleared after the loop so Update can start the next load.
        loadingModel = false;
    }

    void BtnCost2_Click(GameObject go)
    {
        ItemBase xItem = TableManager.GetInstance().GetData<ItemBase>(actInstance.fbInfos[selectIndex << 1].costid);
        // 根据副本的Cost物品来弹出获得途径框，应该弹出个查看路径的方法
        ItemPathWindow.ShowPath(xItem, JumpType.popup);
    }
    void BtnNormal_Click(GameObject go)
    {
        m_NormalRoot.gameObject.SetActive(true);
        m_TrebleRoot.gameObject.SetActive(false);
    }
    void BtnTreble_Click(GameObject go)
    {
        m_NormalRoot.gameObject.SetActive(false);
        m_TrebleRoot.gameObject.SetActive(true);
    }
    /// <summary>
    /// Total cost is the per-run cost times choices, e.g. cost_hp 6 with 3 choices needs 18 energy.
    /// Energy is checked even when useCost is false, the item only when it is true; if both fall
    /// short the item case wins because it is declared last. The shortfall type goes into
    /// UIParamsPool for OnCantActConfirm to read.
    /// </summary>
    void BtnMoopingUp_Click(GameObject go)
    {
        // currentFbId is set to the normal entry before any cost check.
        actInstance.currentFbId = selectIndex << 1;
        int healthCount = actInstance.fbInfos[selectIndex << 1].cost_hp;
        int itemCount = actInstance.fbInfos[selectIndex << 1].cost_itemCount;
        int choices = actInstance.choices;
        healthCount = healthCount * choices;
        itemCount = itemCount * choices;
        // 判断材料，谁足谁就提示
        int lessType = 0;
        if ((int)PlayerManager.GetInstance().energy < healthCount)
        {
            lessType = 1;
            UIParamsPool.Instance.Declare("lessType", lessType);
            UIParamsPool.Instance.Declare("costIcon", TaskReward.GetSampleIcon(PlayerAttType.player_energy));
        }
        if (actInstance.useCost && BagData.Instance.CountItem(actInstance.fbInfos[selectIndex << 1].costid) < itemCount)
        {
            lessType = 2;
            UIParamsPool.Instance.Declare("lessType", lessType);
            UIParamsPool.Instance.Declare("costName", MainToolkit.FoundItemName(actInstance.fbInfos[selectIndex << 1].costid));
            UIParamsPool.Instance.Declare("costIcon", MainToolkit.FoundItemIcon(actInstance.fbInfos[selectIndex << 1].costid));
        }
        if (lessType != 0)
        {
            MsgCenter.ShowMessage(51, OnCantActConfirm); return;
        }
        // An empty hero bag is filled from all hero IDs and sorted by job, and the current pet is
        // taken from the player before the request is sent.
        List<int> heroBag = HeroManager.GetInstance().bag;
        if (heroBag.Count < 1)
        {
            heroBag.AddRange(HeroManager.GetInstance().heroIDs);
            MainToolkit.SortHeroListByJob(HeroManager.GetInstance().bag);
            PetManager.GetInstance().curPetID = PlayerManager.GetInstance().petID;
        }

        DataManager.Instance.sBackupData.selectLevel = actInstance.currFuben.mapId;

        GGameLogic.reqMoopingUpResult(choices);
    }

    /// <summary>
    /// Public entry that reruns OnDiff_Change to refresh buttons and costs from current data.
    /// </summary>
    public void updateBtnState()
    {
        OnDiff_Change();
    }

    bool OnCantActConfirm(int index)
    {
        // Only button index 1 acts; lessType is read back from UIParamsPool as declared by
        // BtnMoopingUp_Click.
        if (index == 1)
        {
            int lessType = (int)UIParamsPool.Instance.GetValue("lessType");
            if (lessType == 1)
            {
                GameStore.OpenStore(2, JumpType.forward); //体力不足，跳转至商店体力界面
            }
            else if (lessType == 2)
            {
                ItemPathWindow.ShowPath(TableManager.GetInstance().GetData<ItemBase>(actInstance.fbInfos[selectIndex << 1].costid), JumpType.forward);  //道具不足，打开道具的获得途径界面
            }
        }
        return true;
    }

    void OnPlayereAttChanged(int nameId, object value)
    {
        // Only the energy label is refreshed here, and only when the activity uses costs; the icon
        // and table layout stay as UpdateCost left them.
        if (!actInstance.useCost)
        {
            return;
        }
        if (nameId == (int)PlayerAttType.player_energy)
        {
            // 玩家体力,只判断体力和道具
            int energy = !actInstance.useCost ? 0 : actInstance.fbInfos[selectIndex << 1].cost_hp;
            if (m_Cost1Amount)
            {
                m_Cost1Amount.gameObject.SetActive(energy > 0);
                if (energy > 0)
                {
                    int uHave = (int)PlayerManager.GetInstance().energy;
                    string amount = energy <= uHave ? (uHave.ToString() + "/" + energy.ToString()) : ("[ff0000]" + uHave + "/" + energy);
                    m_Cost1Amount.text = amount;
                }
            }
        }
    }

    void OnItemCountChanged(int cfgId, int count)
    {
        if (!actInstance.useCost)
        {
            return;
        }
        // Refreshes the item label only when the changed item is the selected difficulty's cost
        // item.
        if (m_Cost2Amount && cfgId == actInstance.fbInfos[selectIndex << 1].costid)
        {
            int item = !actInstance.useCost ? 0 : actInstance.fbInfos[selectIndex << 1].cost_itemCount;
            m_Cost2Amount.gameObject.SetActive(item > 0);
            if (item > 0)
            {
                BagData bagData = BagData.Instance;
                int uHave = bagData.CountItem(actInstance.fbInfos[selectIndex << 1].costid);
                string amount = item <= uHave ? (uHave.ToString() + "/" + item.ToString()) : ("[ff0000]" + uHave + "/" + item);
                m_Cost2Amount.text = amount;
            }
        }
    }

    /// <summary>
    /// index is an fbInfos index; a missing activity, -1 from the close button or any out-of-range
    /// value redirects back without starting anything.
    /// </summary>
    void OnCustomerChanllengeResult(int index)
    {
        if (actInstance == null)
        {
            WindowActor.windowManager.RedirectToWindow(null, WindowActor.JumpType.forback, null);
            return;
        }
        if (index < 0 || index >= actInstance.fbInfos.Length)
        {
            WindowActor.windowManager.RedirectToWindow(null, WindowActor.JumpType.forback, null);
            return;
        }
        actInstance.currentFbId = index;
        DoActionResult(actInstance);
    }

    void DoActionResult(ActivityObject inst)
    {
        // Writes the activity back as optionsAct, then acts only for the forward action type.
        ActivityManager.Instance.optionsAct = inst;

        ActivityObject.GoActionType actionType = inst.actionData.goAction;
        if (actionType == ActivityObject.GoActionType.forward)
        {
            if (inst.useCost)
            {
                FBStruct currFuben = inst.currFuben;
                // Battle type and selected level are set only when costs are used and the current
                // entry has a positive mapId.
                if (currFuben.mapId > 0)
                {
                    GGameLogic.m_ConBattleType = eConBattleType.ACTIVITIES;
                    DataManager.Instance.sBackupData.selectLevel = currFuben.mapId;
                }
            }
            WindowActor.windowManager.RedirectToWindow(inst.actionData.windowToEnter, WindowActor.JumpType.exchange, null);
        }
    }
}
