/*
 * Fills the expression picker from the expression table and closes it on the close button. Each
 * table row is registered with WUIInput and gets a grid item whose viewRoot is this view, so
 * picking any item also closes it.
 */
using UnityEngine;
public class ExpressionView : MonoBehaviour {

    public ButtonAgent closeBt;
    public GridSupport grid;
	// Use this for initialization
	void Start () {

        closeBt.onClick = onCloseClick;

        var pool = ElviTix.TableUtility.TableManager.GetInstance().GetDataPool(typeof(ElviTix.TableUtility.ExpressionBase));
        foreach(var kv in pool)
        {
            var data = kv.Value as ElviTix.TableUtility.ExpressionBase;
            WUIInput.regExpression(data.ExpressionId);
            var item = grid.AddItem( data.ExpressionId .ToString()) as ExpressionItem;
            item.data = data;
            item.viewRoot = this.gameObject;
        }
        grid.Reposition(true);
	
	}

    void onCloseClick(GameObject go)
    {
        Destroy(gameObject);
    }
}
