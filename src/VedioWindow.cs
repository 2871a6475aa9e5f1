/*
 * Plays a queue of movie files, with a separately loaded audio clip kept in step with the picture.
 * StartProcess wires the click handlers and the finish event, loads the first entry, and plays one
 * frame later if autoPlay is set. When a movie finishes, the audio optionally fades out, and then
 * the queue either advances or the player closes and reports End through onPlayStateChange. While
 * a fade runs, isInFading blocks close, next and control toggling. Destroying the window restarts
 * background music unless storyMode is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MMT;

//! 播放录像
[RequireComponent(typeof(MobileMovieTexture))]
[RequireComponent(typeof(MobileMovieManager))]
public class VedioWindow : Window 
{
    public const string name = "VedioWindow";

    public UIMovie.OnPlayStateChange onPlayStateChange; //! 播放状态回调
    public bool fadeEffect = true;                      //! 视频淡入淡出特效
    public GameObject ctrRoot;    //! 播放控制按钮组的根
    public GameObject closeBt;    //! 关闭播放按钮
    public GameObject nextBt;     //! 循环播放下一条录像
    public UILabel title;         //! 播放标题

    [UnityEngine.SerializeField]
    private List<string> vedios = new List<string>();   //! 文件名
    public bool autoPlay = false;
    public bool storyMode = false;
    private int vedioIndex = 0; //! 当前录像文件的索引
    private MobileMovieTexture vTec = null;
    private bool playNext = true;  //! 播放下一部

    private AudioSource bgSoundComp = null; //! 播放中的背景声效
    private bool isInFading = false;        //! 正在音频淡入淡出,播完也不能立即切场景
    public bool ShouldPlayNext
    {
        get
        {
            return this.playNext;
        }

        set
        {
            this.playNext = value;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        resideOnSceneChange = true;//! 播放视频需要跨场景存在
    }

    protected override void Start()
    {
        StartCoroutine(StartProcess());
    }

    protected void Update()
    {
        //! 录像声音与画面同步
        if (vTec.playing && null != bgSoundComp && bgSoundComp.isPlaying)
        {
            // The gap between the two thresholds keeps the pitch from flipping each frame. For
            // example, with the video at 2.0 s, audio at 2.15 s drops to half pitch, and audio at
            // 2.04 s goes back to normal.
            if (bgSoundComp.time > vTec.curTime + 0.1f)
            {   //! 声音播放超前，使其播放慢些
                bgSoundComp.pitch = 0.5f;
            }
            else if (bgSoundComp.time < vTec.curTime + 0.05f)
            {   //! 声音播放不再超前，保持正常播放速度
                bgSoundComp.pitch = 1;
            }
        }
    }

    IEnumerator StartProcess()
    {
        AudioSystem.GetInstance().stopBackgroundMusic();
        title.gameObject.SetActive(false);
        UIEventListener.Get(this.gameObject).onClick = onViewClick;
        UIEventListener.Get(closeBt).onClick = onCloseClick;
        UIEventListener.Get(nextBt).onClick = onNextClick;
        
        vTec = GetComponent<MobileMovieTexture>();
        vTec.onFinished += onFinished;

        updateCtrl();

        if (vedios.Count > 0)
        {
            setPath(vedios[vedioIndex]);
        }
        
        // Waiting one frame before autoPlay gives the texture a frame after its path is set.
        yield return new WaitForEndOfFrame();

        if (autoPlay)
        {
            play();
        }
    }

    protected override void OnEnable()
    {
        isInFading = false;
    }

    IEnumerator fade(bool isFadeIn)
    {
        // Fading in also sets this flag, so during the first second of playback the controls and
        // close are ignored.
        isInFading = true;

        WaitForEndOfFrame wef = new WaitForEndOfFrame();
        float dtime = 1;//! 淡入淡出 1秒时间
        float inc = 0;

        if (isFadeIn)
        {
            // Volume follows elapsed unscaled time over one second. The loop ends early if stop
            // clears bgSoundComp.
            while (inc <= dtime && null != bgSoundComp)
            {   //! 淡入
                bgSoundComp.volume = inc / dtime;
                inc += Time.unscaledDeltaTime;
                yield return wef;
            }

            isInFading = false;
            if (null != bgSoundComp)
            {
                bgSoundComp.volume = 1;
            }
        }
        else
        {
            while (inc <= dtime && null != bgSoundComp)
            {   //! 淡出
                bgSoundComp.volume = 1 - inc / dtime;
                inc += Time.unscaledDeltaTime;
                yield return wef;
            }

            if (null != bgSoundComp)
            {
                bgSoundComp.volume = 0;
            }
            isInFading = false;

            //! 声音淡出完毕后即可播放下一个视频或关闭
            onVedioFinish();
        }
    }

    protected override void OnDestroy()
    {
        if (!storyMode)
        {
            AudioSystem.GetInstance().playBackgroundMusic();
        }
        // Stops the audio and the movie so nothing keeps playing after the window is gone.
        stop();
    }

    //! 设置文件路径, 是路径名称而不是物理路径
    void setPath(string path)
    {
        //! 优先读本地文件, ,模拟安卓平台文件夹层次结构
        string pathLocal = ResManager.dataPath + path + ".data";
        // A local ".data" file under ResManager.dataPath takes priority; otherwise the ".ogv"
        // inside the package is used.
        if (System.IO.File.Exists(pathLocal))
        {   //! 本地文件存在
            vTec.isSmLocalPath = true;
            vTec.path = pathLocal;
        }
        else
        {   //! 本地文件不存在, 只能从包里面取
            vTec.isSmLocalPath = false;
            vTec.path = path + ".ogv";
        }
        
        UnityEngine.Object orAudioClip = ResManager.Instance.loadAssetSync("Sound/" + path, ResManager.ResideType.None);
        // When no clip exists for this name, setPath assigns no AudioSource, and play then skips
        // audio and fades.
        if (null != orAudioClip)
        {   //! 播放的是游戏音频数据, 虽然视频可以带有音频数据(发现声音不同步)
            bgSoundComp = NGUITools.AddMissingComponent<AudioSource>(this.gameObject);
            bgSoundComp.clip = orAudioClip as AudioClip;
            bgSoundComp.volume = 1;
        }
    }

    //! 更新控制组
    void updateCtrl()
    {
        if (vedioIndex >= vedios.Count)
        {
            return;
        }
        
        // The next button appears only when another entry follows and storyMode is off.
        nextBt.SetActive(vedioIndex + 1 < vedios.Count && !storyMode);
        ctrRoot.SetActive(false);
        collider.enabled = false;
        collider.enabled = true;
    }

    //! 视频播放完毕
    void onFinished(MobileMovieTexture mtt)
    {
        if (fadeEffect)
        {
            StartCoroutine(fade(false));
        }
        else
        {
            onVedioFinish();
        }
    }

    void onVedioFinish()
    {
        // In storyMode, or on the last entry, the player closes instead of advancing.
        if (storyMode || vedioIndex + 1 >= vedios.Count)
        {   //! 剧情录像需要马上关闭播放视频, 或只播放一个录像
            closeVedio();
        }
        else
        {   //! 播放下一个
            onNextClick(null);
        }
    }

    void onCloseClick(GameObject go)
    {
        ShouldPlayNext = true;
        closeVedio();
    }

    void closeVedio()
    {
        if (isInFading)
        {
            return;
        }

        // The callback below runs even when the window stays open because ShouldPlayNext is false.
        stop();

		//! 如果关闭按钮点击关闭录像，即使后续有录像需要播放，也需要关闭。
		if( ShouldPlayNext )
        	closeWindow();

        if (null != onPlayStateChange)
        {   //! 视频播放结束回调
            onPlayStateChange(UIMovie.State.End);
        }
    }

    void onNextClick(GameObject go)
    {
        if (isInFading)
        {
            return;
        }

        // The index advances before the bounds check, so at the end it stays past the last entry
        // and nothing plays.
        vedioIndex++;
        if (vedioIndex >= vedios.Count)
        {
            return;
        }
        stop();
        vTec.Stop();
        updateCtrl();
        setPath(vedios[vedioIndex]);
        play();
    }

    void onViewClick(GameObject go)
    {   //! 切换控制组显示
        if (isInFading)
        {
            return;
        }

        // Cancelling first restarts the three-second hide timer on every tap.
        CancelInvoke("hideCtrl");
        ctrRoot.SetActive(true);
        collider.enabled = false;
        collider.enabled = true;

        Invoke("hideCtrl", 3);
    }

    void hideCtrl()
    {
        ctrRoot.SetActive(false);
    }

    //! 加入视频文件
    public void addVedio(string name)
    {
        vedios.Add(name);
    }

    //! 播放
    public void play()
    {
        if (vTec.playing)
        {
            return;
        }

        vTec.Play();
        if (null != bgSoundComp)
        {
            if (GConfig.isMusicOn)
            {
                bgSoundComp.Play();
            }

            if (fadeEffect)
            {
                StartCoroutine(fade(true));
            }
        }
    }

    //! 停止
    public void stop()
    {
        if (null != bgSoundComp)
        {
            bgSoundComp.Stop();
            // Clearing the reference keeps a later play from restarting the old clip; setPath
            // assigns the next clip.
            bgSoundComp = null;
        }

        if (vTec.playing)
        {
            vTec.Stop();
        }
    }
}
