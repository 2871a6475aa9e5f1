/*
 * Animates one pooled damage or status popup label. show reads a TableHeadNumb row chosen by id
 * and uses it to set the curves, lifetime, drift, colors and text. It then records the starting
 * position and schedules recycle after lifetime seconds. Each frame, Update samples the scale,
 * rise and alpha curves at t = passedTime / lifetime and moves the label from its start. recycle
 * hands the object back to DamageInfoManager, which deactivates it and may reuse it for a later
 * popup.
 */
using UnityEngine;
using ElviTix.TableUtility;

/// <summary>
/// 血条信息
/// </summary>
public class DamageInfo2 : MonoBehaviour
{
    public UILabel lb;

    /// <summary>
    /// Curves come from ACManager by the table's curve keys. They are sampled with t from 0 at show
    /// to 1 once lifetime has passed.
    /// </summary>
    private AnimationCurve alpha;
    private AnimationCurve moveCurve;
    private AnimationCurve scale;
    private float moveHeight;
    private float offsetX;
    private float baseScale;
    private float lifetime;
    private float passedTime;
    private float beginy;
    private float beginx;

    Transform cachedTransform = null;

    void Start()
    {
        // show sets cachedTransform as well, so it is set even when show runs on an object whose
        // Start has not run yet.
        cachedTransform = transform;
    }

    void recycle()
    {
        DamageInfoManager.Instance.recycle(this);
    }

    void Update()
    {
        passedTime += Time.deltaTime;
        // lifetime comes from the table row. With lifetime 0.8, after 0.4 s t is 0.5.
        float t = passedTime / lifetime;

        Vector3 scal = cachedTransform.localScale;
        // Only x and y are scaled; z keeps its value.
        scal.x = scal.y = baseScale * scale.Evaluate(t);
        cachedTransform.localScale = scal;

        Vector3 pos = cachedTransform.localPosition;
        // The rise is measured from beginy, which show captures, so the curve gives an offset
        // rather than an absolute height.
        pos.y = beginy + moveHeight * moveCurve.Evaluate(t);
        // Horizontal drift is linear in t, ending at offsetX from the start, a random value within
        // ±DriftX from the table.
        pos.x = beginx + t * offsetX;
        cachedTransform.localPosition = pos;

        lb.alpha = alpha.Evaluate(t);
    }

    public void show(int id, int num)
    {
        if (num < 0)
        {
            // Only the magnitude is shown: -35 displays as "35".
            num = -num;
        }

        cachedTransform = transform;
        // passedTime is reset so a reused instance starts its animation from t = 0.
        passedTime = 0;

        if (id == 4)
        {
            AudioSystem.Instance.play(159);
        }
        else if (id == 5)
        {
            AudioSystem.Instance.play(160);
        }

        TableHeadNumb tn = TableManager.GetInstance().GetDataByKey(typeof(TableHeadNumb), id) as TableHeadNumb;
        alpha = ACManager.Instance.ac(tn.AlphaCurve);
        moveCurve = ACManager.Instance.ac(tn.MoveCurve);
        scale = ACManager.Instance.ac(tn.ScaleCurve);
        lifetime = tn.Lifetime;
        moveHeight = tn.MoveHeight;

        offsetX = GRandom.rand(-tn.DriftX, tn.DriftX);

        baseScale = tn.BaseScale;
        // A negative ColorIndex means plain white. Otherwise it indexes colors, which has eight
        // entries (0 to 7).
        if (tn.ColorIndex >= 0)
        {
            lb.color = colors[tn.ColorIndex];
        }
        else
        {
            lb.color = Color.white;
        }
        lb.fontSize = tn.FontSize;
        if (tn.OutlineColorIndex >= 0)
        {
            lb.effectStyle = UILabel.Effect.Outline;
            lb.effectColor = colors[tn.OutlineColorIndex];
        }
        else
        {
            lb.effectStyle = UILabel.Effect.None;
        }
		
		// A Glyph in 127..140 is shown as that single character and num is ignored. Any other
		// positive Glyph remaps num's digits through mapNumFont. A Glyph of 0 or less shows plain
		// digits.
		if(tn.Glyph > 0)
		{
			if(tn.Glyph >= 127 && tn.Glyph <= 140)
			{
				lb.text = ((char)tn.Glyph).ToString();
			}
			else
			{
				lb.text = mapNumFont(tn.Glyph, num);
			}
		}
		else
		{
			lb.text = num.ToString();	
		}

        gameObject.SetActive(true);

        // The manager has already placed the object, so this captures the final start point for
        // Update.
        beginy = cachedTransform.localPosition.y;
        beginx = cachedTransform.localPosition.x;
        
        // When lifetime elapses, recycle returns this object to the manager's pool.
        Invoke("recycle", lifetime);
    }

    private string mapNumFont(int cs, int num)
    {
        char[] orgs = num.ToString().ToCharArray();
        for (int i = 0, cnt = orgs.Length; i < cnt; ++i)
        {
            // Each character is shifted so that '0' (48) lands on cs. With num 25 and cs 200, '2'
            // (50) becomes 202 and '5' (53) becomes 205.
            orgs[i] = (char)(orgs[i] + cs - 48);
        }
        return new string(orgs);
    }

    private static Color[] colors = new Color[]{
        new Color(0.2f, 0.76862746f, 1.0f),
        new Color(0.07450981f, 0.18431373f, 0.40392157f),
        new Color(1.0f, 0.53333336f, 0.1764706f),
        new Color(0.64705884f, 0.23529412f, 0.16470589f),
        new Color(0.6509804f, 0.25882354f, 1.0f),
        new Color(0.28627452f, 0.019607844f, 0.40392157f),
        new Color(0.25882354f, 1.0f, 0.29411766f),
        new Color(0.007843138f, 0.28627452f, 0.019607844f),
    };
}
