using UnityEngine;

/// <summary>
/// Types its description out on the label beside it: val 0 shows nothing, 1 the whole text.
/// </summary>
public class EffectText : MonoBehaviour
{
	public string mdescription = string.Empty;
	float mVal;

	public float val
	{
		get { return mVal; }
		set
		{
			mVal = Mathf.Clamp01(value);
			UILabel _label = GetComponent<UILabel>();
			if (_label != null)
				_label.text = mdescription.Substring(0, (int)(mdescription.Length * mVal));
		}
	}
}
