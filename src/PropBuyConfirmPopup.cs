/*
 * Confirm popup whose Start just runs the base popup startup.
 */
using ElviTix.Dungeon;
using UnityEngine;

// 道具商店限制性购买时, 显示的"购买确认弹窗"
public class PropBuyConfirmPopup : BuyConfirmPopup
{
    protected override void Start()
    {
        base.Start();
    }
}
