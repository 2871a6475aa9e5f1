/*
 * Sets its button to submit choice 1 for the message dialog that MsgCenter is showing, doing
 * nothing when none is open. In a battle scene it also replaces ࢤ's render material.
 */
using com.game;
using UnityEngine;
using com.game.manager;
using com.game.vo;
using Module.Log;

public class MonsterComingHelp : AutoBindMono
{
	public ButtonAgent irl;

	public GameObject ࢤ;
	
	void Start()
	{
		this.irl.onClick = this.Comit_Click;

		if (null != BattleSceneManager.GetInstance())
		{
			HeroToolkit.ReplaceRenderMaterial(this.ࢤ,this.ࢤ.name);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	private void Comit_Click(UnityEngine.GameObject button)
	{
		MsgCenter.MsgDialog dialog = MsgCenter.msgPlayer.currentMsgDialog;
		if (dialog == null)
			return;
		MsgCenter.Submit (dialog.ID, 1);
	}
}
