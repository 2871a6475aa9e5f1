/*
 * On enable, replaces the label's text with Strings.DefaultComplateStr of it, then disables itself
 * so this repeats only on re-enable.
 */
using UnityEngine;
using ElviTix;

[RequireComponent(typeof(UILabel))]
public class LabelReplace : MonoBehaviour {
	private UILabel mLabel;
	private string str;

	public UILabel theLabel {
		get {
			if (!mLabel) {
				mLabel = GetComponent<UILabel>();
			}
			return mLabel;
		}
	}

	void OnEnable () {
		str = theLabel.text;
		string playName = Strings.DefaultComplateStr (str);
		theLabel.text = playName;
		base.enabled = false;
	}
}
