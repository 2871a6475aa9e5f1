/*
 * Shows a level-up popup in one of two modes. Player mode is opened by showLevelUp, which compares
 * the cached _preLevel with the current level and passes _preLevel as the last showWindow
 * argument. Sprite mode is opened by showSpriteLevelUp and reads the static showSprite, sprite and
 * levelState fields that callers set. Start fills the labels and rows for the chosen mode and
 * plays the open tween. Only when that tween ends can a tap close the window; sprite popups also
 * close themselves after 2.5 seconds. Both ways of closing reset the shared static sprite state.
 */
using ElviTix.Common;
using ElviTix.TableUtility;
using UnityEngine;

public class LeveUpWindow : Window
{

    public const string NAME = "LeveUpWindow";
    public UILabel Lab_LvBefor;
    public UILabel Lab_Lvat;
    public UILabel Lab_hideLvat;
    public static bool showSprite = false;
    public static GhostData.Ghost sprite = null;
    public static int levelState = 0;
    // The sprite's level-up under the names its window uses.
    public static bool showIt { get { return showSprite; } set { showSprite = value; } }
    public static GhostData.Ghost spBase { get { return sprite; } set { sprite = value; } }
    public static int curGhostLv { get { return levelState; } set { levelState = value; } }
    public UITable grid;
    public NGUIRichText rich1;
    public NGUIRichText rich2;
    public NGUIRichText rich3;
    public NGUIRichText rich4;
    public Transform body;
    public Transform spriteChangeB;

    private float openTime;

    /// <summary>
    /// The player level last shown, or recorded by init; showLevelUp opens only when the current
    /// level differs from it.
    /// </summary>
    private static int _preLevel = 0;

    protected override void Start()
    {
        int befor = 0;
        int at = 0;
        // In sprite mode the levels are levelState - 1 and levelState, so levelState 5 shows 4
        // then 5. Otherwise the earlier level comes from LocalObject and the new one from
        // PlayerManager.
        if (showSprite)
        {
            befor = levelState - 1;
            at = levelState;
        }
        else
        {
            befor = (int)(LocalObject);
            at = (int)(PlayerManager.GetInstance().curLevel);
        }
        // Lab_Lvat gets the earlier level and Lab_hideLvat gets the new one.
        Lab_Lvat.text = befor.ToString();
        Lab_hideLvat.text = at.ToString();
        LevelUp beforData = TableManager.GetInstance().GetData<LevelUp>(befor);
        LevelUp nowData = TableManager.GetInstance().GetData<LevelUp>(at);
        if (showSprite)
        {
            rich2.transform.parent.gameObject.SetActive(false);
            rich1.transform.parent.gameObject.SetActive(false);
            rich3.transform.parent.gameObject.SetActive(false);
            rich4.transform.parent.gameObject.SetActive(false);
            body.gameObject.SetActive(true);
            // The change marker is shown only when the new level is below ten times constant 370
            // and is an exact multiple of constant 190.
            if (at < MainToolkit.ConstInteger(370) * 10 && at % MainToolkit.ConstInteger(190) == 0)
            {
                spriteChangeB.gameObject.SetActive(true);
            }
            else
                spriteChangeB.gameObject.SetActive(false);
            if (sprite != null)
            {
                Lab_LvBefor.text = string.Format(GHelper.id2Str(120820), GHelper.id2Str(sprite.SpriteStaticData.Name));
            }
        }
        else
        {
            rich2.transform.parent.gameObject.SetActive(false);
            rich1.transform.parent.gameObject.SetActive(true);
            rich3.transform.parent.gameObject.SetActive(true);
            rich4.transform.parent.gameObject.SetActive(true);
            body.gameObject.SetActive(false);
            Lab_LvBefor.text = string.Format(GHelper.id2Str(120822));
            rich1.RequestText(string.Format(GHelper.id2Str(240619), beforData.decription, nowData.decription));
            rich3.RequestText(string.Format(GHelper.id2Str(240620), befor, at));
            // getUnlockFB returns 0 when no activated copy lies in the range, and the unlock row
            // is then hidden.
            int fbid = getUnlockFB(befor, at);
            if (fbid > 0)
            {
                DungeonSchedule dungeon = TableManager.GetInstance().GetData<DungeonSchedule>(fbid);
                rich4.RequestText(string.Format(GHelper.id2Str(240624), GHelper.id2Str(dungeon.name)));
            }
            else
                rich4.transform.parent.gameObject.SetActive(false);
        }
        // The rows switched off above are skipped when the table lays out its children.
        grid.hideInactive = true;
        TweenCtrl tw = GetComponent<TweenCtrl>();
        tw.extendOverCall = onOpenTweenOver;
        tw.PlayForward();
        // Start time for the 2.5 second auto-close checked in Update.
        openTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Walks the levels from nextL - 1 down to curL and returns the copyId of the first row whose
    /// copy exists (copyId &gt; 0) and has copyActivated == 1; it stops with 0 on reaching level 0.
    /// For example, curL 3 and nextL 5 check level 4 first, then level 3.
    /// </summary>
    private int getUnlockFB(int curL, int nextL)
    {
        for (int i = nextL - 1; i >= curL; i--)
        {
            if (i == 0)
            {
                return 0;
            }
            LevelUp data = TableManager.GetInstance().GetData<LevelUp>(i);
            if (data.copyId > 0)
            {
                com.elvitix.mo.message.CopyInfo copyInfo = DataManager.Instance.mCopy.copyInfo(data.copyId);
                if (copyInfo.copyActivated == 1)
                {
                    return data.copyId;
                }
            }
        }
        return 0;
    }

    private void onOpenTweenOver(TweenCtrl.PlayMode mode, bool ignoreTimeScale)
    {
        // The click handler is attached only here, so taps made while the opening tween plays do
        // nothing.
        UIEventListener.Get(gameObject).onClick = onCloseClick;
    }

    void Update()
    {
        // Only sprite popups (sprite set and levelState non-zero) close on a timer; player popups
        // wait for a tap.
        if (sprite != null && levelState != 0)
        {
            if (Time.realtimeSinceStartup - openTime >= 2.5f)
            {
                showSprite = false;
                levelState = 0;
                sprite = null;
                closeWindow();
            }
        }
    }

    /// <summary>
    /// Clearing sprite and levelState makes showSpriteLevelUp return early until a caller sets them
    /// again.
    /// </summary>
    private void onCloseClick(GameObject go)
    {
        showSprite = false;
        levelState = 0;
        sprite = null;
        closeWindow();
    }

    public static void init()
    {
        _preLevel = (int)PlayerManager.GetInstance().curLevel;
    }

    public static void showLevelUp()
    {
        // When the popup is skipped, _preLevel stays as it was, so a later call can still show the
        // pending level-up.
        if (_preLevel == (int)PlayerManager.GetInstance().curLevel || GGameLogic.state == GGameLogic.GameState.Loading || GuideSystem.Instance.isGuiding())
        {
            return;
        }
        WindowManager.Single.showWindow(NAME, true, "CT", null, _preLevel);
        // The baseline moves to the current level only after the window has been opened.
        _preLevel = (int)PlayerManager.GetInstance().curLevel;
    }

    public static void showSpriteLevelUp()
    {
        // Unlike showLevelUp, this does not check whether the guide is running.
        if (sprite == null || levelState == 0 || GGameLogic.state == GGameLogic.GameState.Loading)
        {
            return;
        }
        WindowManager.Single.showWindow(NAME, true, "CT", null, levelState);
    }
}
