/*
 * Shows one line of scripted dialogue. Settings arrive through write-only properties, and each
 * alias forwards to its main setter. updateUI then places the text box by speaker position,
 * restarts voice audio and starts the typing coroutine. When typing ends or the screen is tapped,
 * showAllTextOk shows the full text, offers skip unless choices were set, and starts the countdown
 * if a time was set. A choice, a skip or the countdown ending all call hide. OnDisable clears
 * state and callbacks for the next line.
 */
using System.Collections;
using UnityEngine;

public class SitcomDilalogWindow : Window
{
    public UIScrollLabel textLb;

    public UILabel nameLb;

    public UISprite roleSp;

    public UISprite expressionSp;

    public UISprite skipBt;

    public UISprite maskSp;

    public UILabel nameLb2;

    public UITexture sitcomTx;

    public GameObject chooseDlg;

    public UISlider tickSd;

    public UILabel tickLb;

    public UISprite tickSdSp;

    /// <summary>
    /// Up to three choice buttons, labels and role mounts. setChoose and RoleMount index them
    /// directly, so indexes must be 0 to 2.
    /// </summary>
    public UIImageButton[] chooseBt = new UIImageButton[3];

    public UILabel[] chooseLb = new UILabel[3];

    public Transform[] mount = new Transform[3];

    public delegate void OnChooseAction(int index);

    /// <summary>
    /// Receives the parameter stored by setChoose for the clicked button. OnDisable clears it.
    /// </summary>
    public OnChooseAction onChooseAction;

    public delegate void OnSkip();

    public OnSkip onSkip;

    public GameObject left;

    public GameObject right;

    public GameObject middle;

    public GameObject textRoot;

    /// <summary>
    /// Countdown bar colors for the start, halfway point and end. tickAnimation blends between
    /// them.
    /// </summary>
    Color[] colors = new Color[]
    {
        new Color(1, 1, 1),
        new Color(0.91f, 0.52f, 0.23f),
        new Color(0.95f, 0.15f, 0.28f)
    };

    /// <summary>
    /// True once setChoose has run. It keeps the skip button hidden after typing and makes
    /// tickAnimation update the visible slider and colors.
    /// </summary>
    bool isDefaultChoose;

    bool isTextOk;

    /// <summary>
    /// Countdown length in seconds. Zero means showAllTextOk starts no countdown.
    /// </summary>
    float time;

    string _content;

    string _sitcomPicName;

    AudioSystem.Audio _audio;

    int _audioId;

    string _rolePic;

    string _expressionPic;

    int _txtId;

    int _roleMount;

    Vector3 _expressionPos;
    bool isShowMask;

    public float tickTime
    {
        set
        {
            time = value;
        }
    }
    public float duration { set { tickTime = value; } }

    public int tipId
    {
        set
        {
            _content = GHelper.id2Str(value);
        }
    }
    public int textId { set { tipId = value; } }

    public string SitcomPicName
    {
        set
        {
            _sitcomPicName = value;
            if (string.IsNullOrEmpty(_sitcomPicName))
            {
                sitcomTx.mainTexture = null;
            }
            else
            {
                GHelper.setSprite(sitcomTx, _sitcomPicName);
            }
        }
    }
    public string backgroundName { set { SitcomPicName = value; } }

    public int AudioId
    {
        set
        {
            _audioId = value;
        }
    }
    public int soundId { set { AudioId = value; } }

    public string RolePic
    {
        set
        {
            _rolePic = value;
            GHelper.setSprite(roleSp, _rolePic);
        }
    }
    public string iconName { set { RolePic = value; } }

    public string ExpressionPic
    {
        set
        {
            _expressionPic = value;
            // Names of length 0 or 1 clear the sprite instead of loading one.
            if (_expressionPic.Length > 1)
            {
                GHelper.setSprite(expressionSp, _expressionPic);
            }
            else
            {
                expressionSp.spriteName = null;
            }
        }
    }
    public string faceName { set { ExpressionPic = value; } }

    public int TxtId
    {
        set
        {
            _txtId = value;
            string s = GHelper.id2Str(_txtId);
            nameLb.pureText = nameLb2.pureText = s;
        }
    }
    public int nameId { set { TxtId = value; } }

    /// <summary>
    /// Values 0 to 2 put the role sprite on that mount and hide nameLb2's box, and 2 also turns
    /// nameLb 180 degrees about Y. A value of -2 hides both the role and the name box. Any other
    /// value shows the name box with no role.
    /// </summary>
    public int RoleMount
    {
        set
        {
            _roleMount = value;
            if (_roleMount >= 0 && _roleMount < 3)
            {
                nameLb2.parent.gameObject.SetActive(false);
                roleSp.gameObject.SetActive(true);
                roleSp.transform.parent = mount[_roleMount];
                roleSp.transform.localPosition = Vector3.zero;
                roleSp.transform.localScale = Vector3.one;
                roleSp.transform.localRotation = Quaternion.identity;
                nameLb.transform.localRotation = Quaternion.identity;
                if (_roleMount == 2)
                {
                    nameLb.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                }
            }
            else if(_roleMount==-2)
            {
                nameLb2.parent.gameObject.SetActive(false);
                roleSp.gameObject.SetActive(false);
            }
            else
            {
                nameLb2.parent.gameObject.SetActive(true);
                roleSp.gameObject.SetActive(false);
            }
        }
    }
    public int sitPosition { set { RoleMount = value; } }

    public Vector3 ExpressionPos
    {
        set
        {
            _expressionPos = value;
            expressionSp.transform.localPosition = _expressionPos;
        }
    }
    public Vector3 iconOffset { set { ExpressionPos = value; } }

    public bool IsShowMask
    {
        set
        {
            isShowMask = value;
        }
    }
    public bool showMask { set { IsShowMask = value; } }

    /// <summary>
    /// Each call enables one button and stores param in its listener, which onChooseClick reads
    /// back. Any call switches off the skip button for this line.
    /// </summary>
    public void setChoose(int index, int param, int id)
    {
        isDefaultChoose = true;
        chooseDlg.SetActive(true);
        chooseBt[index].gameObject.SetActive(true);

        UIEventListener uiListener = UIEventListener.Get(chooseBt[index].gameObject);
        uiListener.onClick = onChooseClick;
        uiListener.parameter = param;

        chooseLb[index].pureText = GHelper.id2Str(id);
    }

    protected override void Awake()
    {
        base.Awake();
        isTextOk = false;
        skipBt.gameObject.SetActive(false);

        UIEventListener.Get(skipBt.gameObject).onClick = onSkipClick;
        UIEventListener.Get(gameObject).onClick = onScreenClick;
    }

    /// <summary>
    /// Call after the properties are set. It reads the mask flag, background name, mount, audio id
    /// and time, and the coroutine reads _content.
    /// </summary>
    public void updateUI()
    {
        textLb.pureText = string.Empty;
        tickSd.sliderValue = 1;
        tickLb.pureText = time.ToString("f2");
        tickSdSp.color = colors[0];

        maskSp.gameObject.SetActive(isShowMask);
        // The mask flag is cleared after use, so each line that needs the mask must set it again.
        isShowMask = false;
        sitcomTx.gameObject.SetActive(!string.IsNullOrEmpty(_sitcomPicName));
        switch (_roleMount)
        {
            case 0:
                textRoot.transform.parent = left.transform;
                textRoot.transform.localPosition = Vector3.zero;
                break;

            case 2:
                textRoot.transform.parent = right.transform;
                textRoot.transform.localPosition = Vector3.zero;
                break;

            default:
                textRoot.transform.parent = middle.transform;
                textRoot.transform.localPosition = Vector3.zero;
                break;
        }

        // A hidden role sprite overrides the mount choice and centers the text.
        if (!roleSp.gameObject.activeSelf)
        {
            textRoot.transform.parent = middle.transform;
            textRoot.transform.localPosition = Vector3.zero;
        }


        if (_audio != null)
        {
            _audio.stop();
            _audio = null;
        }
        if (_audioId != 0)
        {
            _audio = AudioSystem.GetInstance().play(_audioId, null, AudioSystem.SwitchType.Fade, "Sitcom");
        }
        // Started by name so that hide and showAllTextOk can stop it with the string form of
        // StopCoroutine.
        StartCoroutine("textAnimation");
    }

    protected override void OnDisable()
    {
        isTextOk = false;
        textLb.pureText = string.Empty;
        time = 0;
        isDefaultChoose = false;
        onChooseAction = null;
        onSkip = null;

        skipBt.gameObject.SetActive(false);
        roleSp.gameObject.SetActive(false);
        chooseBt[0].gameObject.SetActive(false);
        chooseBt[1].gameObject.SetActive(false);
        chooseBt[2].gameObject.SetActive(false);
        chooseDlg.SetActive(false);

        if (_audio != null)
        {
            _audio.stop();
            _audio = null;
        }
    }

    void onChooseClick(GameObject go)
    {
        int val = (int)UIEventListener.Get(go).parameter;
        if (onChooseAction != null)
        {
            onChooseAction(val);
        }

        hide();
    }

    void onSkipClick(GameObject go)
    {
        if (onSkip != null)
        {
            onSkip();
        }

        hide();
    }

    void hide()
    {
        StopCoroutine("textAnimation");
        StopCoroutine("tickAnimation");

        showWindow(false);
    }

    /// <summary>
    /// Reveals at most one visible character per 0.02 s of real time. Each visible step plays sound
    /// 146 and shows the text before the current character. The loop end hands over to
    /// showAllTextOk, which shows the full string.
    /// </summary>
    IEnumerator textAnimation()
    {
        const float NORMAL = 0.02f;
        bool skip = false;
        float currentTime = Time.realtimeSinceStartup;
        float now = 0;
        int currentPos = 0;
        int count = _content.Length;
        while (currentPos < count)
        {
            now = Time.realtimeSinceStartup;
            if (now - currentTime < NORMAL)
            {
                yield return null;
                continue;
            }

            char c = _content[currentPos];
            // Characters from '[' through the next ']' are stepped over in the same frame, with no
            // wait or redraw. For example, the tag in "a[ff0000]b" is passed at once before 'b' is
            // reached.
            if ((skip)||(c == '['))
            {
                skip = c != ']';
                ++currentPos;
            }
            else
            {
                skip = false;
                AudioSystem.GetInstance().play(146, null, AudioSystem.SwitchType.Fade, null);
                textLb.pureText = _content.Substring(0, currentPos);
                textLb.showLast(false);
                ++currentPos;
                currentTime = now;
                yield return null;
            }
        }
        showAllTextOk();
    }

    /// <summary>
    /// Example with time 4: at 1 s the slider is 0.75 and elapsed is 0.25, halfway from white to
    /// orange. At 3 s elapsed is 0.75, halfway from orange to red. Without a choice, time still
    /// runs out unseen.
    /// </summary>
    IEnumerator tickAnimation()
    {
        Color color = default(Color);
        float startTime = Time.realtimeSinceStartup;
        float pass = 0;
        while (pass < time)
        {
            pass = Time.realtimeSinceStartup - startTime;
            if (isDefaultChoose)
            {
                float val = 1 - pass / time;
                tickSd.sliderValue = val;
                tickLb.pureText = (time - pass).ToString("f2");
                val = 1 - val;

                if (val < 0.5f)
                {
                    val *= 2;
                    color = colors[0] + val * (colors[1] - colors[0]);
                    tickSdSp.color = color;
                }
                else
                {
                    val = 2 * (val - 0.5f);
                    color = colors[1] + val * (colors[2] - colors[1]);
                    tickSdSp.color = color;
                }
            }
            yield return null;
        }
        if (isDefaultChoose)
        {
            tickSd.sliderValue = 0;
            tickLb.pureText = "0.00";
            yield return null;
        }
        // Running out acts like pressing skip: onSkip runs and the window hides, even while
        // choices are showing.
        onSkipClick(null);
    }

    /// <summary>
    /// A tap skips when the skip button is up. Otherwise it completes the text at once.
    /// </summary>
    void onScreenClick(GameObject go)
    {
        if (skipBt.gameObject.activeSelf)
        {
            onSkipClick(null);
            return;
        }
        showAllTextOk();
    }

    void showAllTextOk()
    {
        // Guards against a second run from both the tap and the end of typing, which would restart
        // tickAnimation.
        if (isTextOk)
        {
            return;
        }
        StopCoroutine("textAnimation");
        textLb.pureText = _content;
        isTextOk = true;
        textLb.showLast();
        if (!isDefaultChoose)
        {
            skipBt.gameObject.SetActive(true);
        }
        if (time != 0)
        {
            StartCoroutine("tickAnimation");
        }
    }
}
