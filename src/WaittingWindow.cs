/*
 * Shows a reference-counted waiting overlay that persists across scene changes. ShowWattingWindow
 * adds or removes one request, with the count floored at zero. It loads the window on first use
 * and otherwise shows or hides the existing instance. The progress bar appears only after
 * secondsToShow seconds of being enabled.
 */
using UnityEngine;

//! 等待界面窗口

public class WaittingWindow :Window
{
    public const string name = "WaittingWindow";

    private static WaittingWindow instance = null;
    public UISprite image;
    
    public GameObject bar;
    public static int count = 0;
    public float secondsToShow = 2f;
    protected override void Awake()
    {
        base.Awake();
        resideOnSceneChange = true;
    }
    protected override void OnEnable()
    {
        bar.SetActive(false);
        Invoke("DelayShow", secondsToShow);
    }

    protected override void OnDisable()
    {
        count = 0;
        CancelInvoke();
    }

    protected override void OnDestroy()
    {
        count = 0;
        instance = null;
    }

    void Update()
    {

    }

    //! 显示等待界面窗口 isShow = false  Destroy窗口
    public static void ShowWattingWindow(bool isShow)
    {
        if (isShow)
        {
            count++;
        }
		else {
            count--;
        }

        if (count < 0)
        {
            count = 0;
        }
        if (null == instance)
        {
            // While the window is still loading, later requests only raise the count. For example,
            // two show calls before the load finishes give count 2, and the second call returns
            // here.
            if (count > 1)
            {
                return;
            }
            WindowManager.GetInstance().showWindow(name, true, "CT", onWindowLoadFinish);
        }
        else
        {
            instance.showWindow(count == 0 ? false : true);
        }
    }

    public static void reset()
    {
        count = 0;
        if (null == instance)
        {
            return;
        }
        instance.CancelInvoke("DelayShow");
        count = 0;
        instance.showWindow(false);
    }
    static void onWindowLoadFinish(Window item)
    {
        instance = item as WaittingWindow;
        // If every request was withdrawn during loading, the freshly loaded window is hidden at
        // once; its z is set to -500.
        if (count == 0)
        {
            instance.showWindow(false);
        }
        Vector3 localPos = item.transform.localPosition;
        localPos.z = -500;
        item.transform.localPosition = localPos;
    }

    void DelayShow()
    {
        bar.SetActive(true);
    }
    
}
