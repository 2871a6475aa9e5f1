/*
 * Battle settings dialog that toggles music, sound and camera lock in GConfig, keeping each icon
 * and label in step. It either resumes the fight or, after a confirmation, leaves the battle for
 * the main scene. Start draws it above the open battle window and shows the current settings;
 * settings are saved both when resuming and when leaving.
 */
using UnityEngine;
using com.elvitix.mo.message;

public class BattleSetWindow : WindowActor
{
	public const string WINDOW_NAME = "BattleSetWindow";
    public ButtonAgent _ButtonBack;
    public ButtonAgent _ButtonMusic;
    public ButtonAgent _ButtonSound;
    public ButtonAgent _ButtonCamera;
    public ButtonAgent _ButtonGoOn;

    public UISprite _SpriteMusic;
    public UISprite _SpriteSound;
    public UISprite _SpriteCamera;
    public UILabel _MusicChange;
    public UILabel _SoundChange;
    public UILabel _CameraChange;

    public override string WindowName
    {
        get { return WINDOW_NAME; }
    }
    /// <summary>
    /// Puts the panel 10 depth steps above BattleWindow, or above SocBattleWindow when the first is
    /// absent, so it draws over the battle; with neither open the depth is left as it is.
    /// </summary>
    override protected void Start()
    {
        UIPanel panel = GetComponent<UIPanel>();
        if(panel)
        {
            int baseDepth = 0;
            Window win = WindowManager.Instance.findWindow( "BattleWindow" );
            if(win == null)
            {
                win = WindowManager.Instance.findWindow( "SocBattleWindow" );
            }
            if(win != null)
            {
                baseDepth = win.GetComponent<UIPanel>().depth;
                panel.depth = baseDepth + 10;
            }
        }
        base.Start();
        _ButtonBack.submitHandler = BtnBack_Click;
        _ButtonMusic.submitHandler = BtnMusic_Click;
        _ButtonSound.submitHandler = BtnSound_Click;
        _ButtonCamera.submitHandler = BtnCamera_Click;
        _ButtonGoOn.submitHandler = BtnGoOn_Click;


        // Icon helpers get the inverse of each setting, the same value the click handlers pass, so
        // Start and the clicks agree: with music on they get false, which sets MusicOpen to 1 and
        // picks the close sprite.
        GHelper.setSprite(_SpriteMusic, MusicIcon(!GConfig.bPlayMusic));
        GHelper.setSprite(_SpriteSound, SoundIcon(!GConfig.bPlaySound));
        GHelper.setSprite(_SpriteCamera, CameraIcon(!GConfig.bLockScreen));


    }

    override protected void Update()
    {


    }

    void BtnBack_Click(GameObject go)
    {
        MsgCenter.ShowMessage(90, OnBackConfirm);
    }

    /// <summary>
    /// Starts the battle music if it was off and stops it if it was on. The icon then gets the old
    /// value, which is the inverse of the new one.
    /// </summary>
    void BtnMusic_Click(GameObject go)
    {
        bool playing = GConfig.bPlayMusic;
        GConfig.bPlayMusic = !GConfig.bPlayMusic;
        if (!playing)
            BattleSceneManager.GetInstance().PlayBackGroudMusic();
        else
            AudioSystem.Instance.stopBackgroundMusic();
        GHelper.setSprite(_SpriteMusic, MusicIcon(playing));
    }
    void BtnSound_Click(GameObject go)
    {
        // The icon is set from the value before toggling, which keeps the inverted convention used
        // in Start.
        GHelper.setSprite(_SpriteSound, SoundIcon(GConfig.bPlaySound));
        GConfig.bPlaySound = !GConfig.bPlaySound;
    }
    void BtnCamera_Click(GameObject go)
    {
        GHelper.setSprite(_SpriteCamera, CameraIcon(GConfig.bLockScreen));
        GConfig.bLockScreen = !GConfig.bLockScreen;
    }
    /// <summary>
    /// Saves settings and closes the window. Skill sounds of every hero and monster, and the fight
    /// itself, are resumed only when a fight controller exists.
    /// </summary>
    void BtnGoOn_Click(GameObject go)
    {
        GConfig.SavePlayerSetting();
        closeWindow();

        if (BattleSceneManager.GetInstance().mFightController != null)
        {
            int i = 0;
            for (i = 0; i < HeroManager.GetInstance().mlstHero.Count; ++i)
            {
                HeroManager.GetInstance().mlstHero[i].ResumeSkillSE(true);
            }
            for (i = 0; i < MonsterManager.GetInstance().mlstMonster.Count; ++i)
            {
                MonsterManager.GetInstance().mlstMonster[i].ResumeSkillSE(true);
            }

            BattleSceneManager.GetInstance().mFightController.ContinueFight();
            
        }
    }
    
    /// <summary>
    /// Acts only on YES or OK: saves settings, closes whichever battle windows are open, queues the
    /// window to show afterwards for tower and ruins team battles, then loads the main scene.
    /// Returns false for every result.
    /// </summary>
    bool OnBackConfirm(int result)
    {
        if (result == (int)MsgCenter.ConfirmResult.YES || result == (int)MsgCenter.ConfirmResult.OK)
        {
            GConfig.SavePlayerSetting();
            GRoot.audioSource.play();

            Window win = WindowManager.Instance.findWindow("BattleWindow");
            if (win != null)
            {
                win.closeWindow();
            }

            win = WindowManager.Instance.findWindow("SocBattleWindow");
            if (win != null)
            {
                win.closeWindow();
            }

            if (GGameLogic.mCurBattleType == BATTLE_TYPE.BT_TOWER)
            {
                DataManager.Instance.m_Notify.addNotify(NotifyData.NotifyType.ShowWindow, "TowerWindow");
                // Left, as the tower's summary leaves: the next battle is no tower fight.
                GGameLogic.lastDoorID = 0;
            }
            // Equality test, so it matches only a type equal to both flags combined, not either
            // flag alone.
            if (GGameLogic.mCurBattleType == (BATTLE_TYPE.BT_RUINS | BATTLE_TYPE.BT_TEAM))
            {
                DataManager.Instance.m_Notify.addNotify(NotifyData.NotifyType.ShowWindow, "RuinsActivity");
                RuinsData ruins = DataManager.Instance.mRuinsData[DataManager.g_RuinsID];
                ruins.SendRunisPayOff(0);
            }
            SceneManager.getInstance().loadScene("Main", null, true);
        }
        
        return false;
    }
    /// <summary>
    /// Declares MusicOpen as 0 when play is true and 1 otherwise, then rebuilds the label from its
    /// template. The declare must come first, and the label changes as a side effect of choosing
    /// the sprite name.
    /// </summary>
    string MusicIcon( bool play )
    {
        UIParamsPool.Instance.Declare("MusicOpen", play ? 0 : 1);
        _MusicChange.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240246));
        return !play ? "BattleSet.Spr_MusicClose" : "BattleSet.Spr_MusicOpen"; 
    }
    string SoundIcon(bool play)
    {
        UIParamsPool.Instance.Declare("SoundOpen", play ? 0 : 1);
        _SoundChange.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240247));
        return !play ? "BattleSet.Spr_SondOff" : "BattleSet.Spr_SoundOn"; 
    }
    string CameraIcon(bool play)
    {
        UIParamsPool.Instance.Declare("CameraOpen", play ? 0 : 1);
        _CameraChange.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240248));
        return !play ? "BattleSet.Spr_Lock" : "BattleSet.Spr_Unlock";   
    }
    
}
