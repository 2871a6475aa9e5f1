/*
 * Hub window whose buttons lead to sub-features. Each button's array index plus one is read as an
 * ActionType, so button 0 is dispatch, 1 is sprite and 2 is plunder. A click first asks FoundFunc
 * whether the player has that function unlocked, and only then jumps: dispatch opens UI_Dispatch
 * on top, and sprite opens GhostWindow and closes this window.
 */
using UnityEngine;
using ElviTix;
using ElviTix.TableUtility;

public class SpriteMainWindow : WindowActor
{
    public const string WINDOW_NAME = "SpriteMainWindow";

    /// <summary>
    /// Function ids checked with PlayerManager.HasAnyFunc for the dispatch and sprite buttons.
    /// </summary>
    private const uint DISPATCH_FUNC_ID = 4194304u;
    private const uint SPRITE_FUNC_ID = 2097152u;
    private const int MSG_INSTANCE_NOT_OPEN = 126;

    public enum ActionType
    {
        none = 0,
        dispatch = 1,
        sprite,
        plunder,
        max,
    }

    public override string WinName
    {
        get { return WINDOW_NAME; }
    }

    public ButtonAgent[] btnFuncAgent;

    protected override void Start ()
    {
        base.Start ();
        Init ();
    }

    /// <summary>
    /// Overridden with an empty body, so this window's Update does nothing each frame.
    /// </summary>
    protected override void Update ()
    {

    }

    protected override void OnDestroy ()
    {
        base.OnDestroy ();
    }

    public void Init ()
    {
        for (int i=0; i<btnFuncAgent.Length; i++)
        {
            btnFuncAgent [i].onClick = onFunctionBtClick;
        }
    }

    private void onFunctionBtClick (GameObject btn_obj)
    {
        // The clicked button is found by comparing GameObjects; if none matches, index stays -1
        // and the click is ignored.
        int index = -1;
        for (int i=0; i<btnFuncAgent.Length; i++)
        {
            if (btnFuncAgent[i].gameObject == btn_obj)
            {
                index = i;
                break;
            }
        }

        if (index >= 0 && index < btnFuncAgent.Length && FoundFunc ((ActionType)(index + 1)))
        {
            // Plunder passes the switch without a case, but FoundFunc already returns false for
            // it.
            switch (index + 1)
            {
            case (int)ActionType.dispatch:
                jumpManager.JumpToWindow ("UI_Dispatch", WindowActor.JumpType.forward, this, null);
                break;
            case (int)ActionType.sprite:
                jumpManager.JumpToWindow("GhostWindow", WindowActor.JumpType.forward, this, null);
                closeWindow ();
                break;
            }
        }
    }

    /// <summary>
    /// Returns true only when the player owns the function. If it is locked and its opening
    /// condition resolves to a dungeon schedule, the dungeon name is declared as "fbName" for
    /// message 126 and the message is shown. A locked function with no such condition or schedule
    /// returns false with no message.
    /// </summary>
    private bool FoundFunc (ActionType btnType)
    {
        if (btnType == ActionType.dispatch)
        {
            if (!PlayerManager.GetInstance ().HasAnyFunc(DISPATCH_FUNC_ID))
            {
                FunctionOpen fct_open = MainToolkit.FoundFuncIDCondition (DISPATCH_FUNC_ID);
                if (fct_open != null)
                {
                    ElviTix.TableUtility.DungeonSchedule dungeon_schedule = TableManager.GetInstance().GetData<ElviTix.TableUtility.DungeonSchedule>(fct_open.Condition);
                    if (dungeon_schedule != null)
                    {
                        UIParamsPool.Instance.Declare("fbName",Strings.LookUpDictionary(dungeon_schedule.dungeon_name));
                        MsgCenter.ShowMessageIgnoreSame(MSG_INSTANCE_NOT_OPEN);
                        return false;
                    }
                }
            }
            else
            {
                return true;
            }
        }
        else if (btnType == ActionType.sprite)
        {
            if (!PlayerManager.GetInstance ().HasAnyFunc(SPRITE_FUNC_ID))
            {
                FunctionOpen fct_open = MainToolkit.FoundFuncIDCondition (SPRITE_FUNC_ID);
                if (fct_open != null)
                {
                    ElviTix.TableUtility.DungeonSchedule dungeon_schedule = TableManager.GetInstance().GetData<ElviTix.TableUtility.DungeonSchedule>(fct_open.Condition);
                    if (dungeon_schedule != null)
                    {
                        UIParamsPool.Instance.Declare("fbName",Strings.LookUpDictionary(dungeon_schedule.dungeon_name));
                        MsgCenter.ShowMessageIgnoreSame(MSG_INSTANCE_NOT_OPEN);
                        return false;
                    }
                }
            }
            else
            {
                return true;
            }
        }
        else if (btnType == ActionType.plunder)
        {
            
        }
        return false;
    }
}
