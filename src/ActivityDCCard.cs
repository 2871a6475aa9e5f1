/*
 * Drives one flip card in a reward display. OpenCard fills the card from the item tables: front
 * and back sprites, count label and description. It then either plays the card's TweenCtrl or sets
 * the open rotations directly, and Close undoes that. SetBackGround either sets a numbered
 * background sprite at once or starts the Carousel coroutine, which cycles the background while
 * InEmit reads true. Awake fetches the TweenCtrl, so it must run before any animated OpenCard or
 * Close.
 */
using UnityEngine;
using System.Collections;
using ElviTix.TableUtility;


public class ActivityDCCard : MonoBehaviour
{
    [SerializeField]
    private Transform m_goRoot;

    [SerializeField]
    private Transform m_goFront;

    [SerializeField]
    private UISprite m_srFront;

    [SerializeField]
    private UISprite m_srBack;

    [SerializeField]
    private UISprite m_srImgBackground;

    [SerializeField]
    private UISprite m_srBackground;

    [SerializeField]
    private UILabel m_lbExtraInfo;

    [SerializeField]
    private UILabel m_lbDescrip;


    int m_iCardId;

    TweenCtrl m_tcAnim;

    bool m_bOpenState;

    bool m_bInEmit;

    public bool Open
    {
        get { return m_bOpenState; }
    }
    public bool InEmit
    {
        get { return m_bInEmit; }
    }
    public bool IsOpen { get { return Open; } }
    /// <summary>
    /// IsOpen and IsWinMove are aliases of Open and InEmit, so all four read the same two flags.
    /// </summary>
    public bool IsWinMove { get { return InEmit; } }
    public int CardId
    {
        get { return m_iCardId; }
    }

    void Awake()
    {
        m_tcAnim = transform.GetComponent<TweenCtrl>();
        m_bInEmit = false;
    }

    public void OpenCard(int item_id, int num, int _lightEffect = 0, bool bAnimatic = true)
    {
        ItemBase _base = TableManager.GetInstance().GetData<ItemBase>(item_id);
        
        string spName = Formatter.ReflectLevelBoxSpr(_base.quality, false);

        GHelper.setSprite(m_srFront, _base.icon);
        GHelper.setSprite(m_srBack, spName);

        m_iCardId = item_id;
        m_lbExtraInfo.text = num.ToString();
        // The count label only appears for stacks above one; a count of 0 or 1 hides it.
        if (num > 1)
        {
            m_lbExtraInfo.enabled = true;
        }
        else
        {
            m_lbExtraInfo.enabled = false;
        }
        m_lbDescrip.text = TableManager.GetInstance().GetData<Dictionary>(_base.dicItem).text;

        if (bAnimatic)
        {
            int n_effect = 1355;
            // Light effects 1 to 3 each pick their own value for the tween's "eff" curve; 0 and
            // any other value fall back to the same value as 1.
            switch (_lightEffect)
            {
                case 1:
                    n_effect = 1355;
                    break;
                case 2:
                    n_effect = 1356;
                    break;
                case 3:
                    n_effect = 1357;
                    break;
                default:
                    n_effect = 1355;
                    break;
            }
            m_tcAnim.GetCurve(TweenCtrl.TweenType.effect_call, new SampleStrFilter("eff", false)).m_Integer = n_effect;
            m_tcAnim.PlayForward();
        }
        else
        {
            // Without animation the card jumps straight to its end pose: root turned 90 degrees
            // about y and front at zero. Close sets the reverse pair.
            m_goRoot.rotation = Quaternion.Euler(new Vector3(0,90,0));
            m_goFront.rotation = Quaternion.Euler(new Vector3(0,0,0));
        }

        // A light effect of 0 leaves the previous RewardBg sprite in place.
        if (_lightEffect != 0)
        {
            m_srBackground.spriteName = "RewardBg" + _lightEffect.ToString();
        }

        m_bOpenState = true;
    }
    public void Close(bool bAnimatic = true)
    {
        // Closing an already closed card does nothing. The effect value is reset to 0 before group
        // "1" is played back.
        if (m_bOpenState)
        {
            m_iCardId = 0;
            if (bAnimatic)
            {
                m_tcAnim.GetCurve(TweenCtrl.TweenType.effect_call, new SampleStrFilter("eff", false)).m_Integer = 0;
                m_tcAnim.Play(new SampleStrFilter("1", false), TweenCtrl.PlayMode.forback);
            }
            else
            {
                m_goRoot.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                m_goFront.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
            }
            m_bOpenState = false;
        }
    }

    public void SetBackGround(int processId, float during, float delay)
    {
        // A second argument of exactly 0 sets the sprite immediately; any other value runs the
        // carousel first.
        if (during == 0f)
            m_srImgBackground.spriteName = "Bg" + processId.ToString();
        else
            StartCoroutine(Carousel(processId, during, delay));
    }

    /// <summary>
    /// Waits its second argument between frames and shows third/second frames, rounded up by the
    /// &lt; test: with 0.2 and 1.0 it shows five frames before settling on Bg plus _theId. The
    /// start number is parsed from the current sprite name after its first two characters. Numbers
    /// above 8 wrap to 1, so from Bg7 the frames run Bg7, Bg8, Bg1, Bg2, Bg3.
    /// </summary>
    IEnumerator Carousel(int _theId, float delay, float during)
    {
        // InEmit reads true from here until the final sprite is set.
        m_bInEmit = true;
        string v = m_srImgBackground.spriteName.Substring(2);
        int total = 0;

        int.TryParse(v, out total);

        int CAnum = 0;

        while (CAnum < (during/delay))
        {
            if (total > 8)
                total = 1;
            m_srImgBackground.spriteName = "Bg" + total.ToString();
            ++total;
            yield return new WaitForSeconds(delay);
            ++CAnum;
        }
        m_srImgBackground.spriteName = "Bg" + _theId.ToString();
        m_bInEmit = false;
    }
}
