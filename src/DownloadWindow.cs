/*
 * Runs a window that downloads a partial resource package through ZUpdate and then offers a
 * reward. Static helpers read the package size and checksum from a bundled text asset. They
 * combine these with a marker file and a player flag bit to decide whether a download or a reward
 * is pending, and DownloadButton uses the same helpers. Start prepares labels and the ZUpdate
 * instance, the ok button starts, cancels or claims, and onUpdate turns ZUpdate events into label,
 * state and callback changes. A static callback set by showDownloadWindow receives the outcome and
 * is cleared when the window is destroyed.
 */
using ElviTix.TableUtility;
using ElviTix;
using System.IO;
using Module.Log;
using UModule.Net;
using com.elvitix.mo.message;
using UModule.HotResManager;
using UnityEngine;

public class DownloadWindow : Window
{
    /// <summary>
    /// Called with (true, false) on success, (false, false) on failure and (false, true) when the
    /// user closes the window.
    /// </summary>
    public delegate void OnDownloadFinish(bool result, bool flag);
    private static OnDownloadFinish onDownloadFinish;

    /// <summary>
    /// Ready while idle, Download from the start of a transfer, Unzip from the CheckFile event
    /// until success or failure; closing is blocked only in Unzip.
    /// </summary>
    enum State
    {
        Ready,
        Download,
        Unzip,
    }
	
    public UILabel totalInfo;  //总体信息，如多少兆
    public UILabel detailInfo; //细节部分，如已下载多少兆，已处理多少资源
    public UILabel percent; //百分比数字
    public UISlider process; //进度条
    public ButtonAgent ok;
    public ButtonAgent close;
    public CenterChildren reward;

    private ZUpdate mUpdate;
    private int sizeAll;
    /// <summary>
    /// True while no transfer runs, so the ok button starts one; doBeginUpdate clears it and the
    /// button then cancels.
    /// </summary>
    private bool mCancel = true;
    private State state = State.Ready;

    public const string windowName = "DownloadWindow";
    /// <summary>
    /// Field id passed to NotifyValueChanged after a successful download; DownloadButton listens
    /// for it.
    /// </summary>
    public const int PlayerFuncField = 1097;
    /// <summary>
    /// Bit in playerFunctions; while it is set no reward is offered.
    /// </summary>
    const int DownloadRewardFunc = 256;

    protected override void Start()
    {
        base.Start();
        initReward();
        process.realProcess = 0;
        mUpdate = new ZUpdate();
        mUpdate.init(PlayerManager.GetInstance().player, GRoot.Manager.selectedServer.exePath, GRoot.Manager.selectedServer.resVer);
        close.onClick = onCloseClick;
        ok.onClick = onUpdateClick;

        string format = GHelper.id2Str(240665);
        // Relies on partSize having been read by isPart, as the needDownPart check in
        // showDownloadWindow does before showing.
        totalInfo.text = string.Format(format, toSize2(partSize));
        detailInfo.text = GHelper.id2Str(240666);

        if (canGainReward())
        {
            ok.btnLabelString = GHelper.id2Str(240664);
        }

        // If the package zip already exists in the persistent directory, its length is shown as
        // progress.
        string filename = ResManager.assetDirPersist + "android" + GRoot.Manager.selectedServer.exeVer + ".part.zip";
        FileInfo fi = new FileInfo(filename);
        if (fi.Exists)
        {
            // Scaled to at most 99% of the bar for a full-size file; e.g. 5 MB of a 10 MB part
            // gives 0.495.
            process.realProcess = 0.99f * fi.Length / partSize;
            percent.text = string.Format("{0}/{1}", toSize((int)fi.Length), toSize(partSize));
        }
        else
        {
            process.realProcess = 0;
            percent.text = string.Format("0/0");
        }
    }

    void initReward()
    {
        ConstDefinition constD = TableManager.GetInstance().GetData<ConstDefinition>(281);
        JsonRward json = TableManager.GetInstance().GetData<JsonRward>(constD.downloadRewardId);
        // The container's first child is both the first reward slot and the template for the rest.
        GameObject rewardFirstPrefab = reward.transform.GetChild(0).gameObject;
        ItemView itemScript = rewardFirstPrefab.GetComponent<ItemView>();

        for (int i = 0; i < json.Data.Count; i++)
        {
            TaskReward taskReward = TaskReward.NewReward(json.Data[i]);
            // Each further reward clones the template under the container at unit scale and zero
            // position; with an empty list the template keeps its existing content.
            if (i > 0)
            {
                GameObject rewardItem = Object.Instantiate(rewardFirstPrefab) as GameObject;
                rewardItem.transform.parent = reward.transform;
                rewardItem.transform.localScale = Vector3.one;
                rewardItem.transform.localPosition = Vector3.zero;
                itemScript = rewardItem.GetComponent<ItemView>();
            }
            itemScript.SetReward(taskReward, false, true);
        }
        // Tells the container to lay the slots out again.
        reward.IsRepos = true;
    }

    protected override void OnDestroy()
    {
        // Clears the static callback so it is not held past this window.
        onDownloadFinish = null;
        // Cancels any running transfer before ZUpdate is released.
        mUpdate.cancel();
        mUpdate.deinit();
        base.OnDestroy();
    }

    void onCloseClick(GameObject go)
    {
        // During a download a message is shown but the window still closes; during unpacking a
        // message is shown and the window stays open.
        if (state == State.Download)
        {
            MsgCenter.ShowMessage(323);
        }
        else if (state == State.Unzip)
        {
            MsgCenter.ShowMessage(322);
            return;
        }

        if (onDownloadFinish != null)
        {
            onDownloadFinish(false, true);
        }
        closeWindow();
    }

    void beginUpdate()
    {
        // Only a local-area connection starts at once; any other reachability first asks through
        // message 293, whose reply goes to onNetType.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            doBeginUpdate();
        }
        else
        {
            MsgCenter.ShowMessage(293, onNetType);
        }
    }

    bool onNetType(int btnid)
    {
        // Button id 1 starts the download; any other reply stays idle and resets the ok label.
        if (btnid == 1)
        {
            doBeginUpdate();
        }
        else
        {
            ok.btnLabelString = GHelper.id2Str(240293);
        }
        return true;
    }

    public static void doGainReward()
    {
        // Static so DownloadButton can claim the reward without opening the window.
        CSGetDownloadReward gainReward = PacketDistributed.CreatePacket(MessageID.CSGetDownloadReward) as CSGetDownloadReward;
        NetworkManager.NetHelper.SendToGameServer(10333, gainReward);
    }

    void doBeginUpdate()
    {
        mCancel = false;
        // Stays 0 until the CalcSize event reports the total.
        sizeAll = 0;
        ok.btnLabelString = GHelper.id2Str(240292);
        detailInfo.text = GHelper.id2Str(240667);
        ok.gameObject.SetActive(true);
        state = State.Download;
        // The expected size and checksum read by isPart are handed over together with
        // selectedServer.exeVer.
        mUpdate.downAssetBundleZip(GConfig.resServerUrlFmt, onUpdate, GRoot.Manager.selectedServer.exeVer, partSize, filemd5);
    }

    bool canGainReward()
    {
        if ((PlayerManager.GetInstance().playerFunctions & DownloadRewardFunc) != 0)
        {
            return false;
        }
        
        // Reads partSize directly, so it relies on isPart having run; res.part being present means
        // no part download is needed.
        return partSize > 0 && File.Exists(ResManager.assetDirPersist + "res.part");
    }

    void onUpdateClick(GameObject go)
    {
        // While a reward is pending, the ok button claims it instead of downloading.
        if (canGainReward())
        {
            doGainReward();
            return;
        }

        // mCancel true means idle, so the click starts a download; otherwise the same button
        // cancels the running one.
        if (mCancel)
        {
            beginUpdate();
        }
        else
        {
            mCancel = true;
            mUpdate.cancel();
        }
    }

    void onUpdate(ZUpdate.UpdateEventValue evtValue)
    {
        // Failure keeps the last progress value instead of moving the bar.
        if (evtValue.mEvt != ZUpdate.Event.Failure)
        {
            process.realProcess = evtValue.percent;
        }

        if (evtValue.info != null)
        {
            detailInfo.text = evtValue.info;
        }

        switch (evtValue.mEvt)
        {
            case ZUpdate.Event.CalcSize:
                // args carries the total byte count used by this and later DownFile events; e.g.
                // percent 0.25 of 8388608 shows "2.00MBytes/8.00MBytes".
                sizeAll = evtValue.args;
                percent.text = string.Format("{0}/{1}", toSize((int)(evtValue.percent * sizeAll)), toSize(sizeAll));
                break;
            case ZUpdate.Event.DownFile:
                percent.text = string.Format("{0}/{1}", toSize((int)(evtValue.percent * sizeAll)), toSize(sizeAll));
                break;
            case ZUpdate.Event.CheckFile:
                // From here the transfer can't be cancelled: the ok button is hidden and closing
                // is blocked.
                state = State.Unzip;
                ok.gameObject.SetActive(false);
                percent.text = string.Format("{0}{1}", 0, "%");
                break;
            case ZUpdate.Event.UnzipFile:
                // e.g. percent 0.456 shows "45.6%".
                percent.text = string.Format("{0:F1}{1}", 100f * evtValue.percent, "%");
                break;
            case ZUpdate.Event.Success:
                state = State.Ready;
                percent.text = string.Format("{0}{1}", 100, "%");
                if (onDownloadFinish != null)
                {
                    onDownloadFinish(true, false);
                }

                // On the Login scene the window closes at once; elsewhere it offers the reward and
                // notifies PlayerFuncField so DownloadButton refreshes, closing only if no reward
                // is pending.
                if (Application.loadedLevelName == "Login")
                {
                    closeWindow();
                }
                else
                {
                    ok.btnLabelString = GHelper.id2Str(240664);
                    ok.gameObject.SetActive(true);
                    PlayerManager.GetInstance().NotifyValueChanged(PlayerFuncField);
                    if (!needGain())
                    {
                        closeWindow();
                    }
                }

                break;
            case ZUpdate.Event.Failure:
                state = State.Ready;
                // The label differs between an error (mCancel still false) and a user cancel
                // (mCancel already true).
                ok.btnLabelString = !mCancel ? GHelper.id2Str(240294) : GHelper.id2Str(240293);
                ok.gameObject.SetActive(true);
                // Returns to idle so the next click starts again.
                mCancel = true;
                mUpdate.cancel();
                if (onDownloadFinish != null)
                {
                    onDownloadFinish(false, false);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Binary units with strict comparisons: 1024 stays "1024Bytes", while 1572864 becomes
    /// "1.50MBytes".
    /// </summary>
    string toSize(int size)
    {
        if (size > 1024 * 1024 * 1024)
        {
            float value = size * 1.0f / (1024 * 1024 * 1024);
            return value.ToString("f2") + "GBytes";
        }
        else if (size > 1024 * 1024)
        {
            float value = size * 1.0f / (1024 * 1024);
            return value.ToString("f2") + "MBytes";
        }
        else if (size > 1024)
        {
            float value = size * 1.0f / 1024;
            return value.ToString("f2") + "KBytes";
        }

        return size + "Bytes";
    }

    /// <summary>
    /// Same thresholds as toSize with short unit suffixes, used for the total in totalInfo.
    /// </summary>
    string toSize2(int size)
    {
        if (size > 1024 * 1024 * 1024)
        {
            float value = size * 1.0f / (1024 * 1024 * 1024);
            return value.ToString("f2") + "GB";
        }
        else if (size > 1024 * 1024)
        {
            float value = size * 1.0f / (1024 * 1024);
            return value.ToString("f2") + "MB";
        }
        else if (size > 1024)
        {
            float value = size * 1.0f / 1024;
            return value.ToString("f2") + "KB";
        }

        return size + "B";
    }

    /// <summary>
    /// Returns false and shows nothing when no part download is needed; otherwise replaces the
    /// stored callback, which may be null.
    /// </summary>
    public static bool showDownloadWindow(OnDownloadFinish closeFunc)
    {
        if (!needDownPart())
        {
            return false;
        }
        onDownloadFinish = closeFunc;
        WindowManager.Manager.showWindow(windowName);
        return true;
    }

    //part=11111|xsdf3
    private static int partSize;
    private static string filemd5;

    
    /// <summary>
    /// Parses the bundled text asset once and caches it while filemd5 is non-null; e.g. text
    /// "2048|abc" gives partSize 2048 and filemd5 "abc". Without the asset, partSize becomes 0, so
    /// later calls skip loading and return false.
    /// </summary>
    public static bool isPart()
    {
        if (filemd5 == null)
        {
            string assetName = Path.GetFileNameWithoutExtension(FileUtils.partInfoFile);
            TextAsset path = Resources.Load(assetName, typeof(TextAsset)) as TextAsset;
            if (path != null)
            {
                int index = path.text.IndexOf('|');
                partSize = int.Parse(path.text.Substring(0, index));
                filemd5 = path.text.Substring(index + 1);
            }
            else
            {
                partSize = 0;
                filemd5 = string.Empty;
            }
        }

        return partSize > 0;
    }

    /// <summary>
    /// A part build still needs downloading until res.part exists in the persistent directory.
    /// </summary>
    public static bool needDownPart()
    {
        return isPart() && !File.Exists(ResManager.assetDirPersist + "res.part");
    }

    /// <summary>
    /// A reward is pending once res.part exists and the reward bit is clear.
    /// </summary>
    public static bool needGain()
    {
        return isPart() && File.Exists(ResManager.assetDirPersist + "res.part") && (PlayerManager.GetInstance().playerFunctions & DownloadRewardFunc) == 0;
    }
}
