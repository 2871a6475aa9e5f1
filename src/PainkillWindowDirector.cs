/*
 * Decides whether the Painkill window may open when navigation is redirected to it.
 * RedirectToWindow checks, in order, gang membership, the gang level against a table constant, and
 * whether a download window has to be shown. Only then does it ask PainkillManager for painkill
 * info. The actual jump happens later in onGetPainkillInfo, when the server answers, so a true
 * return only means the request was sent.
 */
using UnityEngine;
using ElviTix.Sociaty;
using ElviTix.TableUtility;

class PainkillWindowDirector : WindowActor.IWindowRedirect
{
    const int NON_SOCIATY_NOTICE = 378;
    const int NEST_CANT_OPEN_LEVEL = 389;
    const int NEST_CANT_OPEN_NOTICE = 389;
    const int FAIL_PAINKILL = 5863;
    const int FAIL_NONSOCIATY = 5864;

    #region IWindowRedirect 成员
    /// <summary>
    /// 代理到讨伐场景
    /// </summary>
    /// <param name="InWindow"></param>
    /// <param name="inJumpTpye"></param>
    /// <returns></returns>
    public bool RedirectToWindow(string InWindow, WindowActor.JumpType inJumpTpye)
    {
        //没有开放讨伐则不做跳转操作
        //若玩家没有加入帮派面板
        if (SociatyManager.Instance.MyMember.OpenDate == 0)
        {
            //提示需要加入帮派才能打开讨伐
            MsgCenter.ShowMessage(NON_SOCIATY_NOTICE);
            // Returning false without calling InterruptRedirection, unlike the level check below.
            return false;
        }

        //检查是否满足等级条件
        int conLv = TableManager.GetInstance().GetData<ConstDefinition>(NEST_CANT_OPEN_LEVEL).value;
        // The required level is read from the ConstDefinition row; for example, a value of 3
        // blocks gang levels 1 and 2.
        if (SociatyManager.Instance.MyGang.MyLv < conLv)
        {
            // 通知界面打开的执行者被拦截了
            WindowActor.Instance.InterruptRedirection(null);
            //帮派等级不足
            MsgCenter.ShowMessage(NEST_CANT_OPEN_NOTICE, "socLv=" + conLv);
            return false;
        }

        //显示下载窗口
        if (DownloadWindow.showDownloadWindow(null))
        {
            // While the download window is shown, the jump is abandoned and the player must retry
            // afterwards.
            return false;
        }

        if (PainkillManager.GetInstance() != null)
        {
            // onGetPainkillInfo is passed as the callback, so the window opens asynchronously.
            PainkillManager.GetInstance().SendGetPainkillInfo(onGetPainkillInfo);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Receives the server result for the info request and turns it into a redirect or a notice.
    /// </summary>
    void onGetPainkillInfo(int inResult, object arg)
    {
        if (inResult == 0)
        {
            // Passing this as the redirect source resumes the jump that RedirectToWindow deferred.
            WindowActor.Instance.RedirectBy(this, "PainkillWindow");
        }
        else if (FAIL_PAINKILL == inResult)
        {
            WindowActor.Instance.InterruptRedirection(null);
            // Here the level comes from MainToolkit.ConstInteger instead of the table lookup used
            // in RedirectToWindow.
            int conLv = MainToolkit.ConstInteger(NEST_CANT_OPEN_LEVEL);
            MsgCenter.ShowMessage(NEST_CANT_OPEN_NOTICE, "socLv=" + conLv);
        }
        else if (FAIL_NONSOCIATY == inResult)
        {
            // A non-member reply only shows the notice and does not interrupt the redirection.
            MsgCenter.ShowMessage(NON_SOCIATY_NOTICE);
        }

    }

    #endregion

}
