/*
 * Shows one settlement reward and plays its reveal when Start runs. type 0 reads the info as
 * ItemInfo and shows a count label, while type 1 reads it as EquipmentInfo and hides the count.
 * Both look up ItemBase for the icon and frame, then pick effects by item level. Clicking opens
 * ItemInfoWindow, and the load callback passes this same item in before refreshing it.
 */
using UnityEngine;
using com.elvitix.mo.message;
using ElviTix.TableUtility;

public class StatementItem : MonoBehaviour {

	public SettlementData.ItemInfo item;
	public UISprite icon;
	public UISprite iconFrame;
	public UILabel numLb;
	public GameObject frag;
	public bool clip = false;
	
	void Start () {
		if(item.type == 0){
			ItemInfo mItem = item.info as ItemInfo;
			ItemBase iBase = (ItemBase)TableManager.GetInstance().GetDataByKey(typeof(ItemBase), mItem.itemId);
			GHelper.setSprite(icon, iBase.ItemIcon);
			iconFrame.spriteName = Formatter.ReflectLevelBoxSpr(iBase.itemLv);
			numLb.text = "x" + mItem.totalNum.ToString();
			// Level 4 and up gets the screen shake, sound 165 and effect 1058, plus 1059 unless
			// clip is set; lower levels get sound 164 and effect 1057.
			if(iBase.itemLv >= 4)
			{
				WindowManager.GetInstance().shake(new Vector3(0.08f, 0.08f, 0), 0.8f);
				AudioSystem.GetInstance().play(165);
				EffectManager.GetInstance().play(1058, null, gameObject, null, null, EffectPort.PORT_UI);
				if(!clip)
				    EffectManager.GetInstance().play(1059, null, gameObject, null, null, EffectPort.PORT_UI);
			}
			else
			{
				AudioSystem.GetInstance().play(164);
				EffectManager.GetInstance().play(1057, null, gameObject, null, null, EffectPort.PORT_UI);
			}
			
			// Categories 2 and 3 turn on the frag marker.
			if(iBase.categoryId == 2 || iBase.categoryId == 3)
			{
				frag.SetActive(true);
			}
		}
		else if(item.type == 1)
		{
			numLb.gameObject.SetActive(false);
			EquipmentInfo equipment = item.info as EquipmentInfo;
			ItemBase iBase = (ItemBase)TableManager.GetInstance().GetDataByKey(typeof(ItemBase), equipment.itemId);
			GHelper.setSprite(icon, iBase.ItemIcon);
			iconFrame.spriteName = Formatter.ReflectLevelBoxSpr(iBase.itemLv);
			if(iBase.itemLv >= 4)
			{
				// Only the level-4-and-up equipment branch renames the GameObject.
				name="chengzhuang";
				WindowManager.GetInstance().shake(new Vector3(0.08f, 0.08f, 0), 0.8f);
				AudioSystem.GetInstance().play(165);
				EffectManager.GetInstance().play(1058, null, gameObject, null, null, EffectPort.PORT_UI);
				if(!clip)
					EffectManager.GetInstance().play(1059, null, gameObject, null, null, EffectPort.PORT_UI);
			}
			else
			{
				AudioSystem.GetInstance().play(164);
				EffectManager.GetInstance().play(1057, null, gameObject, null, null, EffectPort.PORT_UI);
			}
			
			if(iBase.categoryId == 2 || iBase.categoryId == 3)
			{
				frag.SetActive(true);
			}
		}
		// The click is registered for every type, including values other than 0 and 1, which get
		// no visuals.
		UIEventListener.Get(gameObject).onClick += OnShowInfo;
	}
	
	void OnShowInfo(GameObject go) {
		WindowManager.GetInstance().showWindow("ItemInfoWindow", true, "CT", onWindowLoadFinish);
	}

	private void onWindowLoadFinish(Window obj) {
		ItemInfoWindow window = obj as ItemInfoWindow;
		window.itemInfo = item;
		window.updateView();
	}
}
