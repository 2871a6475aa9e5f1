using System.Collections.Generic;
using UnityEngine;
using ElviTix.Manager;

/// <summary>
/// Popup that picks an equip to show in a chat message; ChatWindow hands it the input the
/// equip's link is written into. It lists the player's pieces of equipment; a pick writes it into
/// the input and closes the popup.
/// </summary>
public class ChatEquipWindow : WindowActor
{
	public const string WindowName = "ChatEquipWindow";
	public WUIInput qge;
	public GridSupport grid;

	public override string qmi
	{
		get { return WindowName; }
	}

	protected override void Start()
	{
		base.Start();
		foreach (List<BagData.Item> _items in BagData.instance.AllItems.Values)
		{
			foreach (BagData.Item _item in _items)
			{
				if (!_item.isEquip)
					continue;
				BagData.Item _piece = _item;
				GridItem _row = grid.AddItem(_piece.bagEquipAttribute.oID);
				_row.GetComponentInChildren<UILabel>().text = _piece.Name;
				UIEventListener.Get(_row.gameObject).onClick = delegate(GameObject _go) { onPick(_piece); };
			}
		}
		grid.Reposition(true);
	}

	void onPick(BagData.Item _piece)
	{
		if (qge != null)
			qge.addEquip(_piece.bagEquipAttribute.oID, _piece.Name);
		WindowActor.Instance.JumpToWindow(WindowName, JumpType.forback);
	}
}
