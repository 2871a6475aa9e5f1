/*
 * Runs the startup resource flow before login. It may download a base resource zip, unzip bundled
 * resources, or apply a newer asset bundle update, then hands off to login or
 * GRoot.onUpdateFinish. startUpdate is the hub: it runs first with the latest version and runs
 * again with the stored version whenever the zip download or unzip finishes, so later passes fall
 * through to the version check. One ZUpdate instance serves both the zip download and the bundle
 * update. One cancel button and the cancel flag switch between cancelling and retrying whichever
 * transfer is running. Start registers the SDK and UnzipEvent listeners that OnDestroy removes.
 */
using UnityEngine;
using System;
using ElviTix;
using System.IO;
using ElviTix.CsvData;
using ElviTix.TableUtility;

public class WelcomeWindow : WindowActor 
{
	/// <summary>
	/// Carries unzip progress from 0 to 1 and an error code, 0 meaning success, from
	/// onThreadCallback to onUnzipProgress through the event system.
	/// </summary>
	public class UnzipEventValue
	{
		public float progress;
        public int nErrorCode;

		public UnzipEventValue( float p0 , int nErrorCode1) 
		{
			progress = p0;
			nErrorCode = nErrorCode1;
		}
	}
	public const string WINDOW_NAME = "WelcomeWindow";
	public GameObject LoadingRoot;
	public GameObject UpdateRoot;
	public UILabel WelcomLabel;
	public ButtonAgent clickToEnterGameButton;
    /// <summary>
    /// Resource entry count from GRoot, used as the denominator for Android unzip progress.
    /// </summary>
    private int totalSize;
	/// <summary>
	/// Last version passed to startUpdate, reused when a finished download or unzip calls
	/// startUpdate again.
	/// </summary>
	private string version;
	/// <summary>
	/// Set once a base zip download starts, so a later pass with no newer bundle version goes to
	/// login instead of GRoot.onUpdateFinish.
	/// </summary>
	private bool mLaunchUpdate = false;
    
    public UIProgressBar ProcessBar;
    public UILabel resLabel;
    public UILabel pencentLabel;
    public ButtonAgent cancelButton;
    /// <summary>
    /// False while a transfer runs. It becomes true after a cancel or failure, so the next press of
    /// the cancel button retries instead.
    /// </summary>
    private bool cancel = false;
    /// <summary>
    /// Total size reported by the CalcSize event, used to turn progress fractions into byte counts.
    /// </summary>
    private int mWndSize = 0;
    private int m_nTargetNumericalVersion;
    ZUpdate zupdate = new ZUpdate();
    //zipRes
    private int m_nResZipSize = 0;
    private string m_strMdfValue = string.Empty;

	public override string WindowName
	{
		get
		{
			return WINDOW_NAME;
		}
	}
    
    protected override void Start()
    {
        AudioSystem.instance.play(1, null, AudioSystem.SwitchType.Fade, null);
		base.Start();
        // SDK tasks stay paused until the window receives onResumed in OnWindowEvent.
        SDKManager.PauseTask(true);
        WelcomLabel.text = GRoot.instance.UpdateInterface.CurBVString;
        totalSize = GRoot.instance.res_entry_count;
        if (SDKManager.Instance != null)
        {
            SDKManager.Instance.AddEventListener(OnSDKEvent, 0);
        }
        EventManager.Instance.registEventListener("UnzipEvent", unzipCallBack);
     
        clickToEnterGameButton.onClick = StartGame_Click;
        SDKManager._unlockLogin();


        if (GRoot.instance.m_SecondSplash)
        {
            Destroy(GRoot.instance.m_SecondSplash);
            // The reference is also cleared, so other code checking m_SecondSplash sees no splash.
            GRoot.instance.m_SecondSplash = null;
        }
    }

    protected override void OnDestroy()
    {
        // Stops any running transfer and releases the updater before the listeners added in Start
        // are removed.
        zupdate.cancel();
        zupdate.deinit();
        if (SDKManager.Instance != null)
        {
            SDKManager.Instance.RemoveEventListener(OnSDKEvent, 0);
        }
        EventManager.Instance.unregistEventListener("UnzipEvent", unzipCallBack);
		base.OnDestroy ();
    }

    public void onAndroidCallback(string msg)
    {
      // "ok" completes and "error" reports code 1. Any other message must be an integer count of
      // finished entries, scaled to at most 99% so only "ok" reaches completion. Example:
      // totalSize 200 and message "100" give 0.99 * 100 / 200 = 0.495, shown as 49.5%.
      if (msg == "ok")
      {
        onUnzipProgress(1f,0);
      }
      else if (msg == "error")
      {
        onUnzipProgress(1f, 1);
      }
      else
      {
        int cur_num = int.Parse(msg);
        onUnzipProgress(0.99f*cur_num / totalSize,0);
      }
    }

    private void unzipCallBack(EventManager.EventBase evt)
    {
        UnzipEventValue val = evt.value as UnzipEventValue;
        onUnzipProgress(val.progress,val.nErrorCode);
    }

    private void onThreadCallback(float fPrecent, int nErrorCode)
    {
        // Posts an UnzipEvent instead of touching widgets, so the progress reaches onUnzipProgress
        // through unzipCallBack.
        EventManager.Instance.pushEvent("UnzipEvent", new UnzipEventValue(fPrecent,nErrorCode));
    }

    void onUnzipProgress( float val ,int nErrorCode)
    {
        if (nErrorCode == 0)
        {
            pencentLabel.text = string.Format("{0:F1}%", 100.0f * val);
            ProcessBar.value = val;
            // At completion the method writes a marker file holding "ok" under ResManager.Path,
            // sets the first-login flag, and runs startUpdate again with the stored version.
            if( val >= 1f )
            {
              File.WriteAllText(ResManager.Path + GRoot.instance.UpdateInterface.BundlePreVersionName, "ok");
              ElviTix.TableUtility.TableManager.GetInstance().bFirstLogin = true;
              UpdateRoot.SetActive(false);
              startUpdate(version);
            }
        }
        else
        {
            // On any nonzero code the error text and the cancel button are shown, and the flow
            // goes no further.
            resLabel.text = GHelper.id2Str(910002);
            cancelButton.gameObject.SetActive(true);
            cancelButton.text = GHelper.id2Str(240294);
        }
    }

    protected override bool OnWindowEvent(WindowEvent evt)
    {
        if(evt == WindowEvent.onResumed)
        {
            SDKManager.PauseTask(false);
        }
		return true;
    }

    public void startUpdate(string latestVersion = "0.0.0.0")
    {
        version = latestVersion;

        // An open login window is closed before any update step.
        LoginWindow Login = WindowManager.INSTANCE.findWindow("LoginWindow") as LoginWindow;
        if (Login)
        {
            Login.closeWindow();
        }

        // getExternalBaseCfg returns true only for a positive zip size. If it does but res.base
        // already exists, neither the download nor the unzip branch runs, and the flow reaches the
        // version check.
        if (getExternalBaseCfg(ref m_nResZipSize, ref m_strMdfValue))
        {
            var path = Application.persistentDataPath + "/Res/";
            var full_path = path + "res.base";

            if (!File.Exists(full_path))
            {
                if (!Directory.Exists(path))
                {
                    FileUtils.createDirectory(path);
                }

                //写一个特殊文件，代表需要更新
                var versionFile = path + GRoot.instance.UpdateInterface.BundlePreVersionName;
                if (!File.Exists(versionFile))
                {
                    File.WriteAllText(versionFile, "ok");
                }

                //开始下载          
                var zipResName = FileUtils.ZIP_RES_NAME;
                // The version name is inserted before the last dot of the zip name, so "a.zip"
                // with suffix "_v" would become "a_v.zip". A name without a dot makes Insert
                // throw.
                var nPoint = zipResName.LastIndexOf('.');
                zipResName = zipResName.Insert(nPoint, GRoot.instance.UpdateInterface.BundlePreVersionName);
                var resZipFile = new FileInfo(path + zipResName);

                System.Int64 nDownSize = 0;
                if (resZipFile.Exists)
                {
                    nDownSize = resZipFile.Length; //已下载体积                                    
                }

                // m_nResZipSize is positive here, so this cannot divide by zero. The bar starts at
                // the share already on disk; for example, 30 MB of 120 MB gives 0.25.
                ProcessBar.value = (float)nDownSize / m_nResZipSize;
                pencentLabel.text = string.Format("{0}/{1}", toSize((int)nDownSize), toSize(m_nResZipSize));

                UpdateRoot.SetActive(true);//设置启动更新显示    
                LoadingRoot.SetActive(false);   //设置非启动加载显示                              
                cancelButton.gameObject.SetActive(true);
                cancelButton.onClick = onResZipDownloadCancel;

                resLabel.text = string.Empty;
                beginResZipDownload();
                // Records that startup went through the zip download; the next startUpdate pass
                // checks it.
                mLaunchUpdate = true;

                return;
            }

        }
        else if(ResManager.INSTANCE.unzipResZip(onThreadCallback))
        {
            ProcessBar.value = 0f;
            UpdateRoot.SetActive(true);//设置启动更新显示    
            LoadingRoot.SetActive(false);   //设置非启动加载显示      
            cancelButton.gameObject.SetActive(false);
            resLabel.text = GHelper.id2Str(910001);
            return;
        }

        string[] vs = latestVersion.Split('.');
        int latestVersionNum = int.Parse(vs[3]);        

        cancelButton.onClick=onCancel;


        if ( latestVersionNum > GRoot.instance.UpdateInterface.CurBundleVersion )
        {
            mLaunchUpdate = false;
            m_nTargetNumericalVersion = latestVersionNum;
            LoadingRoot.SetActive(false);
            // The dialog's result goes to onUpdateRes, which starts the bundle update only for
            // result 3.
            MsgCenter.ShowMessage(9001, onUpdateRes, "resVersion=" + latestVersion); //9001版本检测
        }
        else//挂起启动
            if (mLaunchUpdate)
            {
                // Cleared so that a further pass with no newer version ends in
                // GRoot.onUpdateFinish.
                mLaunchUpdate = false;
                if (SDKManager.HasIdentification)
                {
                    SDKManager.SendMsg("IdentifyLogin", string.Empty);
                }
                else
                {
                    WindowActor.AT.JumpToWindow("LoginWindow", WindowActor.JumpType.forward);
               }
             }
	        else
	        {
                // Reached when no newer bundle exists and no zip download was started by this
                // window.
                GRoot.instance.onUpdateFinish();
	        }       
    }

    bool onUpdateRes(int result)
    {
        if (result == 3)
        {
            ProcessBar.value = 0;
            UpdateRoot.SetActive(true);
            resLabel.text = string.Empty ;
            pencentLabel.text = string.Empty;
            // The updater is reset and re-initialised with the platform, version name and current
            // version before each bundle update.
            zupdate.deinit();
			zupdate.init(PlayerManager.GetInstance().s_platform,GRoot.instance.UpdateInterface.BundlePreVersionName ,GRoot.instance.UpdateInterface.CurVersion );
            beginUpdate();
        }
        return true;
    }

    void beginUpdate()     
    {
        // On a local area network the update starts at once. Otherwise a prompt asks first, and
        // onNetType continues only for result 1.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            doBeginUpdate();
        }
        else
        {
            //是否进行热更新
            MsgCenter.ShowMessage(293, onNetType);
        }
        
    }

    bool onNetType(int result )
    {
        if (result == 1)//继续？
        {
            doBeginUpdate();
        }
        else
        {
            cancelButton.text = GHelper.id2Str(240293);
            cancelButton.gameObject.SetActive(true);
        }
        
        return true;
    }

    private void doBeginUpdate()
    {
        // Clearing cancel makes the button cancel rather than retry; the button stays hidden until
        // CalcSize reports the size.
        cancel = false;
        mWndSize = 0;
        resLabel.text = GHelper.id2Str(240295);
        cancelButton.text = GHelper.id2Str(240292);
        cancelButton.gameObject.SetActive(false);
        cancelButton.onClick = onCancel;
        zupdate.updateAssetBundle(GConfig.ResUpdateURL, onUpdate, m_nTargetNumericalVersion ); 

    }

	void onCancel(GameObject obj)
    {
        // The same button toggles: the first press cancels and sets the flag, and the next press
        // retries through beginUpdate, whose start clears the flag again.
        if (cancel)//重试
        {
            beginUpdate();
        }
        else
        {
            cancel = true;
            zupdate.cancel();
        }
	}
    
    void onUpdate(ZUpdate.UpdateEventValue val)
    {   
        ProcessBar.value = val.process;
        resLabel.text = val.text;
        // The bar and text were already updated from the event; only the cases below change
        // anything else.
        switch (val.updateEvent)
        {
            case ZUpdate.Event.DownConfig:break;
            case ZUpdate.Event.CheckFile:break;
            case ZUpdate.Event.CalcSize:
            cancelButton.gameObject.SetActive(true);
            mWndSize = val.wndSize;
            pencentLabel.text = string.Format("{0}/{1}", toSize((int)(val.process * mWndSize)), toSize(mWndSize));
                break;
            case ZUpdate.Event.DownFile:
            // Example: progress 0.4 of a 10485760-byte update shows "4.00MBytes/10.00MBytes".
            pencentLabel.text = string.Format("{0}/{1}", toSize((int)(val.process * mWndSize)), toSize(mWndSize));   
                break;
            case ZUpdate.Event.Success:
                pencentLabel.text = string.Format("{0}/{1}", toSize(mWndSize), toSize(mWndSize));
                ElviTix.TableUtility.TableManager.GetInstance().bFirstLogin = true;
                UpdateRoot.SetActive(false);
                // The updater's new version is stored in the shared update interface, and the
                // version label is refreshed before login.
                GRoot.instance.UpdateInterface.CurVersion = zupdate.CurVersion;
                WelcomLabel.text = GRoot.instance.UpdateInterface.CurBVString;

                if (SDKManager.HasIdentification)
                {
                    SDKManager.SendMsg("IdentifyLogin", string.Empty);
                }
                else
                {
                     WindowActor.AT.JumpToWindow("LoginWindow", WindowActor.JumpType.forward);
                }
                break;
            case ZUpdate.Event.Failure:
                // The button text depends on whether the user had cancelled, and setting cancel
                // makes the next press retry.
                cancelButton.text = cancel ? GHelper.id2Str(240293) : GHelper.id2Str(240294); 
                cancelButton.gameObject.SetActive(true); 
                cancel = true;
                zupdate.cancel();
                break;

        }
    }

	string toSize(int size)
	{
		// Thresholds are strict, so exactly 1048576 bytes prints "1024.00KBytes", 1536 prints
		// "1.50KBytes", and 1024 or less prints whole bytes.
		if (size > 1073741824)
		{
            float GB= 1f * size / (1024 * 1024 * 1024);
            return GB.ToString("f2") + "GBytes";
		}
		else if (size > 1048576)
		{
            float MB = 1f * size / (1024 * 1024);
            return MB.ToString("f2") + "MBytes";
		}
		else if (size > 1024)
		{
            return (1f * size / 1024).ToString("f2") + "KBytes";
		}
		else
		{
			return size + "Bytes";
		}

	}

    bool getExternalBaseCfg(ref int fullResSize, ref string mdfValue)
    {
        // Resources.Load takes the asset name without its extension.
        var subResName = Path.GetFileNameWithoutExtension(FileUtils.BASE_CFG);//文件名
        // 文件后缀带.
        TextAsset res = Resources.Load(subResName, typeof(TextAsset)) as TextAsset;
        if (res == null)
        {
            // A missing asset yields size 0 and an empty hash, so the method returns false.
            fullResSize = 0;
            mdfValue = string.Empty;
        }
        else
        {
            //文件格式为： 整个res.zip大小|md5
            var iPos = res.text.IndexOf('|');

            // The text must contain '|' and start with an integer; otherwise Substring or
            // int.Parse throws.
            fullResSize = int.Parse(res.text.Substring(0, iPos));
            mdfValue = res.text.Substring(iPos + 1);
        }

    
        return fullResSize > 0;
    }

    void beginResZipDownload()     
    {
        // Same network check as beginUpdate, but it leads to the base zip download.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            doResZipDownloadBegin();
        }
        else
        {
            //是否进行热更新
            MsgCenter.ShowMessage(293, onResZipNetType);
        }

    }

    bool onResZipNetType(int result)
    {
        if (result == 1)//继续？
        {
            doResZipDownloadBegin();
        }
        else
        {
            cancelButton.text = GHelper.id2Str(240293);
            cancelButton.gameObject.SetActive(true);
        }

        return true;
    }

    //当前进度取消，恢复下载
    void onResZipDownloadCancel(GameObject obj)
    {
        if (cancel)//重试
        {
            // Same cancel-or-retry toggle as onCancel, but a retry restarts the zip download.
            beginResZipDownload();
        }
        else
        {
            cancel = true;
            zupdate.cancel();
        }
    }

    private void doResZipDownloadBegin()
    {
        //检测已经下载进度
        resLabel.text = string.Empty;
        cancelButton.text = GHelper.id2Str(240292);
        cancel = false;
        ProcessBar.value = 0f;
        UpdateRoot.SetActive(true);//设置启动更新显示    
        // The shared updater is reset, then given the expected size and hash from
        // getExternalBaseCfg for the download.
        zupdate.deinit();
        zupdate.init(PlayerManager.GetInstance().s_platform,GRoot.instance.UpdateInterface.BundlePreVersionName,GRoot.instance.UpdateInterface.CurVersion);
        zupdate.downResBaseZip(GConfig.ResUpdateURL, onResZipDownload, GRoot.instance.UpdateInterface.BundlePreVersionName,m_nResZipSize,m_strMdfValue);
    }

    void onResZipDownload(ZUpdate.UpdateEventValue val)
    {
        // On failure the bar keeps its last value, and a null text leaves the label unchanged.
        if (val.updateEvent!= ZUpdate.Event.Failure)
            ProcessBar.value = val.process;
        
        if (val.text != null)
            resLabel.text = val.text;

        switch (val.updateEvent)
        {
            case ZUpdate.Event.CalcSize:
            mWndSize = val.wndSize;
            pencentLabel.text = string.Format("{0}/{1}", toSize((int)(val.process * mWndSize)), toSize(mWndSize));
                break;
            case ZUpdate.Event.DownFile:
            pencentLabel.text = string.Format("{0}/{1}", toSize((int)(val.process * mWndSize)), toSize(mWndSize));
                break;
            case ZUpdate.Event.CheckFile:
                // Cancelling is no longer offered once file checking begins.
                cancelButton.gameObject.SetActive(false);
                pencentLabel.text = string.Format("{0:F1}%", 100.0f * val.process);
                break;
            case ZUpdate.Event.UnzipFile:
                pencentLabel.text = string.Format("{0:F1}%", 100.0f * val.process);
                break;
            case ZUpdate.Event.Success:
                pencentLabel.text = string.Format("100%");
                UpdateRoot.SetActive(false);
                // Re-runs startUpdate with the stored version so the remaining checks continue.
                startUpdate(version);
                break;
            case ZUpdate.Event.Failure:
                cancelButton.text = cancel ? GHelper.id2Str(240293) : GHelper.id2Str(240294);
                cancelButton.gameObject.SetActive(true);
                cancel = true;
                zupdate.cancel();
                break;

        }
    }
    protected override bool OnCloseThisClick()
    {
        //游戏退出
        SDKManager._androidMethod("_doExitGame");
        return false;
    }
    void OnSDKEvent(int eventId, object sender, params object[] list)
    {
        // SDK event 3 starts identification login, the same call the successful update path makes.
        if (eventId == 3)
        {
            SDKManager.SendMsg("IdentifyLogin", string.Empty);
        }
    }
    void StartGame_Click(GameObject obj)
    {
        SDKManager.login();
    }
}
