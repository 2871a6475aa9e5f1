/*
 * Window whose Do button sends the value of MobileInput to the SDK as an "IdentifyLogin" message
 * and whose Get button opens WebUrl in the system browser.
 */
using UnityEngine;

using com.game.data;
using com.game.module.test;
using com.game.module.fight.vo;
using com.game.vo;
using com.game.module.map;
using Module.Log;
using Games.GlobeDefine;
using GameMain.Entities;
using Games.Mission;
using GameMain.GlobeDefine;
using DataTable;

public class InvitationWindow : WindowActor
{
	public const string IDENTITY = "InvitationWindow";
	public override string Identity {
		get {
			return IDENTITY;
		}
	}

    public MobileInput MobileInput;

    public ButtonAgent Do;
    public ButtonAgent Get;

    public string WebUrl = "http://www.studio.example/cn/";

    // Use this for initialization
    protected override void Start()
    {
        // Base setup runs before the click handlers are attached; Do and Get must already be
        // assigned, or these assignments throw.
        base.Start();

        Do.onClick = new UIEventListener.VoidDelegate(Do_Click);
        Get.onClick = new UIEventListener.VoidDelegate(Get_Click);        
    }

    void Get_Click(GameObject go)
    {
        Application.OpenURL(WebUrl);
    }

    void Do_Click(GameObject go)
    {
        SDKManager.SendMsg("IdentifyLogin", MobileInput.Value);
    }
}
