/*
 * A toggle slot in a hero-picking window. Assigning an actor fills the icon, level frame and job
 * icon, and greys the slot when the hero's life check fails. Toggling it asks the owning window to
 * select or deselect the hero, and puts the toggle back when the window refuses.
 */
using UnityEngine;
using System;

public class LineupSlot : SyncAssetsMono
{
    public UISprite heroSprite;
    public UIToggle slotToggle;
    public UISprite levelBoxSpr;
    public UISprite jobIconSpr;
    public Transform deadTagSpr;

    private ChooseHeroWindow parent;
    public ChooseHeroWindow Parent
    {
        get{ return parent;}
        set{ parent = value;}
    }
    private ActorData data;
    

    protected override void OnDestroy()
    {
        parent = null;
        data = null;
    }

    protected virtual void Awake()
    {
        // The handler is bound by method name, so renaming OnSelectedChanged breaks the binding
        // without a compile error.
        InitEventListener();
    }

    // The slot under the names callers use.
    public ChooseHeroWindow mManager { get { return Parent; } set { Parent = value; } }
    public ActorData g_sHeroData { get { return SlotData; } set { SlotData = value; } }
    public UIToggle m_GroupFrame { get { return slotToggle; } }

    public ActorData SlotData
    {
        get { return data;}
        set{
            // Assigning null only clears the reference, and the sprites keep showing the previous
            // hero.
            data = value;
            if(data != null)
            {
                GHelper.setSprite(heroSprite,data.Static.icon);
                GHelper.setSprite(levelBoxSpr, Formatter.ReflectLevelBoxSpr(data.Level, true));

                GHelper.setSprite(jobIconSpr, Formatter.ReflectJobIconSpr(data.Job));

                bool bIsHeroEscape = SkyPath.CheckHeroLife(data.ID);

                // A false result greys the icon, shows the dead tag if one is wired, and blackens
                // the level frame.
                heroSprite.grayscale = !bIsHeroEscape;

                if(deadTagSpr)
                    deadTagSpr.gameObject.SetActive(!bIsHeroEscape);

                levelBoxSpr.color = !bIsHeroEscape ? Color.black : Color.white;
            }
        }
    }

    private void InitEventListener()
    {
        slotToggle.onChange.Add(new EventDelegate(this, "OnSelectedChanged"));
    }

    private void OnSelectedChanged( )
    {
        if (SlotData == null)
        {
            // An empty slot cannot stay checked.
            if (slotToggle.value)
                slotToggle.value = false;
        }
        else
        {
            bool bNewState = slotToggle.value;
            if (!parent.SelectHero(data ,bNewState, true))
            {
                // On refusal the toggle falls back to whether the hero is in the bag. The tip is
                // shown only for a refused selection, not a refused deselection, and only while
                // "errorType" is declared.
                bool bOldState = HeroManager.GetInstance().bag.Contains(SlotData.ID);
                if (bNewState && UIParamsPool.Instance.isVarDeclared("errorType"))
                    MsgCenter.ShowMessageIgnoreSame(TipType.TipType_SelectHero);

                if (slotToggle.value != bOldState)
                    slotToggle.value = bOldState;
            }
            // The object name records the final state, for example "Toggle_True".
            slotToggle.gameObject.name = "Toggle_" + slotToggle.value;
        }
    }
}
