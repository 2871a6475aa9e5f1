/*
 * Sitcom action that drives cameras and screen effects: shake, radial blur, color flicker, mask
 * fade, field-of-view zoom, path moves, mounting, copying and showing cameras. runAction first
 * resolves the comma-separated target names into child, which most handlers read as child[0], and
 * then dispatches on action_name. Each handler parses its own settings from the JSON in
 * action_value. It then either calls runNextAction at once or passes a callback that calls it to a
 * tween, filter, fade window or coroutine. tween_complete is the state shared between move and its
 * two completion callbacks.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System;

public class SitcomCamera :  SitcomSystem.Action {

	/// <summary>
	/// Completion count for move; runNextAction runs when it reaches 2.
	/// </summary>
	private int tween_complete;
	/// <summary>
	/// Objects found from the target names; it stays null when target is null, and rediaBlur and
	/// flicker then use SitcomSystem's screen instead.
	/// </summary>
	private GameObject[] child;

	public override void runAction ()
	{
		// For example, "CamA,CamB" resolves two names, but the handlers here use only child[0].
		if( target != null ){
			child = GHelper.getGameObjectByName(target.Split(','));
		}
		switch( action_name ){
		case "shake":
			shake();
			break;
		case "blur":
			blur();
			break;
		case "radia blur":
			rediaBlur();
			break;
		case "fade":
			fade();
			break;
		case "flicker":
			flicker();
			break;
		case "move":
			move();
			break;

		case "zoom":
			zoom();
			break;

		case "show":
			show();
			break;
		case "copy":
			copy();
			break;
		case "mount":
			mount();
			break;
		}

	}

	/// <summary>
	/// Copies every camera setting from the object named by "target", then resets pixelRect to the
	/// game viewport, because CopyFrom also copied the source's rect. An optional "cleartarget"
	/// (false by default) turns off any EditorCameraLookAt on the camera.
	/// </summary>
	void copy(){
		GameObject gameObject = child [0];

		JObject jAction = JsonConvert.DeserializeObject(action_value) as JObject;
		string target = jAction["target"].ToString();
		bool clear_target = false;
		if (jAction.Property("cleartarget") != null)
			clear_target = jAction["cleartarget"].ToObject<bool> ();
		GameObject obj_target = GameObject.Find (target);
		Camera camera = gameObject.GetComponent<Camera> ();
		Camera camera_target = obj_target.GetComponent<Camera> ();


		//copy from screen
		camera.CopyFrom ( camera_target );

		//update ui size
		camera.pixelRect = UILayout.getGameCameraViewport ();

		//clear target
		if( clear_target ){
			EditorCameraLookAt com = camera.GetComponent<EditorCameraLookAt>();
			if( null != com ){
				com.enabled = false;
			}
		}

		runNextAction ();
	}


	/// <summary>
	/// Turns the Camera component on child[0] on or off according to "show".
	/// </summary>
	void show(){

		JObject jAction = JsonConvert.DeserializeObject(action_value) as JObject;
		bool show = jAction["show"].ToObject<bool> ();

		GameObject gameObject = child [0];
		Camera camera = gameObject.GetComponent<Camera> ();

		camera.enabled = show;

		runNextAction ();

	}

	/// <summary>
	/// "amount" is parsed into three floats, used as the x, y and z of the shake strength.
	/// </summary>
	void shake(){
		JObject jAction = JsonConvert.DeserializeObject(action_value) as JObject;
		float[] amount = GHelper.toFloatArray(jAction["amount"].ToString());
        float duration = float.Parse(jAction["duration"].ToString());
		// In the "Main" scene the window layer shakes and the action continues at once; elsewhere
		// child[0] shakes and continues only from onShakeComplete.
		if( Application.loadedLevelName == "Main" ){
			WindowManager.Instance.shake( new Vector3(amount[0],amount[1],amount[2]) , duration, 0.0f);
			runNextAction();
		}else{
			GameObject gameObject = child[0];
            // Reuses a callback component that is already present and reassigns its onComplete.
            SitcomTweenCallback com = NGUITools.AddMissingComponent<SitcomTweenCallback>(gameObject);
			com.onComplete = onShakeComplete;
			AudioSystem.Instance.play(126);

			iTween.ShakePosition( gameObject, iTween.Hash ("amount", new Vector3( amount[0] , amount[1] , amount[2] ), 
			                                               "time", duration,
			                                               "oncomplete", "onTweenComplete" ));
		}
	}

	void blur(){
		runNextAction();
	}

	/// <summary>
	/// In Simple camera mode the blur is skipped and the sequence moves on at once.
	/// </summary>
	void rediaBlur(){

		
		if (GConfig.camera_mode == (int)GConfig.CameraMode.Simple ) {
			runNextAction ();
			return;
				}
		GameObject gameObject = child != null ? child [0] : SitcomSystem.Instance.getScreen();
		SitcomCameraFilter com = NGUITools.AddMissingComponent<SitcomCameraFilter>(gameObject);
		com.onComplete = onBlurComplete;

		JObject jAction = JsonConvert.DeserializeObject(action_value) as JObject;
		Vector2 center;
        // A named "target" sets the center to its viewport position under the camera that renders
        // its layer. For example, an object in mid-screen gives (0.5, 0.5). Without it, the
        // "center" array is used.
        if (jAction.Property("target") != null)
        {
            string target = jAction["target"].ToString();
            GameObject gameObjectTarget = GameObject.Find(target);
            Camera cameraTarget = NGUITools.FindCameraForLayer(gameObjectTarget.layer);
            center = (Vector2)cameraTarget.WorldToViewportPoint(gameObjectTarget.transform.position);
        }
        else
        {
            float[] centerf = GHelper.toFloatArray(jAction["center"].ToString());
            center = new Vector2(centerf[0], centerf[1]);
        }
		float duration = jAction["duration"].ToObject<float>();
		float from = jAction["from"].ToObject<float>();
		float to = jAction["to"].ToObject<float>();

		com.playRadiaBlur(center,from,to,duration);
	}

	/// <summary>
	/// The mask window loads asynchronously, so the fade is set up in onFadeWindowLoadFinish.
	/// </summary>
	void fade(){
		WindowManager.Instance.showWindow("SitcomMaskWindow", true, WindowManager.WindowGroupID.CT1, onFadeWindowLoadFinish);
	}

	void onFadeWindowLoadFinish( Window window){
		SitcomMaskWindow mask = window as SitcomMaskWindow;
		JObject jAction = JsonConvert.DeserializeObject(action_value) as JObject;
		float duration = jAction["duration"].ToObject<float>();

		// "ac" takes precedence over the boolean "fade": its string is passed through
		// ACManager.Instance.ac and the result goes to mask.fade.
		if (jAction.Property("ac") != null) {
			string s_ac = jAction ["ac"].ToString ();
			mask.fade (ACManager.Instance.ac( s_ac ), duration, onFadeComplete);
		} else {
			bool fade = jAction ["fade"].ToObject<bool> ();
			mask.fade (fade, duration, onFadeComplete);
		}
	}

	void flicker(){
		if (GConfig.camera_mode == (int)GConfig.CameraMode.Simple ) {
			runNextAction();
			return;
		}
		GameObject gameObject = child != null?child [0]:SitcomSystem.Instance.getScreen();

		JObject jAction = JsonConvert.DeserializeObject(action_value) as JObject;
		float r = float.Parse (jAction ["r"].ToString ());
		float g = float.Parse (jAction ["g"].ToString ());
		float b = float.Parse (jAction ["b"].ToString ());

		int time = 1;
		// "times" is optional and defaults to a single flicker.
		if (jAction.Property ("times") != null)
			time = jAction ["times"].ToObject<int> ();
		float duration = float.Parse (jAction ["duration"].ToString ());

		SitcomCameraFilter com = NGUITools.AddMissingComponent<SitcomCameraFilter>(gameObject);
		com.onComplete = onFlickerComplete;

		com.playFlicker (new Color( r , g , b ), duration, time);
	}

	/// <summary>
	/// The field-of-view change runs as a coroutine on GRoot and continues the sequence when it
	/// ends.
	/// </summary>
	void zoom() {

		GameObject gameObject = child [0];

		JObject jAction = JsonConvert.DeserializeObject(action_value) as JObject;
		float fov = jAction["fov"].ToObject<float>();
		float duration = jAction["duration"].ToObject<float>();

		Camera camera = gameObject.GetComponent<Camera>();
		GRoot.Instance.StartCoroutine(zoomAnimation( camera,  fov,  duration));
	}


	void mount() {
		GameObject gameObject = child [0];
        gameObject.tag = "Sitcom";
		JObject jAction = JsonConvert.DeserializeObject(action_value) as JObject;
		string mount = jAction["mount"].ToString();
		GameObject tmount = GameObject.Find( mount );

		if( jAction.Property("target")  != null  ){
			string target = jAction["target"].ToString();
			GameObject gameObjectTarget = GameObject.Find(target);
			EditorCameraLookAt cl = NGUITools.AddMissingComponent<EditorCameraLookAt>(gameObject);
			cl.enabled = true;
			cl.m_LookTarget = gameObjectTarget.transform;
		}

		// Sharing the mount's parent and copying its local values gives the camera exactly the
		// mount's pose.
		gameObject.transform.parent = tmount.transform.parent;
		gameObject.transform.localRotation = tmount.transform.localRotation;
		gameObject.transform.localPosition = tmount.transform.localPosition;
		gameObject.transform.localScale = tmount.transform.localScale;

		runNextAction();
	}



	/// <summary>
	/// Linear field-of-view blend: going from 60 to 30 over 1 s gives 45 at 0.5 s. A duration of 0
	/// or less skips the loop and continues at once.
	/// </summary>
	IEnumerator zoomAnimation( Camera camera , float to , float duration ){

		WaitForSeconds delay = new WaitForSeconds(0.0f);
		float pass = 0.0f;
		float from = camera.fieldOfView;
		while( pass < duration ){
			camera.fieldOfView = from + (pass / duration) * (to - from);
			pass += Time.deltaTime;
			yield return delay;
		}

		runNextAction();
	}

	/// <summary>
	/// The counter is reset first, so a move never inherits completions from an earlier one.
	/// </summary>
	void move() {
		tween_complete = 0;

		GameObject gameObject = child [0];

		JObject jAction = JsonConvert.DeserializeObject(action_value) as JObject;
		string path = jAction["path"].ToString();

        float duration = 0;
        if (jAction.Property("duration") != null)
    		duration = jAction["duration"].ToObject<float>();

        float speed = 0;
        if (jAction.Property("speed") != null)
            speed = jAction["speed"].ToObject<float>();

		bool reverse = false;
		if (jAction.Property ("reverse") != null)
			reverse = jAction ["reverse"].ToObject<bool>();

		iTweenEvent com = NGUITools.AddMissingComponent<iTweenEvent>(gameObject);
		com.type = iTweenEvent.TweenType.MoveTo;

        // Speed and time are set only when non-zero, and both can be set together.
        if (speed != 0)
            com.values["speed"] = speed;
        if (duration != 0)
        {
            com.values["time"] = duration;
        }
		com.values["movetopath"] = false;
		com.values["ignoretimescale"] = true;


		if (!reverse)
			com.values["path"] = iTweenPath.GetPath (path);
		else
			com.values ["path"] = GHelper.reverse (iTweenPath.GetPath (path));

		// "looktarget" aims the camera at a named object. If "lookpath" is also given, its later
		// assignment to the same component replaces that aim.
		if (jAction.Property("looktarget")  != null  ){
			EditorCameraLookAt cl = NGUITools.AddMissingComponent<EditorCameraLookAt>(gameObject);
			cl.enabled = true;
			string targetname = jAction["looktarget"].ToString();
			cl.m_LookTarget = GameObject.Find(targetname).transform;
		}

		com.values ["easetype"] = iTween.EaseType.linear;
		if (jAction.Property ("easetype") != null)
			com.values ["easetype"] = (iTween.EaseType)jAction["easetype"].ToObject<int>();

		com.values["oncomplete"] = "onTweenComplete";

		// AddComponent, not AddMissingComponent: with "lookpath" a second callback is stacked
		// below, so the camera's one completion counts 2. A move without it starts its count at 1.
		SitcomTweenCallback cb = gameObject.AddComponent<SitcomTweenCallback>();
		cb.onComplete = onMovePathComplete;

		// "lookpath" moves SitcomSystem's shared look-target object along its own path, reversed
		// together with the camera path, and keeps the camera aimed at it.
		if (jAction.Property ("lookpath") != null) {
			string lookpath = jAction ["lookpath"].ToString ();
			EditorCameraLookAt cl = NGUITools.AddMissingComponent<EditorCameraLookAt> (gameObject);
			cl.enabled = true;



			GameObject lookTarget = SitcomSystem.Instance.getLookTarget();
			cl.m_LookTarget = lookTarget.transform;
			iTweenEvent targetTween = NGUITools.AddMissingComponent<iTweenEvent>(lookTarget);

			targetTween.type = iTweenEvent.TweenType.MoveTo;


			// "targetduration" and "targetspeed" set the look target's tween, apart from the
			// camera's own duration and speed.
			if (jAction.Property ("targetduration") != null)
				targetTween.values ["time"] = jAction ["targetduration"].ToObject<float> ();

			if (jAction.Property ("targetspeed") != null)
				targetTween.values ["speed"] = jAction ["targetspeed"].ToObject<float> ();

			if (!reverse)
				targetTween.values ["path"] = iTweenPath.GetPath (lookpath);
			else
				targetTween.values ["path"] = GHelper.reverse (iTweenPath.GetPath (lookpath));

			targetTween.values ["easetype"] = iTween.EaseType.linear;
			targetTween.values ["movetopath"] = false;
			targetTween.values["ignoretimescale"] = true;

			SitcomTweenCallback tcb = gameObject.AddComponent<SitcomTweenCallback>();
			tcb.onComplete = onMovePathTargetComplete;

			// The look-target tween starts just before the camera tween.
			targetTween.Play ();
		} else {
			tween_complete = 1;
		}

		
		com.Play();

	}



	public void onBlurComplete( ){
		runNextAction();
	}

	public void onFlickerComplete(){
		runNextAction();
	}

	public void onFadeComplete(){
		runNextAction();
	}

	/// <summary>
	/// Both move callbacks increment the same counter; whichever brings it to 2 continues the
	/// sequence.
	/// </summary>
	public void onMovePathComplete( object obj){
		++tween_complete;
		if( tween_complete == 2 ){
			runNextAction();
		}
	}

	public void onMovePathTargetComplete( object obj){
		++tween_complete;
		if( tween_complete == 2 ){
			runNextAction();
		}
	}
	
	public void onShakeComplete( object obj ){
		runNextAction();
	}
}
