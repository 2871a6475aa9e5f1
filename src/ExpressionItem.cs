/*
 * One clickable expression in the picker grid: Start shows the icon named by data, and a click
 * inserts that expression's id into the chat input if the chat window exists, then destroys
 * viewRoot, closing the whole picker.
 */
using UnityEngine;
using ElviTix.TableUtility;

public class ExpressionItem : GridItem {

	public ExpressionBase data;

	public UISprite iconSp;

	public GameObject viewRoot;

	// Use this for initialization
	void Start () {

        UIEventListener.Get(gameObject).onClick = OnItemClick;
        GHelper.setSprite(iconSp, data.SpriteName);
	
	}
	
	// Update is called once per frame
	protected override void Update () {
	
	}

    void OnItemClick( GameObject go )
    {
        var cw = WindowManager.Instance.findWindow(ChatWindow.NAME) as ChatWindow;
        if (cw != null)
        {
            cw.mInput.addExpression(data.ExpressionId);
        }
        Destroy(viewRoot);
    }

}
