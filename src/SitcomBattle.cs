/*
 * Sitcom action that controls the battle scene, chosen by action_name. Each handler acts only when
 * the battle scene manager or the battle camera instance exists, and calls runNextAction either
 * way, so a sequence keeps going outside battle. "show" resumes and shows the actors; "hide"
 * pauses and hides them.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

public class SitcomBattle :  SitcomSystem.Action {

	public override void runAction ()
	{
		switch( action_name ){
		case "show":
			show();
			break;
		case "hide":
			hide();
			break;
		case "pause":
			pause();
			break;
		case "resume":
			resume();
			break;
		case "show camera":
			showCamera();
			break;
		}
	}


	void pause(){
		if( BattleSceneManager.GetInstance() )
			BattleSceneManager.GetInstance().PauseActors();
		runNextAction ();
	}

	void resume(){
		if( BattleSceneManager.GetInstance() )
			BattleSceneManager.GetInstance().ResumeActors();
		runNextAction ();
	}

	void show(){
		if( BattleSceneManager.GetInstance() ){
			BattleSceneManager.GetInstance().ResumeActors();
			BattleSceneManager.GetInstance().ShowActors(true);
		}
		runNextAction ();
	}

	void hide(){
		if( BattleSceneManager.GetInstance() ){
			BattleSceneManager.GetInstance().PauseActors();
			BattleSceneManager.GetInstance().ShowActors(false);
		}
		runNextAction ();
	}

	void showCamera(){
		if( BattleCameraDummy.GetInstance() ){
			// action_value holds JSON such as {"show":true}.
			JObject jAction = JsonConvert.DeserializeObject(action_value) as JObject;
			bool enable = jAction["show"].ToObject<bool>();
			BattleCameraDummy.GetInstance().EnableCamera( enable );
		}
		runNextAction ();
	}
}
