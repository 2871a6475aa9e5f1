/*
 * Shows a preview of an artifact one quality step higher than its current one and sends the
 * upgrade request. SetArtifact builds a simulated upgraded Artifact, fills the labels, skill
 * buttons and cost display from it, subscribes to the quality event and starts an async model
 * load. Bag item changes and player coin changes refresh the cost display through UpdateCost.
 * Upgrade_Click sends the request and sets waitingUpgrade to block repeats until
 * OnArtiQualityEvent reports on the same artifact. That handler jumps back and hands the model to
 * ArtifactView, while closing the window asks ArtifactView to undo instead.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ElviTix.TableUtility;

public class ArtifactUpgradeDetail : WindowActor {
    public const string WND_NAME = "ArtifactUpgradeDetail";
	public UISprite gradeSprite;          // 品阶图标；
	public UILabel levelLabel;          // 装备等级；
	public UILabel nameLabel;          // 装备名字；
	public Transform modelRoot;         // 模型容器；
    private ModelAI model;               // 播放出的模型；
    public ButtonAgent curSkillBtn;       // 当前技能；
    public ButtonAgent nextSkillBtn;       // 升级后技能；
    public ButtonAgent cost1Btn;       // 材料1；
    public ButtonAgent cost2Btn;       // 材料2；
    public UILabel goldLabel;          // 消耗的金币；
	public ButtonAgent upgradeBtn;       // 升级按钮；
    Artifact artifact;
    Artifact upgraded;               // 模拟一个升级后的；
    SkillMsg curSkill;
    SkillMsg nextSkill;
    bool waitingUpgrade;
	
	public override string patternPath { get { return WND_NAME; } }
	
	protected override void Start() {
		base.Start();
        // Starts with whatever artifact ArtifactManager.window holds, then subscribes to bag and
        // player changes so costs stay current.
        SetArtifact(ArtifactManager.window);
        BagData.instance.itemCountNotify.Add(new BagData.ItemCountNotify(OnItemCountChanged));
        PlayerManager.GetInstance().dataChangedListeners.Add(new IData.OnDataChanged(OnPlayerDataChanged));
	}

	protected override void OnDestroy() {
		base.OnDestroy();
        // A fresh delegate over the same method compares equal to the one added in Start, so this
        // removes that subscription.
        BagData.instance.itemCountNotify.Remove(new BagData.ItemCountNotify(OnItemCountChanged));
        PlayerManager.GetInstance().dataChangedListeners.Remove(new IData.OnDataChanged(OnPlayerDataChanged));
        // The quality listener is added in SetArtifact, so it is dropped here as well when the
        // window goes away.
        ArtifactManager.instance.arti_quality_event.RemoveEventListener(OnArtiQualityEvent, CallbackToolkit.EventType.event1);
	}

	public void SetArtifact(Artifact a) {
		// Setting the same artifact again returns early, so the model is not reloaded.
		if(a == artifact)
			return;
		// The previous artifact's model is destroyed before switching.
		if(model) {
			DestroyObject(model.gameObject);
			model = null;
		}
		artifact = a;

		if(artifact != null) {
			// The preview keeps the instance ID and level but adds one to quality, e.g. quality 3
			// becomes 4; name, level and grade labels show this preview.
			upgraded = new Artifact(artifact.instanceID, artifact.quality + 1, artifact.level);
			nextSkill = new SkillMsg(upgraded.config.artifSkillId);
			curSkill = new SkillMsg(artifact.config.artifSkillId);
			if (nameLabel)
				nameLabel.text = upgraded.name;
			if (levelLabel)
				levelLabel.text = "LV" + upgraded.level;
			if (gradeSprite)
				GHelper.setSprite(gradeSprite, "Spr_Grade" + upgraded.quality);
			// The current skill button uses the real artifact's quality and level config, and the
			// next skill button uses the preview's.
			curSkillBtn.mSkillID = curSkill.skillID;
			curSkillBtn.boxSprite = Formatter.ReflectLevelBoxSpr(artifact.quality, false);
			curSkillBtn.text = "Lv" + artifact.levelConfig.nextLevelID;
			curSkillBtn.onClick = new UIEventListener.VoidDelegate(Skill_Click);
			nextSkillBtn.mSkillID = nextSkill.skillID;
			nextSkillBtn.boxSprite = Formatter.ReflectLevelBoxSpr(upgraded.quality, false);
			nextSkillBtn.text = "Lv" + upgraded.levelConfig.nextLevelID;
			nextSkillBtn.onClick = new UIEventListener.VoidDelegate(Skill_Click);
			UpdateCost();
			ArtifactManager.instance.arti_quality_event.AddEventListener(OnArtiQualityEvent, CallbackToolkit.EventType.event1);  // 监听升级；
			// OnLoadModel ignores the key passed here.
			if(modelRoot)
            	ResHelper.SingleLoadAsset(upgraded.config.modelPath, OnLoadModel, artifact.instanceID);
		} else {
			upgraded = null;
			ArtifactManager.instance.arti_quality_event.RemoveEventListener(OnArtiQualityEvent, CallbackToolkit.EventType.event1);  // 监听升级；
		}
		// Switching artifacts clears any pending request, so the new artifact can be upgraded.
		waitingUpgrade = false;
	}

	void UpdateCost() {
		// Without an upgrade cost nothing is shown, and the upgrade button gets no click handler.
		if(artifact == null || artifact.upgradeCost == null)
			return ;

		int num = BagData.instance.CountItem(artifact.upgradeCost.item1ID);          // 看下现有材料1有多少；
		int num1 = BagData.instance.CountItem(artifact.upgradeCost.item2ID);         // 看下现有另一种材料有多少；
		goldLabel.text = Formatter.FormatFractionNum(artifact.upgradeCost.goldCost, (int)PlayerManager.GetInstance().gold, null, null, "[f3586e]");
		// A material with a required count of zero hides its button; the text and click handler
		// are set only on visible buttons.
		cost1Btn.gameObject.SetActive(artifact.upgradeCost.item1Count > 0);
		if(cost1Btn.gameObject.activeSelf) {
			cost1Btn.text = Formatter.FormatFractionNum(artifact.upgradeCost.item1Count, num, null, null, "[f3586e]");
			cost1Btn.onClick = Cost1_Click;
		}
		cost2Btn.gameObject.SetActive(artifact.upgradeCost.item2Count > 0);
		if(cost2Btn.gameObject.activeSelf) {
			cost2Btn.text = Formatter.FormatFractionNum(artifact.upgradeCost.item2Count, num1, null, null, "[f3586e]");
            cost2Btn.onClick = Cost2_Click;
		}
        // The layout component on the buttons' parent is re-enabled after buttons may have been
        // hidden.
        MapChildrenTrans CButtons = cost1Btn.transform.parent.GetComponent<MapChildrenTrans>();  // 子物体排列组件；
        if(CButtons)
            CButtons.enabled = true;
        if(upgradeBtn)
            upgradeBtn.onClick = Upgrade_Click;
	}

	void OnLoadModel(int key, UnityEngine.Object obj) {
        // The loaded asset is instantiated under modelRoot, and its UI box is aligned to
        // modelRoot's position.
        GameObject m_flood_model = ComponentToolkit.Instantiate(modelRoot, "model", obj);
        if (m_flood_model) {
            model = m_flood_model.AddComponent<ModelAI>();
            model.m_AnimMask = -1;
            model.SetUIStatus(UpdateRenderQAsParentPanel.RenderType.top, 0);
            UIBox box = model.uiBox;
            if (box) {
                box.SetBottomCenter(modelRoot.position);
            }
        }
	}
	
	// 点击升级按钮；
	void Upgrade_Click(GameObject go) {
		// Blocks a second request while one is still pending.
		if(waitingUpgrade)
			return;
		// On failure, one of two message IDs is chosen depending on whether the player's gold
		// covers goldCost.
		if(artifact.CanUpgrade(true, true)) {
			com.elvitix.mo.message.CSArtifactUpgrade msg = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSArtifactUpgrade) as com.elvitix.mo.message.CSArtifactUpgrade;
			com.elvitix.mo.message.ArtifactInfo ArtiInfo = new com.elvitix.mo.message.ArtifactInfo();
			ArtiInfo.instanceId = artifact.instanceID;
			ArtiInfo.quality = artifact.quality;
			ArtiInfo.level = artifact.level;
			msg.info = ArtiInfo;
			msg.level = artifact.level;
			// The request carries the current info plus the target quality one higher with the
			// same level, matching the preview.
			msg.quality = artifact.quality + 1;
			MainToolkit.instance.Request(msg, com.elvitix.mo.message.MessageID.SCArtifactUpgrade);
			waitingUpgrade = true;
		} else if(artifact.upgradeCost != null) {
            MsgCenter.ShowMessageIgnoreSame(artifact.upgradeCost.goldCost <= (int)PlayerManager.GetInstance().gold ? 158 : 5091);
        }
	}
	
    void Cost1_Click(GameObject go) {           // 材料1
        if (artifact == null)
            return;
        ItemPathWindow.ShowPath(TableManager.GetInstance().GetData<ItemBase>(artifact.upgradeCost.item1ID), WindowActor.JumpType.forward, null);
    }

	void Cost2_Click(GameObject go) {           // 材料2
        if(artifact == null)
            return;
        ItemPathWindow.ShowPath(TableManager.GetInstance().GetData<ItemBase>(artifact.upgradeCost.item2ID), WindowActor.JumpType.forward, null);
	}

	/// <summary>
	/// Any item change refreshes costs, since either material might be affected.
	/// </summary>
	void OnItemCountChanged(int itemID, int increment) {        // 当物品数量改变的时候；
        if(artifact != null)
            UpdateCost();
	}

    void OnPlayerDataChanged(int key, object val) {                 // 当玩家信息更改的时候；
        // Only coin changes matter here, because gold is the one player value shown.
        if(key == (int)com.elvitix.mo.message.PlayerAttType.player_coin)
            UpdateCost();
    }

    void OnArtiQualityEvent(int type, object data, params object[] param) {
        // A reference comparison ignores events for other artifacts.
        if(data != artifact)
            return;
        waitingUpgrade = false;
        windowManager.JumpToWindow(null, WindowActor.JumpType.forback, null, null);
        ArtifactView arti_view = windowManager.GetWindow("ArtifactWindow") as ArtifactView;
        // If ArtifactView takes the model, the field is cleared so a later SetArtifact does not
        // destroy it.
        if(arti_view && arti_view.RecieveUpgrade(artifact, model))
            model = null;
    }

    /// <summary>
    /// Closing without upgrading has ArtifactView undo its upgrade state, and returning true lets
    /// the close proceed.
    /// </summary>
    protected override bool OnCloseThisClick() {
        ArtifactView arti_view = windowManager.GetWindow("ArtifactWindow") as ArtifactView;
        if(arti_view)
            arti_view.UndoUpgrade();
        return true;
    }

    void Skill_Click(GameObject go) {
        // The clicked button is found by comparing GameObjects, and a one-element skill array is
        // sent before jumping to the description window.
        if(go == curSkillBtn.gameObject && curSkill.skillExist) {
            windowManager.SendMessage("SkillDescriptWindow", SkillMsg.SerializeJson(new SkillMsg[] { curSkill }), false);
            windowManager.JumpToWindow("SkillDescriptWindow", WindowActor.JumpType.forward, null, null);
        }
        else if(go == nextSkillBtn.gameObject && nextSkill.skillExist) {
            windowManager.SendMessage("SkillDescriptWindow", SkillMsg.SerializeJson(new SkillMsg[] { nextSkill }), false);
            windowManager.JumpToWindow("SkillDescriptWindow", WindowActor.JumpType.forward, null, null);
        }
    }
}
