/*
 * Base component for UI windows, with a popup menu helper. WindowManager attaches a prefab's
 * Window, sets its name and winData, and reads winIsStayInMemroyWhenClose when clearing scenes.
 * Awake gives a modal window a large click-catching collider. winActive, Visible and showWindow
 * toggle the GameObject only when the cached state changes. The position setter turns a screen
 * point into a world position offset by half the window's screen size. The Menu region builds
 * UIMenuItem rows under mMenu and destroys them when the menu closes.
 */
using UnityEngine;
using Net;
using Binding;

public class Window : MonoBehaviour
{
    /// <summary>
    /// Read only in Awake, so changing it after the window has woken has no effect.
    /// </summary>
    public bool modal;
    
    /// <summary>
    /// Subclasses that override Awake must call base.Awake, or a modal window gets no collider.
    /// </summary>
    protected virtual void Awake()
    {
        if (modal)
        {
            // AddMissingComponent reuses an existing BoxCollider. The 2048 by 2048 size in local
            // units catches clicks over the wide area around the window.
            BoxCollider col = NGUITools.AddMissingComponent<BoxCollider>(gameObject);
            col.size = new Vector3(2048, 2048, 1);
        }
    }

	protected virtual void Start()
	{

	}

    protected virtual void OnDestroy()
    { }

    protected virtual void OnEnable()
    { }

    protected virtual void OnDisable()
    { }

    /// <summary>
    /// Backing field shared by winData and LocalObject.
    /// </summary>
    protected object mData;
    public object winData
    {
        get { return mData; }
        set { mData = value; }
    }
    // The data the window was shown with (WindowManager.showWindow's last argument).
    protected object LocalObject { get { return mData; } }

    // The arena's loading window's name for it: a loading window stays across the scene load it shows.
    protected bool isNotScale
    {
        get { return isStayInMemroyWhenClose; }
        set { isStayInMemroyWhenClose = value; }
    }

    /// <summary>
    /// The single flag read and written by winIsStayInMemroyWhenClose, CloseShowHide, isNotScale,
    /// resideOnSceneChange, asyncLoad, LazyLoad and drawTransparent, so setting any of them sets
    /// all of them.
    /// </summary>
    bool isStayInMemroyWhenClose = false;
    public bool winIsStayInMemroyWhenClose
    {
        get { return isStayInMemroyWhenClose; }
        set { isStayInMemroyWhenClose = value; }
    }
    // Windows that stay across scene loads (WindowManager.clear leaves them).
    protected bool resideOnSceneChange
    {
        get { return isStayInMemroyWhenClose; }
        set { isStayInMemroyWhenClose = value; }
    }
    protected bool asyncLoad
    {
        get { return isStayInMemroyWhenClose; }
        set { isStayInMemroyWhenClose = value; }
    }
    protected bool LazyLoad { get { return asyncLoad; } set { asyncLoad = value; } }
    // Whether closing only hides the window (kept in memory) rather than destroying it.
    public bool CloseShowHide { get { return winIsStayInMemroyWhenClose; } set { winIsStayInMemroyWhenClose = value; } }

    // A layer drawn over every scene (MsgDisplay, shown once at launch): it stays across scene
    // loads, as WindowManager.clear would otherwise destroy it with the scene's windows.
    protected bool drawTransparent
    {
        get { return isStayInMemroyWhenClose; }
        set { isStayInMemroyWhenClose = value; }
    }

    /// <summary>
    /// Starts true, matching an active instantiated prefab. Setters compare against this cache, not
    /// gameObject.activeSelf.
    /// </summary>
    bool m_Active = true;
    public bool winActive
    {
        get { return m_Active; }
        set
        {
            if (m_Active == value)
                return;
            m_Active = value;
            gameObject.SetActive(m_Active);
        }
    }

	/// <summary>
	/// Screen-pixel size of the window: its widgets' absolute bounds projected through the camera
	/// for its layer, max minus min. Bounds spanning screen x 100 to 400 give x = 300.
	/// </summary>
	public Vector3 movePosition
	{
		get
		{
			Camera cam = NGUITools.FindCameraForLayer(gameObject.layer);
	        Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds(transform);
			Vector3 min = cam.WorldToScreenPoint(bounds.min);
			Vector3 max = cam.WorldToScreenPoint(bounds.max);
			return max - min;
	    }
	}
	public Vector3 position
	{
		get
		{
			Camera cam = NGUITools.FindCameraForLayer(gameObject.layer);
			return cam.WorldToScreenPoint(transform.position);
        }
		set
		{
			// The point is pushed by half the window size toward the middle of the view. With view
			// 1280x720, size 300x200 and value (200, 600): x 200 <= 640 gives 350, and y 600 >=
			// 360 gives 500.
			Vector2 winSize = WindowManager.Instance.getViewSize();
			Vector3 vec = value;
			Vector3 size = movePosition;
			vec.x = vec.x <= winSize.x * 0.5f ? vec.x + size.x * 0.5f : vec.x - size.x * 0.5f;
			vec.y = vec.y >= winSize.y * 0.5f ? vec.y - size.y * 0.5f : vec.y + size.y * 0.5f;
			
			Camera cam = NGUITools.FindCameraForLayer(gameObject.layer);
			vec = cam.ScreenToWorldPoint(vec);
			// Keeps the current depth so only x and y move.
			vec.z = transform.position.z;
			transform.position = vec;
		}
	}

    public bool Visible { get { return winActive; } set { winActive = value; } }

    /// <summary>
    /// Same change check as the winActive setter.
    /// </summary>
    public void showWindow(bool b)
    {
        if (m_Active == b)
            return;
        m_Active = b;
        gameObject.SetActive(m_Active);
    }

    /// <summary>
    /// Looks itself up by name, which WindowManager set to the registry key. The manager destroys
    /// the GameObject whatever the stay-in-memory flag says.
    /// </summary>
    public void closeWindow()
    {
        WindowManager.Instance.closeWindow(name);
    }
    
    protected void clearVertexCach()
    {
		UIPanel.clearVertexCach();
	}


    /// <summary>
    /// 菜单组件
    /// </summary>
	#region Menu
    public class MenuItemData
    {
        public int nIndex;                      // 索引
        public string nName;                    // 文字

        public MenuItemData(int index, string name)
        {
            nIndex = index;
            nName = name;
        }

        public int mID { get { return nIndex; } }
        public string mName { get { return nName; } }
    }

    /// <summary>
    /// Must be set before showMenu, which dereferences it at once.
    /// </summary>
    public UISprite mMenu = null;
    protected void showMenu(GameObject itemRes, MenuItemData[] datas, Vector3 pos)
    {
        // Only the first call adds the collider, twice the UI size. A click on it outside any row
        // closes the menu.
        if (null == mMenu.collider)
        {
            BoxCollider collide = NGUITools.AddMissingComponent<BoxCollider>(mMenu.gameObject);
            collide.size = new Vector3(2 * UILayout.UI_WIDTH, 2 * UILayout.UI_HEIGHT);
            UIEventListener.Get(mMenu.gameObject).onClick = onExitMenu;
        }
        
        mMenu.transform.position = pos;

        Vector3 itemPos = Vector3.zero;
        GameObject itemObject = null;
        UIMenuItem item = null;
        int len = datas.Length;
        // Rows stack downward from the menu origin. Three rows 40 high sit at y 0, -40 and -80,
        // and the menu becomes 120 high.
        for (int i = 0; i < len; ++i)
        {
            itemObject = (GameObject)Instantiate(itemRes);
            item = itemObject.GetComponent<UIMenuItem>();
            item.onMenuItemClick = onMenuClick;
            item.data = datas[i];

            itemObject.transform.parent = mMenu.transform;
            itemObject.transform.localScale = Vector3.one;
            itemObject.transform.localPosition = itemPos;
            itemPos.y -= item.size.y;
        }

        // Width comes from the last row. With an empty array item is still null here and this line
        // throws.
        mMenu.width = (int)item.size.x;
        mMenu.height = (int)(len * item.size.y);

        mMenu.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Overrides receive the clicked row's index. They should still close the menu, as this base
    /// version does.
    /// </summary>
    protected virtual void onMenuClick(int nIndex)
    {
        onExitMenu(null);
    }

    protected void onExitMenu(GameObject itemObject)
    {
        // Destroying the rows lets the next showMenu start from an empty menu.
        GHelper.destroyChilds(mMenu.transform);
        mMenu.gameObject.SetActive(false);
    }

    #endregion
}
