/*
 * Drives one hero's skill button in battle. It follows the hero's ActorData through onDataChanged
 * to show the icon, health bar, energy bar and energy dots. It enables its collider while the
 * skill is ready (setCD) or a transform is available (enableTransform). Dragging the icon upward
 * past half its height casts the hero's SpellIndex2 manual skill. The button also spaces out skill
 * tips and shows a guide finger after a delay.
 */
using System.Collections;
using ElviTix.TableUtility;
using UnityEngine;

public class SkillButton : MonoBehaviour
{
    static public bool m_IsGuideSkiller;
    private ActorDummy m_Hero;
    public UISprite iconSp;
    public UISprite btFrameSp;
    public UISprite deadSp;
    public UISprite occupationSp;
    public UISlider heroBloodSd;
    public UISlider heroEnergySd;
    public UISprite[] dot;
    public GameObject skill_ready_effect;
    public UISprite mingSp;    //体
    public UISprite lingSp;    //灵
    public GameObject finger;

    private bool m_IsSkillReady = false;
    private bool m_CanTransform = false;
    private int m_EnergyDot = 0;
    private Effect m_EffLowBlood;
    private Effect m_EffTransform;
    private Effect m_EffTransformGuide;
    public static bool swiping;             //! a skill button is being dragged; clicks wait until it ends
    public static float m_WaitForSeconds = 3;
    public static float fingerUpTime { get { return m_WaitForSeconds; } set { m_WaitForSeconds = value; } }

    private int count;
    private float limit;
    public GameObject skillTipPrefab; 
    public Transform skillTipMount;

    public ActorDummy m_actor { set { m_Hero = value; } }
    public ActorDummy actor
    {
        set
        {
            m_Hero = value;
        }
    }

    void Start()
    {
        // The hero must be assigned before Start runs. With no hero, Start hides the bars, dots,
        // frame and occupation icon and switches the two sprites to their "_Hui" variants. No
        // event is subscribed, so OnDestroy skips the unsubscribe for the same reason.
        if (m_Hero == null)
        {
            heroEnergySd.foreSprite.gameObject.SetActive(false);
            heroBloodSd.foreSprite.gameObject.SetActive(false);
            dot[0].gameObject.SetActive(false);
            dot[1].gameObject.SetActive(false);
            btFrameSp.gameObject.SetActive(false);
            occupationSp.gameObject.SetActive(false);
            mingSp.spriteName += "_Hui";
            lingSp.spriteName += "_Hui";
            return;
        }
        heroEnergySd.value = 0f;
        dot[0].gameObject.SetActive(false);
        dot[1].gameObject.SetActive(false);
        // Effect 1022 is created here and hidden by onEffectCallback as soon as it plays; after
        // that, showLowBloodEffect switches it on and off.
        m_EffLowBlood = EffectManager.getInstance().play(1022, null, iconSp.gameObject, onEffectCallback, null);

        // update icon default
        ActorData ad = m_Hero.GetActorData();
        iconSp.fillCenter = true;
        GHelper.setSprite(iconSp, ad.templete.iconName);

        var Table = TableManager.GetInstance().GetData<HeroQuality>(ad.ResTableID);
        btFrameSp.spriteName = "Battle_LVIcon" + Table.dwBoxIcon;
        occupationSp.spriteName = SkillManager.GetSkillTypeIcon(ad.SkillInfos[0][SkillManager.SpellIndex].SpellInfo);
        // At this point this only disables the collider and the drag handler, since no transform
        // effect exists yet.
        enableTransform(false);
        //fix event.
        ad.onDataChanged += onDataChanged;
        m_IsSkillReady = false;
        m_CanTransform = false;
    }

    void OnDestroy(){
        if (m_Hero == null)
        {
            return;
        }
        m_Hero.GetActorData().onDataChanged -= onDataChanged;
    }

    void onDataChanged(int type, object obj = null)
    {
        // Unity's overloaded null check is true once the component is destroyed, so events that
        // arrive after that are ignored.
        if (this == null)
            return;

        // Type 101 refreshes the icon, using the skin icon when a skin is in use. Type 102 shows
        // the dead state and clears the bars, dots and low-blood effect. Any other type refreshes
        // blood and energy.
        if (type == 101)
        {
            ActorData ad = m_Hero.GetActorData();

            if (ad.IsUseSkin)
            {
                GHelper.setSprite(iconSp, ad.templete.iconName_skin);
            }
            else
            {
                GHelper.setSprite(iconSp, ad.templete.iconName);
            }
        }
        
        else if (type == 102)
        {
            deadSp.gameObject.SetActive(true);
            heroBloodSd.value = 0f;
            heroBloodSd.foreSprite.gameObject.SetActive(false);
            heroEnergySd.foreSprite.gameObject.SetActive(false);
            for (int i = 0; i < dot.Length; ++i)
                dot[i].gameObject.SetActive(false);

            showLowBloodEffect(false);
        }

        else
        {
           updateBlood(m_Hero.GetActorData());
           updateEnergy(m_Hero.GetActorData());
        }
    }

    void updateBlood(ActorData ad)
    {
        // The low-blood effect shows only when health is strictly between 0 and 30%. For example,
        // 250 of 1000 hp gives 0.25 and turns it on, while 0 hp turns it off.
        float r = (float)ad.GetHp() / (float)ad.ActorProperties[0].qwMaxHp;
        heroBloodSd.value = r;
        showLowBloodEffect(r < 0.3f && r > 0);
    }

    void updateEnergy(ActorData ad)
    {
        // Each 100 mp is one dot, and the slider shows the remainder, staying full from two dots
        // up. Example: mp 150 gives one dot and a half-full slider; mp 230 gives two dots and a
        // full slider. Because energyDot indexes dot, mp must stay below (dot.Length + 1) * 100.
        float count = (float)ad.GetMp() / 100f;
        int energyDot = (int)count;
        float value = energyDot < 2 ? count - energyDot : 1;
        heroEnergySd.value = value;

        // Only the dots that changed since the last call are toggled, playing effect 1162 for each
        // one turned on and effect 1163 for each one turned off.
        if (energyDot > m_EnergyDot)
        {
            if (energyDot > 0)
                heroEnergySd.foreSprite.spriteName = "Battle_EnergyFull";
            for (int i = m_EnergyDot; i < energyDot; ++i)
            {
                dot[i].gameObject.SetActive(true);
                EffectManager.getInstance().play(1162, null, dot[i].transform.parent.gameObject, null, null); 
            }
            m_EnergyDot = energyDot;
        }
        else if (energyDot < m_EnergyDot)
        {
            if (energyDot < 1)
                heroEnergySd.foreSprite.spriteName = "Battle_HeroEnergy";
            for (int i = energyDot; i < m_EnergyDot; ++i)
            {
                dot[i].gameObject.SetActive(false);
                EffectManager.getInstance().play(1163, null, dot[i].transform.parent.gameObject, null, null); 
            }
            m_EnergyDot = energyDot;
        }
    }
    
    void onEffectCallback(Effect.EventType type, Effect eff, GameObject SpawnOwner)
    {
        if (type != Effect.EventType.Play)
            return;
        eff.setActive(false);
    }


    public void show(bool state)
    {
        gameObject.SetActive(state);
    }


    public void setCD(float preCD, ActorDummy actor = null)
    {
        // preCD is clamped to 0..1, and only 0 counts as ready and lights skill_ready_effect.
        preCD = Mathf.Clamp(preCD, 0, 1);
        if (preCD <= 0)
        {
            m_IsSkillReady = true;
            updateBtState();
            // The guide-finger coroutine starts only when the player lacks function 16u and the
            // current form's spell type has a bit of 0x0101 set.
            if (!PlayerManager.GetInstance().HasAnyFunc(16u) && null != actor && (actor.GetActorData().SkillInfos[actor.FormIndex][SkillManager.SpellIndex].SpellInfo.SpellType & 0x0101) > 0)
            {
                StartCoroutine("ShowGuideFinger");
            }
        }
        else
        {
            // Only the change from ready to not ready touches the button state, so repeated
            // cooldown updates do no extra work.
            if (m_IsSkillReady)
            {
                m_IsSkillReady = false;
                updateBtState();
                
                // Stops a pending guide-finger coroutine so it cannot show the finger once
                // cooldown restarts; pending skill tips keep running.
                StopCoroutine("ShowGuideFinger");
                finger.SetActive(false);
            }
        }

        skill_ready_effect.SetActive(preCD > 0 ? false : true);
    }

    public void  deal4guide()
    {
        if (GuideSystem.Inst.isGuiding())
        {
            skill_ready_effect.AddMissingComponent<ParticleSimulator>();
            skill_ready_effect.AddMissingComponent<UpdateRenderQAsParentPanel>();
        }
    }

    void updateBtState()
    {
        if (m_IsSkillReady || m_CanTransform)
        {
            collider.enabled = true;
            // While the button is enabled, SceneId 47 also shows guide 202 on every call.
            int talkId = m_Hero.GetActorData().SceneId;

            switch (talkId)
            {
                case 47:
                    GuideSystem.Inst.showGuide(202);
                    break;
                default:
                    break; 
            }
        }
        else
        {
           collider.enabled = false;
        }
    }
    
    void showLowBloodEffect(bool state)
    {
        if (null == m_EffLowBlood)
            return;
        if (state)
        {
            m_EffLowBlood.setActive(true);
        }
        else
        {
            m_EffLowBlood.setActive(false);
        }
    }

    public void hideEffect()
    {
        if (null == m_EffLowBlood)
            return;
        m_EffLowBlood.setActive(false);
        m_EffLowBlood = null;
        finger.SetActive(false);
    }

    public void showSkillTip(int skillIndex, int heroIndex)
    {
        // Requests are dropped while the button is inactive or while more than 10 tips are already
        // waiting.
        if (count > 10 || !gameObject.activeSelf)
        {
            return;
        }
        StartCoroutine(showSkillTipFunc(skillIndex, heroIndex));
    }

    /// <summary>
    /// 起码间隔0.5秒才会显示一个
    /// </summary>
    IEnumerator showSkillTipFunc(int skillIndex, int heroIndex)
    {
        count++;
        // limit holds the earliest real time at which the next tip may appear. Three requests made
        // at once therefore appear at t, t + 0.5 and t + 1.0 s, unaffected by Time.timeScale.
        while (Time.realtimeSinceStartup < limit)
        {
            yield return null;
        }
        var skillTipItem = SkillTipItem.alloc(skillTipPrefab);
        skillTipItem.transform.parent = skillTipMount;
        skillTipItem.transform.localScale = Vector3.one; 
        skillTipItem.transform.localPosition = Vector3.zero;
        skillTipItem.showTip(skillIndex, heroIndex);
        limit = Time.realtimeSinceStartup + 0.5f;
        count--;
    }

    IEnumerator ShowGuideFinger()
    {
        yield return new WaitForSeconds(m_WaitForSeconds);
        // After the first wait, the shared static delay is zero for every button, so later fingers
        // appear without delay. The finger is shown only if the collider is still enabled.
        m_WaitForSeconds = 0;
        if(collider.enabled)
        {
            finger.SetActive(true);
        }
    }


    public void enableTransform(bool state)
    {
        m_CanTransform = state;
        this.updateBtState();
        // In this mode dragging stays off whatever state is passed.
        if (ArenaProcessManager.Inst.IsArenaMode && GGameLogic.mGameMode == GGameMode.eGMT_HOTWAR_BATTLE_MODE)
        {//跨服大乱斗
            GetComponent<UIDragObject>().enabled = false;
        }
        else
        {
            GetComponent<UIDragObject>().enabled = state;
        }
        if (state)
        {
            // If a transform effect already exists, the button is already set up, and returning
            // here avoids playing a second effect.
            if (null != m_EffTransform)
                return;
            // Guide 501 is tried first, and guide 500 is tried only when FightGuideTransform
            // equals 34. When either one shows, the effect gets the guide callback and the
            // GameObject is renamed "trans_guide".
            if (GuideSystem.Inst.showGuide(501, true, gameObject) || DataManager.Inst.SystemPara.FightGuideTransform == (MyInt)34 && GuideSystem.Inst.showGuide(500, true, gameObject))
            {//强制指引技能变身
                SkillButton.m_IsGuideSkiller = true;
                m_EffTransform = EffectManager.getInstance().play(1123, null, this.iconSp.transform.parent.gameObject, onGuideEffectCallback, null);
                base.name = "trans_guide";
            }
            else
            {
                m_EffTransform = EffectManager.getInstance().play(1123, null, this.iconSp.transform.parent.gameObject, null, null);
            }
        }
        else
        {
            // Without a transform effect there is nothing to stop, and the guide effect is left as
            // it is.
            if (null == m_EffTransform)
                return;
            m_EffTransform.stop();
            m_EffTransform = null;
            if (null != m_EffTransformGuide)
            {
                m_EffTransformGuide.stop();
                m_EffTransformGuide = null;
            }
        }
    }

    void onGuideEffectCallback(Effect.EventType type, Effect eff, GameObject SpawnOwner)
    {
        if (type == Effect.EventType.Play) {
            eff.isLinear0 = true;
        }
    }

    void OnDrag(Vector2 delta)
    {
        swiping = true;
        // When GetFriendsTransfer returns true for this hero, the drag only sets swiping.
        if (BattleSceneManager.GetInstance().GetFriendsTransfer(m_Hero))
            return;

        AudioSystem.Inst.play(128, null, AudioSystem.SwitchType.Fade, null);
        Vector3 v3 = iconSp.transform.localPosition;
        // The icon's local y is kept between 0 and half its height, using integer division, so a
        // height of 81 gives 40. Going past that cap disables dragging and casts the SpellIndex2
        // manual skill with its effect and sound.
        if (v3.y < 0)
            v3.y = 0;
        if (v3.y > iconSp.height / 2)
        {
            v3.y = iconSp.height / 2;
            GetComponent<UIDragObject>().enabled = false;
            GuideSystem.Inst.closeGuide();
            SkillButton.m_IsGuideSkiller = false;
            m_Hero.PlayMannualSkill(SkillManager.SpellIndex2);
            EffectManager.getInstance().play(1124, null, this.iconSp.gameObject, null, null);
            AudioSystem.Inst.play(158, null, AudioSystem.SwitchType.Fade, null);
        }
        iconSp.transform.localPosition = v3;
    }

    void OnDragEnd()
    {
        swiping = false;
        Vector3 v3 = iconSp.transform.localPosition;
        // Tweens the icon back to y = 0 over 0.3 s, keeping its x and z.
        Vector3 v3d = new Vector3(v3.x, 0, v3.z);
        ACManager.getInstance().Play("skillbt.move", "zero2one", 0.3f, this.iconSp.gameObject, v3, v3d, ACTween.TweenType.position, true, ACTween.PlayMode.Once);
    }

}
