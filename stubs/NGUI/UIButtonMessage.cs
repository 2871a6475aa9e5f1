// Stands in for NGUI's UIButtonMessage: a view's button that sends a named message to a target
// object when it is clicked (the main city's buildings call their window's handlers this way).
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		GameObject receiver = target != null ? target : gameObject;
		if (!string.IsNullOrEmpty(functionName)) receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
