/*
 * Shows one contact's icon, name, level, fight value and unread count, and sends clicks to the
 * chat window. The Contacter setter renames the GameObject for grid ordering, so it must be
 * assigned before Start, which reads the contact and subscribes to its onChange; OnDestroy
 * unsubscribes again.
 */
using UnityEngine;
using ElviTix.SociatyUI;

/// <summary>
/// One entry in the contact list, kept in sync with its contact through the onChange event.
/// </summary>
public class FriendItem : MonoBehaviour {

	public UISprite iconSp;

	public UILabel nameLb;

	public UILabel lvLb;

	public UILabel fightLb;

	public UILabel numLb;

	ChatData.Contacter contacter;

	public ChatData.Contacter Contacter{
		set{
			contacter = value;
			sortName();
		}
		get{
			return contacter;
		}
	}

	// Use this for initialization
	void Start () {

		// Icons are grey for every state other than 1.
		iconSp.grayscale = contacter.state == 1 ? false : true;
		GHelper.setSprite( iconSp, contacter.iconName );
		nameLb.text = contacter.name;
		lvLb.text = contacter.level.ToString();
		fightLb.text = contacter.fightValue.ToString();

		showNum( contacter.unread );

		UIEventListener.Get(gameObject).onClick = onPlayerClick;
		// The icon carries the contact id as its listener parameter, and its own click opens the
		// contact menu at the icon's position.
		UIEventListener.Get(iconSp.gameObject).parameter = contacter.id;

		contacter.onChange += onDataChange;
		UIEventListener.Get(iconSp.gameObject).onClick = onMenuBtClick;



	}

	void onPlayerClick( GameObject go)
	{
		if (contacter.isBlack)
			return;
		var cw = WindowManager.Instance.findWindow(ChatWindow.NAME) as ChatWindow;
		cw.switchChat (ChatData.ChatType.Private, contacter);
	}

	void onMenuBtClick(GameObject go)
	{
		var cw = WindowManager.Instance.findWindow(ChatWindow.NAME) as ChatWindow;
		cw.showContacterMenu (contacter, go.transform.position);
	}

	void OnDestroy()
	{
		if( null != contacter)
			contacter.onChange -= onDataChange;
	}

	void onDataChange( int type, object arg = null )
	{
		switch (type) {
		case 0:
			iconSp.grayscale = contacter.state == 1 ? false : true;
			showNum (contacter.unread);
			sortName ();
			Invoke ("resort", 0.1f);
			break;
		case 1:
			GHelper.setSprite (iconSp, contacter.iconName);
			break;
		}
	}

	void showNum( int num)
	{
		// The badge is the label's parent and is hidden at zero or below; 1 to 9 show the digit,
		// and any larger count, such as 12, shows "N".
		numLb.gameObject.transform.parent.gameObject.SetActive (num > 0);
		if (num > 0)
			numLb.text = num <= 9 ? num.ToString () : "N";
	}

	void resort()
	{
		transform.parent.GetComponent<UIGrid> ().repositionNow = true;
	}

	void sortName()
	{
		// The names sort alphabetically as AA, AB, BA, BB: state 1 with unread, state 1 without,
		// other states with unread, then other states without.
		if (contacter.state == 1)
			name = contacter.unread <= 0 ? "AB" : "AA";
		else
			name = contacter.unread <= 0 ? "BB" : "BA";
	}
}
