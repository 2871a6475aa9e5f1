/*
 * Makes a scene object act as a navigation shortcut: a click opens a web path, runs a lead-path
 * executor, or redirects to a named window, after gate checks. Clicks come from the ButtonAgent
 * when there is one, otherwise through OnClick. A static set of hashed keys lets any code suspend
 * these shortcuts until each key is removed or ForceEnableEvent clears them all.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainBuilding : MonoBehaviour
{
    [SerializeField]
    int ࠤ;
    [SerializeField]
    int jge;
    [SerializeField]
    string ࢮ;
    [SerializeField]
    WindowActor.JumpType jgf;
    [SerializeField]
    string jgg;
    [SerializeField]
    int ࠄ;
    [SerializeField]
    int ࢾ;
    [SerializeField]
    string jgh;
    [SerializeField]
    ButtonAgent jgi;
    [SerializeField]
    bool jgj;
    bool clickByMessage;
    ElviTix.TableUtility.WebPath webPath;
    ItemPathWindow.LeadPathExecutor pathExecutor;

    /// <summary>
    /// Clears all keys at once, whoever added them.
    /// </summary>
    public static void ForceEnableEvent()
    {
        disabledEventKeys = null;
    }

    /// <summary>
    /// Keys are stored by hash code, so two keys with equal hashes share one entry, and removing
    /// either re-enables both.
    /// </summary>
    public static void SetDisableEvent(bool trueAdd_falseRemove, object key)
    {
        if (key == null)
        {
            return;
        }
        if (trueAdd_falseRemove)
        {
            if (disabledEventKeys == null)
            {
                disabledEventKeys = new HashSet<int>();
            }
            disabledEventKeys.Add(key.GetHashCode());
        }
        else if (disabledEventKeys != null)
        {
            disabledEventKeys.Remove(key.GetHashCode());
        }
    }

    static HashSet<int> disabledEventKeys;

    public static bool IsEventDisabled
    {
        get
        {
            return disabledEventKeys != null && disabledEventKeys.Count > 0;
        }
    }

    /// <summary>
    /// The web path and executor are built once here, so later changes to jge or ࠤ have no effect.
    /// </summary>
    void Start()
    {
        if(!jgi)
        {
            jgi = GetComponent<ButtonAgent>();
        }
        if(jgi)
        {
            jgi.onClick = DoClick;
            clickByMessage = false;
        }
        else
        {
            clickByMessage = true;
        }
        if (jge != 0)
        {
            webPath = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.WebPath>(jge);
        }
        if(ࠤ != 0)
        {
            ItemPathWindow.LeadPathExecutor exe = new ItemPathWindow.LeadPathExecutor(ࠤ, default(ItemPathWindow.SrcInfo));
            pathExecutor = exe;
        }
    }

    void OnClick()
    {
        if(clickByMessage && !IsEventDisabled)
        {
            DoClick(gameObject);
        }
    }

    /// <summary>
    /// Gates run in order: something configured, no dialog open and events enabled, the jgj focus
    /// check, then the ࠄ function check. For ࠄ 8388608 or 4, an empty pet list blocks with message
    /// 315.
    /// </summary>
    void DoClick(GameObject sender)
    {
        if(string.IsNullOrEmpty(ࢮ) && webPath == null && !pathExecutor.valid)
        {
            return;
        }
        if(MsgCenter.dlgID > 0 || IsEventDisabled)
        {
            return;
        }
        if(jgj)
        {
            WindowActor wa = WindowActor.wndMgr._focus;
            if(!wa || !base.transform.IsChildOf(wa.transform))
            {
                return;
            }
        }

        if(ࠄ != 0)
        {
            if(PlayerManager.GetInstance().HasAnyFunc((uint)ࠄ))
            {
                if(ࠄ == 8388608 || ࠄ == 4)
                {
                    if(PetManager.GetInstance().petDataList.Count == 0)
                    {
                        MsgCenter.ShowMessage(315);
                        return;
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(jgh))
                {
                    MsgCenter.ShowMessage(ࢾ, jgh);
                }
                else
                {
                    MsgCenter.ShowMessage(ࢾ);
                }
                return;
            }
        }

        // Destination priority is web path, then executor, then window ࢮ. jgg is sent only after a
        // successful redirect.
        GGameLogic.mainMapLevelId = 0;
        if (webPath != null)
        {
            ItemPathWindow.ShowWeb(webPath);
            return;
        }
        if (pathExecutor.valid)
        {
            ItemPathWindow.LeadPathExecutor.ExecutePath(pathExecutor, jgf);
            return;
        }
        if(WindowActor.wndMgr.RedirectToWindow(ࢮ, jgf, sender))
        {
            if (!string.IsNullOrEmpty(jgg))
            {
                WindowActor.wndMgr.SendMessage(ࢮ, jgg, false);
            }
        }
    }
}
