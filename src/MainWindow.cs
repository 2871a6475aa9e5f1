/*
 * Main game window: its button handlers open other windows, and a set of outer layers slides
 * sideways with per-layer parallax. Drags from the window or its child colliders, and
 * SpringItemToScreen requests, set a target position m_DestPosition. Update then moves
 * m_CurPosition toward that target each frame and writes it into every layer through SlidLayer.
 * When the motion settles within 1 unit, the m_OnSpringOver callback fires. The drawer button
 * shares m_ePlayMode between its pre-click and click handlers to show, hide and bind the tween
 * curves of the side buttons. The slide position is saved to UIStat in OnDisable and restored in
 * OnEnable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using SOD = MainWindow.SpringOverDelegate;

///////////////////////////////////////////////////////////////////////////////
// 游戏主界面窗口
///////////////////////////////////////////////////////////////////////////////

public class MainWindow : WindowActor
{
    ///////////////////////////////////////////////////////////////////////
    /// 子界面层，指外围一些视觉随布转动的图层

    public const string _WindowUiName = "MainWindow";
    ///////////////////////////////////////////////////////////////////////

    [System.Serializable]
    public class LayerInfo
    {
        /// <summary>
        /// SlidLayer sets this transform's localPosition.x; y and z are left as they are.
        /// </summary>
        public Transform m_Layer = null;
        /// <summary>
        /// Multiplies the shared slide position for this layer, e.g. position 50 with factor 0.5
        /// puts the layer at x = 25.
        /// </summary>
        public float m_Factor = 1.0f;

    }

    /// <summary>
    /// Invoked when the slide comes within 1 unit of its target, or at once from SpringItemToScreen
    /// if it is already that close.
    /// </summary>
    public delegate void SpringOverDelegate();

    // 子界面层们，里面有各层的层物件以及其视觉偏移因子们(外围一环层一环地视觉变化)
    public LayerInfo[] m_SlideLayers = null;
    /// <summary>
    /// Optional; Start only calls SetHeadMask when it is assigned.
    /// </summary>
    public PlayerView m_PlayerView = null;

    /// <summary>
    /// Required: Start sets its play mode and calls DoBtnClick. DrawerBtn_Click flips m_ePlayMode,
    /// and OnDrawerSwitchBtn_Click reads it.
    /// </summary>
    public ButtonAgent m_DrawerSwitch = null;
    public GameObject m_ExtraObject = null;

    /// <summary>
    /// m_Btn, m_Btn1 to m_Btn4 and m_BtnPatch start hidden in InitButtons and are shown by
    /// DrawerBtn_Click. m_Btn8 is optional and null-checked wherever it is used.
    /// </summary>
    public ButtonAgent m_Btn          = null;
    public ButtonAgent m_Btn1         = null;
    public ButtonAgent m_Btn2         = null;
    public ButtonAgent m_Btn3         = null;
    public ButtonAgent m_Btn4         = null;
    public ButtonAgent m_Btn6         = null;
    public ButtonAgent m_Btn7         = null;
    public ButtonAgent m_Btn8          = null;
    public ButtonAgent m_BtnActivity  = null;
    public ButtonAgent m_BtnSales     = null;
    public ButtonAgent m_BtnChat      = null;
    public ButtonAgent m_BtnPatch     = null;

    /// <summary>
    /// Optional; when set, InitButtons wires its item visibility and selection callbacks.
    /// </summary>
    public PopupMenu   m_PatchMenu = null;

    public override string WindowName
    {
        get
        {
            return _WindowUiName;
        }
    }

    ///////////////////////////////////////////////////////////////////////
    // 当玩家拖拽界面收发生发生的事件，是一个推动各层视觉变化的事情，而此时
    // 的界面控件也并没有响应拖拽，所以把栏位层的层物件内存在的碰撞箱子接上
    // 一个拖拽响应事件

    public float m_SlidingSpeed  = 100.0f;
    /// <summary>
    /// Scales drag delta.x into the slide offset; m_SlidingSpeed is the bound that the target
    /// position is clamped to on both sides.
    /// </summary>
    public float m_SlidingFactor = 1.0f;

    private void OnChildDrag( GameObject go, Vector2 delta )
    {
        // Drags are dropped while a spring from SpringItemToScreen runs (m_InDropping > 0) or
        // while a guide is active.
        if ( !IsStablizing ) return;
        if ( GuideSystem.Instance.isGuiding() ) return;

        // Overwrites rather than adds, so only the last drag delta before the next Update counts.
        m_SlidingOffset = delta.x * m_SlidingFactor;
    }

    private void OnDrag( Vector2 delta )
    {
        if ( !IsStablizing ) return;
        if ( GuideSystem.Instance.isGuiding() ) return;

        m_SlidingOffset = delta.x * m_SlidingFactor;
    }

    private void SlideLayerProcess()
    {        
        // Applies a pending drag offset once and clamps the target, e.g. target 90 plus offset 20
        // gives 110, clamped to 100 at the default speed.
        if ( m_SlidingOffset != 0.0f )
        {
            m_DestPosition += m_SlidingOffset;

            m_DestPosition = Mathf.Clamp( m_DestPosition, -m_SlidingSpeed, m_SlidingSpeed );
            m_SlidingOffset = 0.0f;
        }

        // A gap of 1 unit or less counts as settled.
        float factor = Mathf.Abs( m_DestPosition - m_CurPosition );
        if ( factor > 1.0f )
        {
            // Spring mode moves m_InDropping units per second, capped at 80% of the gap. For
            // example, speed 300 at a 0.02 s frame gives 6; with a gap of 5 the step becomes 4.
            // The Clamp keeps it from passing the target.
            if ( m_InDropping > 0.0f )
            {
                float dist = Mathf.Min( m_InDropping * Time.deltaTime, factor*0.8f );
                if ( m_DestPosition > m_CurPosition )
                    m_CurPosition = Mathf.Clamp( m_CurPosition + dist, m_CurPosition, m_DestPosition );
                else
                    m_CurPosition = Mathf.Clamp( m_CurPosition - dist, m_DestPosition, m_CurPosition );
            }
            else
            {
                // 重力下落插值运动
                m_CurPosition = Mathf.Lerp( m_CurPosition, m_DestPosition, 0.2f );                
            }

            // 实际图层位置随滚动变化
            SlidLayer();

            factor = Mathf.Abs( m_DestPosition - m_CurPosition );
            // Fires only on the frame the slide enters the 1-unit band, because the outer branch
            // needs a gap above 1.
            if ( factor <= 1.0f )
            {
                if ( m_OnSpringOver!=null )
                    m_OnSpringOver();
            }
        }
        else 
        {
            // Once settled, clearing m_InDropping makes IsStablizing true again, so drags are
            // accepted.
            if ( m_InDropping > 0.0f )
                m_InDropping = 0.0f;

        }
    }

    private void SlidLayer()
    {
        // m_SlideLayers must not be null; null entries and entries without a layer are skipped.
        for ( int i = 0; i < m_SlideLayers.Length; i++ )
        {
            LayerInfo info = m_SlideLayers[i];
            if ( info == null || info.m_Layer == null ) continue;
            
            Vector3 pos = info.m_Layer.transform.localPosition;
            pos.x = m_CurPosition * info.m_Factor;
            info.m_Layer.transform.localPosition = pos;
        }
    }

    /// <summary>
    /// Drag offset waiting for the next SlideLayerProcess, which resets it to zero.
    /// </summary>
    private float m_SlidingOffset = 0.0f;
    /// <summary>
    /// Target position, always kept within ±m_SlidingSpeed.
    /// </summary>
    private float m_DestPosition = 0.0f;
    /// <summary>
    /// Shown position; saved to UIStat under "MainWindow.position".
    /// </summary>
    private float m_CurPosition  = 0.0f;
    /// <summary>
    /// Window size in local UI units, set in Start and used by SpringItemToScreen.
    /// </summary>
    private Vector2 m_Canvas;
    /// <summary>
    /// Spring speed in units per second; any value above zero means a spring is running.
    /// </summary>
    private float m_InDropping = 0.0f;

    ///////////////////////////////////////////////////////////////////////

    protected override void Update()
    {
        base.Update();
        // Runs after the base update, so the layers move once per frame.
        SlideLayerProcess();
    }

    private void InitButtons()
    {
        // Without a player manager no button gets a handler.
        if ( null == PlayerManager.GetInstance() )
            return;

        //----------------------------------------------------------------------
        // 抽屉按钮

        m_DrawerSwitch.onPreClick = DrawerBtn_Click;
        m_DrawerSwitch.onClick = OnDrawerSwitchBtn_Click;

        //----------------------------------------------------------------------
        // 左边的按钮

        m_Btn1.onClick = Ctrl_Ach_Click;
        // Hidden until the drawer opens.
        m_Btn1.gameObject.SetActive( false );

        m_Btn2.onClick = Ctrl_Bag_Click;
        m_Btn2.gameObject.SetActive( false );

        m_Btn3.onClick = Ctrl_Hero_Click;
        m_Btn3.gameObject.SetActive( false );

        m_Btn.onClick = Mission_Click;
        m_Btn.gameObject.SetActive( false );

        // Two handlers: a plain click opens an upgrade page, while a touch click opens the
        // button's context menu.
        m_BtnPatch.gameObject.SetActive( false );
        m_BtnPatch.onClick = BtnPatch_ClickHandler;
        m_BtnPatch.onTouchClick = BtnPatch_Lightning_ClickHandler;

        m_Btn4.onClick = Pet_Click;
        m_Btn4.gameObject.SetActive( false );

        m_BtnActivity.onClick = BtnActivity_Click;
        m_BtnActivity.gameObject.SetActive( true );

        if ( m_Btn8 )
        {
            m_Btn8.onClick = Ctrl_Store_Click;
            m_Btn8.gameObject.SetActive( false );
        }

        //----------------------------------------------------------------------
        // 英雄头像        
        m_Btn7.onClick = OnHead_Click;

        //----------------------------------------------------------------------
        // 签到
        m_Btn6.onClick = onSign_Click;
        // Shown only when the login gift function is open.
        m_Btn6.gameObject.SetActive( PlayerManager.GetInstance().HasAnyFunc( PLAYER_FUNC_TYPE.PFT_LOGIN_GIFT ) );

        // 买入按钮
        m_BtnSales.onClick = OnSales_Click;

        // 版本号显示
        m_BtnChat.onClick = OnVersionShow_Click;
        // Shown only when GameDefines.Instance exists.
        m_BtnChat.gameObject.SetActive( null==GameDefines.Instance ? false : true );

        if ( m_PatchMenu )
        {
            // InitItemOf3DMenu sets the visibility of each item, and ClickItemOf3DMenu opens the
            // matching upgrade page.
            m_PatchMenu.onContextMenu = InitItemOf3DMenu;
            m_PatchMenu.onItemSelected = ClickItemOf3DMenu;
        }
    }

    private void ReceiveChildrenDrag()
    {

        // Child controls take drags for themselves, so each BoxCollider under each layer, inactive
        // ones included, gets OnChildDrag. The drag then still moves the layers.
        for ( int i = 0; i < m_SlideLayers.Length; i++ )
        {
            if ( m_SlideLayers[i] == null || m_SlideLayers[i].m_Layer == null ) continue;

            BoxCollider[] boxes = m_SlideLayers[i].m_Layer.GetComponentsInChildren<BoxCollider>( true );
            foreach ( BoxCollider go in boxes )
            {
                // The window's own collider is skipped.
                if ( go != collider )
                {
                    UIEventListener childListener = UIEventListener.Get( go.gameObject );
                    // Replaces any onDrag handler already set on that child.
                    childListener.onDrag = OnChildDrag;
                }
            }
        }


    }        

    private void OnHead_Click( GameObject go )
    {
        // Clicks are ignored unless the window is active; the other navigation handlers use the
        // same guard.
        if ( windowStatement != WindowStatement.active )
            return;

        jumpCmd.JumpToWindow( "UserAlterWindow", JumpType.popup, this );
    }

    private void onSign_Click(GameObject obj)
    {
        if (windowStatement != WindowStatement.active)
            return;

        jumpCmd.JumpToWindow("SignInWindow", JumpType.popup,this);
    }



    private void OnTeam_Click( GameObject go )
    {
        if ( windowStatement != WindowStatement.active )
            return;

        // Static selection state is set on the target windows before the jump.
        GGameLogic.nSelectedHero = 0;
        ChooseHeroWindow.chooceType = ArtifactChooseWindow.ArtifactChoseType.Copy;
        jumpCmd.JumpToWindow( "ChooseHeroWindow", JumpType.forward, this );
    }

    private void OnSales_Click( GameObject go )
    {
        if ( windowStatement != WindowStatement.active )
            return;
        
        jumpCmd.JumpToWindow( "ActivitySalesWindow", JumpType.popup, this );
    }

    private void OnVersionShow_Click( GameObject go )
    {
        if ( windowStatement != WindowStatement.active )
            return;

        jumpCmd.JumpToWindow( "VersionShowWindow", JumpType.popup, this );
    }

    //////////////////////////////////////////////////////////////////////////
    // Drawer btn

    private bool DrawerBtn_Click( GameObject go )
    {
        // Any mode other than forward becomes forward; forward becomes forback.
        m_DrawerSwitch.m_ePlayMode = ( TweenCtrl.PlayMode.forward != m_DrawerSwitch.m_ePlayMode ? TweenCtrl.PlayMode.forward : TweenCtrl.PlayMode.forback );

        if ( m_DrawerSwitch.m_ePlayMode == TweenCtrl.PlayMode.forward )
        {
            // Curves are looked up by the index string "0", "1" and so on, in this order: m_Btn3
            // 0, m_Btn2 1, m_Btn 2, m_Btn1 3, m_BtnPatch 4 when present, then m_Btn4. Without
            // m_BtnPatch, m_Btn4 takes index 4.
            int parm = 0;
            StrFilter filter = new StrFilter( null );
            filter.m_eMethod = StrFilter.FilterType.equals;

            // Returns after the mode has already been flipped but before any button is shown.
            if ( null == PlayerManager.GetInstance() )
                return false;

            TweenCtrl.Tweener t;
            m_Btn3.gameObject.SetActive( true );
            filter.m_strFilter = ( parm++ ).ToString();
            t = m_DrawerSwitch.m_Tween.GetCurve( filter );
            if ( t != null ) t.m_Target = m_Btn3.transform;

            m_Btn2.gameObject.SetActive( true );
            filter.m_strFilter = ( parm++ ).ToString();
            t = m_DrawerSwitch.m_Tween.GetCurve( filter );
            if ( t != null ) t.m_Target = m_Btn2.transform;

            m_Btn.gameObject.SetActive( true );
            filter.m_strFilter = ( parm++ ).ToString();
            t = m_DrawerSwitch.m_Tween.GetCurve( filter );
            if ( t != null ) t.m_Target = m_Btn.transform;

            m_Btn1.gameObject.SetActive( true );
            filter.m_strFilter = ( parm++ ).ToString();
            t = m_DrawerSwitch.m_Tween.GetCurve( filter );
            if ( t != null ) t.m_Target = m_Btn1.transform;

            if ( m_BtnPatch )
            {
                // The patch button shows when any of the equip, recast or mosaic functions is
                // open.
                bool val = PlayerManager.GetInstance().HasAnyFunc( PLAYER_FUNC_TYPE.PFT_EQUIP ) || PlayerManager.GetInstance().HasAnyFunc( PLAYER_FUNC_TYPE.PFT_RECAEST ) || PlayerManager.GetInstance().HasAnyFunc( PLAYER_FUNC_TYPE.PFY_EQUIP_MOSAIC );
                m_BtnPatch.gameObject.SetActive( val );

                filter.m_strFilter = ( parm++ ).ToString();
                t = m_DrawerSwitch.m_Tween.GetCurve( filter );
                if ( t != null ) t.m_Target = m_BtnPatch.transform;
            }

            // m_Btn4 is bound to its curve even when hidden.
            m_Btn4.gameObject.SetActive( PlayerManager.GetInstance().HasAnyFunc( PLAYER_FUNC_TYPE.PFT_THIRDPET ) );

            filter.m_strFilter = ( parm++ ).ToString();
            t = m_DrawerSwitch.m_Tween.GetCurve( filter );
            if ( t != null ) t.m_Target = m_Btn4.transform;
            
            // Leftover indexes up to 7 get a null target. For example, without m_BtnPatch, indexes
            // 5 to 7 are detached.
            for ( ; parm < 8; )
            {
                filter.m_strFilter = ( parm++ ).ToString();
                t = m_DrawerSwitch.m_Tween.GetCurve( filter );
                if ( t != null )
                {
                    t.m_Target = null;
                }
            }

            if ( m_Btn8 )
                m_Btn8.gameObject.SetActive( true );
        }

        // Returns false on every path.
        return false;
    }

    private void OnDrawerSwitchBtn_Click( GameObject go )
    {
        // In forback mode the drawer buttons are hidden.
        if ( m_DrawerSwitch.m_ePlayMode == TweenCtrl.PlayMode.forback )
        {
            m_Btn3.gameObject.SetActive( false );
            m_Btn2.gameObject.SetActive( false );
            m_Btn.gameObject.SetActive( false );
            m_Btn1.gameObject.SetActive( false );
            m_Btn4.gameObject.SetActive( false );
            m_BtnPatch.gameObject.SetActive( false );
        }
        else
        {
            PlayerManager pm = PlayerManager.GetInstance();
            // The 0x8000 bit is cleared before the effect plays, so the effect plays once each
            // time the bit is set.
            if ( ( pm.m_ViewShowStyle & 0x8000u ) != 0 )
            {
                pm.m_ViewShowStyle &= ~0x8000u;
                
                EffectManager.Instance.play( 1276, null, m_Btn4.gameObject );
            }
        }
    }

    private void BtnActivity_Click( GameObject go )
    {
        if ( windowStatement != WindowStatement.active )
            return;

        // Cleared before opening ActivityWindow.
        ActivityManager.Instance.m_nMaxActivityId = null;

        jumpCmd.JumpToWindow( "ActivityWindow", JumpType.forward, this );
    }

    private void Ctrl_Store_Click( GameObject obj )
    {
        if ( windowStatement != WindowStatement.active )
            return;

        ElviTix.Store.GameStore.OpenStore( 1, JumpType.forward, 0 );
    }

    private void Ctrl_Ach_Click( GameObject go )
    {
        if ( windowStatement != WindowStatement.active )
            return;
        jumpCmd.JumpToWindow( "ChanllengeWindow", JumpType.forward, this );
    }

    private void Ctrl_Bag_Click( GameObject go )
    {
        if ( windowStatement != WindowStatement.active )
            return;

        // Opens the bag with the tab list 1, 2, 7, 3.
        BagWindow.Reset( 0, 0, null, new int[] { 1, 2, 7, 3 } );
        jumpCmd.JumpToWindow( "BagWindow", JumpType.forward, this );
    }

    private void Ctrl_Fragement_Click( GameObject go )
    {
        if ( windowStatement != WindowStatement.active )
            return;

        List<int> filter = new List<int>();
        // At least one of the two functions must be open, since filter[0] is read as the first
        // tab.
        if ( PlayerManager.GetInstance().HasAnyFunc( PLAYER_FUNC_TYPE.PFT_FRAGMENT ) )
            filter.Add( (int)GOODS_TYPE.GT_SKILL_DEBRIS );
        if ( PlayerManager.GetInstance().HasAnyFunc( PLAYER_FUNC_TYPE.PFT_EQUIP ) )
            filter.Add( (int)GOODS_TYPE.GT_EQUIP_DEBRIS );

        BagWindow.Reset( 0, filter[0], null, filter.ToArray() );
        jumpCmd.JumpToWindow( "BagWindow", JumpType.forward, this );
    }

    private void Ctrl_Hero_Click( GameObject go )
    {
        if ( windowStatement != WindowStatement.active )
            return;

        HeroListWindow.SetNormalFilter();
        jumpCmd.JumpToWindow( "HeroListWindow", JumpType.forward, this );
    }

    private void Pet_Click( GameObject go )
    {
        if ( windowStatement != WindowStatement.active )
            return;

        // Redirects without passing this window, unlike the other jumps.
        jumpCmd.RedirectToWindow( "ArtifactWindow", JumpType.forward );        
    }

    //----------------------------------------------------------------------
    // 快捷入口

    private void Mission_Click( GameObject go )
    {
        if ( windowStatement != WindowStatement.active )
            return;

        // Sends "2" to MissionWindow before jumping to it.
        jumpCmd.SendMessage( "MissionWindow", "2" );
        jumpCmd.JumpToWindow( "MissionWindow", JumpType.forward, this );
    }

    private void Dispatch_Click( GameObject go )
    {
        if ( windowStatement != WindowStatement.active )
            return;

        jumpCmd.JumpToWindow( "UI_Dispatch", JumpType.forward, this );
    }

    private void BtnPatch_ClickHandler( GameObject go )
    {
        if ( windowStatement != WindowStatement.active )
            return;

        // Clears any stored "EQUIPINFO" item and tags this window before the upgrade page opens.
        DataManager.Instance.Params.RemoveValue<BagData.Item>( "EQUIPINFO" );
        UpGradeWindow.s_customJumpTag = _WindowUiName;
        // Priority: Equip, then GemInlay, then EquipRecast; only the first open function opens.
        if ( PlayerManager.GetInstance().HasAnyFunc( PLAYER_FUNC_TYPE.PFT_EQUIP ) )
        {
            UpGradeWindow.ShowUpgradeWindow( UpGradeWindow.ActionType.Equip );
        }
        else if ( PlayerManager.GetInstance().HasAnyFunc( PLAYER_FUNC_TYPE.PFY_EQUIP_MOSAIC ) )
        {
            UpGradeWindow.ShowUpgradeWindow( UpGradeWindow.ActionType.GemInlay );
        }
        else if ( PlayerManager.GetInstance().HasAnyFunc( PLAYER_FUNC_TYPE.PFT_RECAEST ) )
        {
            UpGradeWindow.ShowUpgradeWindow( UpGradeWindow.ActionType.EquipRecast );
        }
    }

    private void BtnPatch_Lightning_ClickHandler( GameObject go )
    {
        if ( windowStatement != WindowStatement.active )
            return;

        if ( m_BtnPatch.m_ContextMenu != null )
        {
            // Opens the context menu anchored to the patch button with offset (0, 40, 0).
            m_BtnPatch.m_ContextMenu.OpenWith( m_BtnPatch, new Vector3(0.0f, 40.0f, 0.0f) );
        }
    }

    //----------------------------------------------------------------------

    private void Mail_Click( GameObject go )
    {
        // There is no active-state guard here; after the jump it looks up ChatWindow and switches
        // it to mail.
        jumpCmd.JumpToWindow( "ChatWindow", JumpType.popup, null, go );
        ChatWindow window = WindowManager.Instance.findWindow( "ChatWindow" ) as ChatWindow;
        window.switchChat( ChatData.ChatType.Mail, null );
    }

    private void UI_MainPanel_Arena_Click( GameObject obj )
    {
        if ( windowStatement != WindowStatement.active )
            return;

        jumpCmd.JumpToWindow( ArenaWindow._WindowUiName, JumpType.forward, this );
    }

    private void UI_MainPanel_Draw_Click( GameObject Obj )
    {
        if ( windowStatement != WindowStatement.active )
            return;

        jumpCmd.JumpToWindow( "DrawWindow", JumpType.forward, this );
    }


    ////////////////////////////////////////////////////////////////////////////
 
    protected override bool OnWindowEvent( WindowEvent nEventCode )
    {
        // Only focus events are handled; it returns true for every event.
        switch ( nEventCode )
        {
            case WindowEvent.onGainedFocus : OnGainedFocus(); break;
            case WindowEvent.onLostFocus : OnLostFocus(); break;
        }
        return true;
    }

    protected void OnGainedFocus()
    {
        UIParamsPool.Instance.Clear();

        // 考虑是否激活签到
        TaskDataProvider.Instance.ClearCustom();

        // Opens sign-in on its own when the player hasn't checked in, no sign-in refresh is
        // pending, no guide runs and the login gift function is open.
        if ( !PlayerManager.GetInstance().m_bCheckIn &&
            !SignInWindow.isRefresh &&
            !GuideSystem.Instance.isGuiding() &&
            PlayerManager.GetInstance().HasAnyFunc( PLAYER_FUNC_TYPE.PFT_LOGIN_GIFT ) )
        {
            jumpCmd.JumpToWindow("SignInWindow", JumpType.forward, this);
        }

        AudioSystem.Instance.play( 2 );
    }

    private bool OnAchNoteResult(int nIndex)
    {
        // A positive index is stored under "FocusAch" before jumping; it returns false in all
        // cases.
        if (nIndex > 0)
        {
            UIStat.Instance.SetValue<int>("FocusAch", nIndex);
            jumpCmd.JumpToWindow("ChanllengeWindow", JumpType.forward);
        }
        return false;
    }

    protected void OnLostFocus()
    {
    }
    /////////////////////////////////////////////////////////////////////////
    protected override void OnEnable()
    {
        base.OnEnable();

        // Restores the saved position and sets the target equal to it, so the layers jump there
        // without sliding.
        m_CurPosition = UIStat.Instance.GetValue<float>( "MainWindow.position" );
        m_DestPosition = m_CurPosition;
        SlidLayer();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Saves the shown position, not the target, so an unfinished slide resumes from where it
        // stopped.
        UIStat.Instance.SetValue<float>( "MainWindow.position", m_CurPosition );
    }

    protected override void Start()
    {
        base.Start();
        
        if ( m_PlayerView!=null )
            m_PlayerView.SetHeadMask( true );

        InitButtons();
        ReceiveChildrenDrag();

        // Sets forback before simulating a click, so the drawer handlers run once at startup from
        // a known mode.
        m_DrawerSwitch.m_ePlayMode = TweenCtrl.PlayMode.forback;
        m_DrawerSwitch.DoBtnClick();

        UIPanel uiPanel = GetComponent<UIPanel>();
        if ( uiPanel )
        {
            // baseClipRegion z and w are the panel's width and height.
            m_Canvas = new Vector2( uiPanel.baseClipRegion.z, uiPanel.baseClipRegion.w );
        }
        else
        {
            UICamera uicam   = UICamera.FindCameraForLayer( gameObject.layer );
            Camera   camera  = uicam ? uicam.camera : null;
            // Without a panel, the camera's pixel size is scaled into local units by the factor
            // from Formatter.
            float    factor  = Formatter.FactorFromPixel( camera, transform, Vector3.zero );
            m_Canvas = new Vector2( camera.pixelWidth, camera.pixelHeight ) * factor;
        }
        // Sets the first-recharge tip while the recorded shown flag is false.
        TipView.TipManager.SetTip( "FirstRecharge.check", !RecordManager.Instance.recordData.GetBoolean( FirstRechargeWindow._WindowUidIsShow, false ) );
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Drops the callback so the destroyed window holds no reference to the listener.
        m_OnSpringOver = null;
    }
    /// <summary>
    /// 弹动某物件至屏幕的某横向百分比处
    /// </summary>
    /// <param name="go">待弹动的物件</param>
    /// <param name="width">待弹到的百分比 0～1</param>
    /// <param name="deltaTime">弹动时间</param>
    public void SpringItemToScreen( GameObject go, float width, float deltaTime )
    {
        if ( !go ) return;

        LayerInfo info = null;
        int i = 0;
        // Finds the first layer that has go under it; every entry in m_SlideLayers must be
        // non-null here.
        for ( ; i < m_SlideLayers.Length; i++ )
        {
            if ( go.transform.IsChildOf( m_SlideLayers[i].m_Layer ) )
            {
                info = m_SlideLayers[i];
                break;
            }
        }

        if ( info == null )
            return;

        // Converts the screen fraction to a centred x, e.g. width 0.25 on an 800-wide canvas gives
        // 200 − 400 = −200.
        float xTarget = m_Canvas.x * width - 0.5f*m_Canvas.x;
        Vector3 pos = go.transform.position;
        pos = transform.worldToLocalMatrix.MultiplyPoint( pos );
        float delta2dest = xTarget - pos.x;
            
        // Stores the deltaTime argument as the spring speed; SlideLayerProcess uses it as units
        // per second and blocks drags until the slide settles.
        m_InDropping = deltaTime;
        m_SlidingOffset = 0.0f;
        // The layer moves m_Factor times the shared position, so the gap is divided by it. For
        // example, a gap of −100 on a layer with factor 0.5 shifts the target by −200. A factor of
        // 0 uses the raw gap.
        m_DestPosition = Mathf.Clamp( m_CurPosition + ( info.m_Factor != 0.0f ? delta2dest / info.m_Factor : delta2dest ), -m_SlidingSpeed, m_SlidingSpeed );

        // SlideLayerProcess fires the callback only after it moves the layers, so a target that is
        // already reached fires it here.
        if ( Mathf.Abs( m_DestPosition - m_CurPosition ) <= 1.0f )
        {
            if ( m_OnSpringOver != null )
                m_OnSpringOver();
        }
    }

    public bool IsStablizing
    {
        get
        {
            // True when no spring is running.
            return m_InDropping <= 0.0f;
        }
    }
    ///////////////////////////////////////////////////////////////////////////
    protected override bool OnCloseThisClick()
    {
        // Calls the Android bridge to exit the game and returns false.
        SDKManager._androidMethod( "_doExitGame" );
        return false;
    }

    //////////////////////////////////////////////////////////////////////////
    private SOD m_OnSpringOver = null;
    /// <summary>
    /// Both properties read and write the same field.
    /// </summary>
    public SOD OnSpringOver { get { return onSpringOver; } set { onSpringOver = value; } }
    public SOD onSpringOver 
    { 
        get 
        {
            return m_OnSpringOver;
        }
        set
        {
            m_OnSpringOver = value; 
        }
    }

    //////////////////////////////////////////////////////////////////////////

    void InitItemOf3DMenu( int id, ButtonAgent btn )
    {
        // Item ids 0, 1 and 2 follow the equip, mosaic and recast functions; other ids are left as
        // they are.
        switch ( id )
        {
            case 0 :
                btn.gameObject.SetActive( PlayerManager.GetInstance().HasAnyFunc( PLAYER_FUNC_TYPE.PFT_EQUIP ) );
                break;
            case 1 :
                btn.gameObject.SetActive( PlayerManager.GetInstance().HasAnyFunc( PLAYER_FUNC_TYPE.PFY_EQUIP_MOSAIC ) );
                break;
            case 2 :
                btn.gameObject.SetActive( PlayerManager.GetInstance().HasAnyFunc( PLAYER_FUNC_TYPE.PFT_RECAEST ) );
                break;
        }
    }

    void ClickItemOf3DMenu( int id, ButtonAgent btn )
    {
        // Same preparation as BtnPatch_ClickHandler, but the chosen item decides the page instead
        // of the priority order.
        DataManager.Instance.Params.RemoveValue<BagData.Item>( "EQUIPINFO" );
        UpGradeWindow.s_customJumpTag = _WindowUiName;
        switch ( id )
        {
            case 0 :
                UpGradeWindow.ShowUpgradeWindow( UpGradeWindow.ActionType.Equip );
                break;
            case 1 :
                UpGradeWindow.ShowUpgradeWindow( UpGradeWindow.ActionType.GemInlay );
                break;
            case 2 :
                UpGradeWindow.ShowUpgradeWindow( UpGradeWindow.ActionType.EquipRecast );
                break;
        }
    }
}
