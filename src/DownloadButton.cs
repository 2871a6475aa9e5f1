/*
 * Shows a button only while a part download is still needed or its reward is pending, and hides
 * itself otherwise. A click opens DownloadWindow or claims the reward, and a player-data
 * subscription keeps the label current until neither case holds.
 */
using System;
using UnityEngine;
using UModule.HotResManager;

public class DownloadButton : MonoBehaviour
{
    ButtonAgent btn;
    bool mAddEvent;
    

    void Start()
    {
        try
        {
                if (DownloadWindow.needDownPart() || DownloadWindow.needGain())
                {
                    btn = GetComponent<ButtonAgent>();
                    btn.onClick = onDownLoad_Click;
                    btn.btnLabelString = DownloadWindow.needDownPart() ? GHelper.id2Str(240668) : GHelper.id2Str(240669);
                    PlayerManager.GetInstance().dataChangedHandlers.Add(new IData.OnDataChanged(OnPlayerFuncChanged));
                    // Records the subscription so OnDestroy removes the handler only when it was
                    // added.
                    mAddEvent = true;
                }
                else
                {
                    gameObject.SetActive(false);
                }
        }
        catch (Exception ex)
        {
            gameObject.SetActive(false);
            LogManager.GetInstance().LogException("DownloadButton Start Error.", ex);
        }
    }

    void OnDestroy()
    {
        if (mAddEvent)
        {
            // Delegates compare by target and method, so this new delegate matches the one added
            // in Start.
            PlayerManager.GetInstance().dataChangedHandlers.Remove(new IData.OnDataChanged(OnPlayerFuncChanged));
        }
    }

    void OnPlayerFuncChanged(int fields, object value)
    {
        // Only the field DownloadWindow raises after a successful download is handled.
        if (fields == DownloadWindow.PlayerFuncField)
        {
            btn.btnLabelString = DownloadWindow.needDownPart() ? GHelper.id2Str(240668) : GHelper.id2Str(240669);
            if (!DownloadWindow.needDownPart() && !DownloadWindow.needGain())
            {
                // Once nothing is left to download or claim, the button removes itself.
                UnityEngine.GameObject.Destroy(gameObject);
            }
        }
    }

    void onDownLoad_Click(GameObject go)
    {
        if (DownloadWindow.needDownPart())
        {
            DownloadWindow.showDownloadWindow(null);
        }
        else
        {
            DownloadWindow.doGainReward();
        }
    }

}
