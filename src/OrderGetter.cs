/*
 * Drives a refresh button for delivering orders. A click disables the button and marks a download
 * as wanted, and Update starts it once at least 10 seconds have passed since the last download.
 * The download callback then turns the button back on.
 */
using UnityEngine;
using com.elvitix.mo.message;

public class OrderGetter : MonoBehaviour {


    public ButtonAgent  m_Button;

    bool needRefresh = false;
    /// <summary>
    /// Static, so every OrderGetter shares the 10-second gap. Because it starts at 0, a click
    /// within 10 seconds of startup waits until that time has passed.
    /// </summary>
    static private float LASTTIMERefreshtime = 0; 

	// Use this for initialization
	void Start () {

        if (m_Button == null)
            m_Button = this.GetComponent<ButtonAgent>();

        m_Button.onClickCb = Btn_Click;
	}

    void Btn_Click(GameObject go)
    {
        m_Button.isEnabled = false;
        needRefresh = true;
    }

    private bool canRefresh()
    {
        float nowTime = Time.realtimeSinceStartup;

        float re = nowTime - LASTTIMERefreshtime;
        return needRefresh && re > 10;
    }
	
	// Update is called once per frame
	void Update () {
 
        if (canRefresh())
        {
            LASTTIMERefreshtime = Time.realtimeSinceStartup; 
            needRefresh = false;
            OrderManager.shareManager.DownloadOrdersWithState(OrderState.delivering, OnGetOrders);
        }
	
	}

    /// <summary>
    /// Re-enables the button whatever code the download returns.
    /// </summary>
    void OnGetOrders(int code, object orders)
    {
        m_Button.isEnabled = true;
    }
}
