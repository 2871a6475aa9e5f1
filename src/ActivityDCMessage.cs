/*
 * Confirmation popup for the draw-once and reset-card actions, with a toggle that lets the player
 * skip that confirmation later. Show records the type and either calls buttomMes at once, when
 * that type's static flag in DrawCardMessage is set, or shows the message and activates the popup.
 * Confirming stores the toggle in that flag, invokes buttomMes with the type and hides the popup.
 * buttomMes must be assigned before Show or a confirm runs.
 */
using UnityEngine;

public class ActivityDCMessage : MonoBehaviour {

	public delegate void DCButtonMessage(DrawCardType type);

	[SerializeField]
	ButtonAgent sureButton;
	[SerializeField]
	ButtonAgent closeButton;
	[SerializeField]
	UILabel messageLabel;
	[SerializeField]
	UIToggle toggle;

	public DCButtonMessage buttomMes;

	DrawCardType m_type;

	void Start(){
		sureButton.onClick = OnSureButtonClick;
		closeButton.onClick = OnCloseButtonClick;
	}

	public void Show(string mes, DrawCardType type){
		m_type = type;
		// Cleared on every Show so the skip choice always starts unchecked.
		toggle.value = false;
		switch (type) {
		case DrawCardType.DrawOnce:
			DrawCard (mes);
			break;
		case DrawCardType.ResetCard:
			ResetCard (mes);
			break;
		}
	}


	void DrawCard(string mes){
		if (Activity.DrawCard.DrawCardMessage.isDrawCardBox) {
			buttomMes (DrawCardType.DrawOnce);
			return;
		}
		messageLabel.text = mes;
		this.gameObject.SetActive (true);
	}

	void ResetCard(string mes){
		if (Activity.DrawCard.DrawCardMessage.isResetCardBox) {
			buttomMes (DrawCardType.ResetCard);
			return;
		}
		messageLabel.text = mes;
		this.gameObject.SetActive (true);
	}

	void OnSureButtonClick(GameObject go){
		switch (m_type) {
		case DrawCardType.DrawOnce:
			Activity.DrawCard.DrawCardMessage.isDrawCardBox = toggle.value;
			break;
		case DrawCardType.ResetCard:
			Activity.DrawCard.DrawCardMessage.isResetCardBox = toggle.value;
			break;
		}
		buttomMes (m_type);
		// The callback runs before hiding, and only after the flag is stored.
		this.gameObject.SetActive (false);
	}

	void OnCloseButtonClick(GameObject go){
		// Closing only hides the popup, without invoking buttomMes or changing either flag.
		this.gameObject.SetActive (false);
	}
}
