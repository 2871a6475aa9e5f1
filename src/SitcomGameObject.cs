/*
 * Runs scripted steps on plain prefab objects, with the action string choosing the step, JSON
 * arguments in param and the object named by evt. create loads a resource under the sitcom root,
 * show and hide toggle the object's active state and destory removes it. move drives an iTween
 * along a named path, and transform interpolates position, rotation and scale in a coroutine.
 * Immediate steps call runNextAction at once, while move advances from onMovePathComplete and
 * transform only when its coroutine ends.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

// 游戏物体
public class SitcomGameObject : SitcomSystem.Action {

	// 构造
	public SitcomGameObject () : base() {

	}

	// 行动
	public override void runAction() {

		// An unmatched action runs nothing and does not advance the sequence.
		switch(action) {
			case "create"        : create();break;
			case "destory"       : destory();break;
			case "show"          : show();break;
			case "hide"          : hide();break;
			case "move"          : move();break;
			case "transform"     : transform();break;
		}

	}

	private void create () {

		JObject data			= JsonConvert.DeserializeObject(param) as JObject;

		string res				= data["res"].ToString();
		// The load is synchronous, so placement and runNextAction finish within this call.
		GameObject gameObject	= ResManager.instance.loadSync(res, ResManager.ResideType.None);

		onLoadFinish(gameObject,data);
	}

	// 资源加载结束
	private void onLoadFinish(GameObject obj, System.Object argv = null,System.Object argv2 = null, System.Object argv3 = null) {
		JObject data			= argv as JObject;

		obj.tag					= "Sitcom";
		obj.name				= evt;
		
		// The object is parented first, then placed in world space by the assignments below.
		obj.transform.parent	= SitcomSystem.instance.mRoot;

		// 设置位置
		float[] values			= GHelper.toFloatArray(data["position"].ToString());
		obj.transform.position	= new Vector3(values[0], values[1], values[2]);
		values					= GHelper.toFloatArray(data["rotation"].ToString());
		obj.transform.rotation	= Quaternion.Euler(values[0], values[1], values[2]);
		if (data.Property("scale") != null) {
			values					= GHelper.toFloatArray(data["scale"].ToString());
			obj.transform.localScale = new Vector3(values[0], values[1], values[2]);
		} else {
			obj.transform.localScale = Vector3.one;
		}

		runNextAction();

	}
	
	// 销毁对象
	private void destory() {

		GameObject targetObject = GameObject.Find(evt);

		GameObject.Destroy(targetObject);
		runNextAction();

	}

	// 显示
	private void show() {

		GameObject obj		= GameObject.Find(evt);
		obj.SetActive(true);

		runNextAction();
	}

	// 隐藏
	private void hide() {
		
		GameObject obj		= GameObject.Find(evt);
		obj.SetActive(false);
		
		runNextAction();
	}

	// 移动
	private void move() {
		
		GameObject targetObject 	= GameObject.Find(evt);

		JObject data 				= JsonConvert.DeserializeObject(param) as JObject;
		
		string path					= data["path"].ToString();
		float time					= 0;
		// Duration and speed are optional, and a value of 0 leaves that key out of the tween
		// hashtable.
		if (data.Property("duration") != null) {
			time					= data["duration"].ToObject<float>();
		}
		float speed					= 0;
		if (data.Property("speed") != null) {
			speed					= data["speed"].ToObject<float>();
		}
		
		iTweenEvent itweenEvent		= NGUITools.AddMissingComponent<iTweenEvent>(targetObject);
		
		itweenEvent.type			= iTweenEvent.TweenType.MoveTo;

		if (speed != 0) {
			itweenEvent.hashtable["speed"] 	= speed;
		}

		if (time != 0) {
			itweenEvent.hashtable["time"] 	= time;
		}

		// The tween follows the path points as given, without adding a leg from the current
		// position to the path start.
		itweenEvent.hashtable["movetopath"] = false;
		itweenEvent.hashtable["path"] 		= iTweenPath.GetPath(path);
		itweenEvent.hashtable["easetype"] 	= iTween.EaseType.linear;

		if (data.Property("easetype") != null) {
			// easetype is given as an integer index into iTween.EaseType and overrides the linear
			// default.
			itweenEvent.hashtable["easetype"] 	= (iTween.EaseType)data["easetype"].ToObject<int>();
		}
		
		itweenEvent.hashtable["oncomplete"] = "onTweenComplete";

		// The sequence waits for the tween, since the next action starts only from
		// onMovePathComplete.
		SitcomTweenCallback cb 		= targetObject.AddComponent<SitcomTweenCallback>();
		cb.onComplete 				= this.onMovePathComplete;
		itweenEvent.Play();
		
	}

	/// <summary>
	/// Advances the sequence once the path tween reports completion through the callback component.
	/// </summary>
	public void onMovePathComplete(object args) {
		runNextAction ();
	}

	// 改变位移
	private void transform() {

		JObject data			= JsonConvert.DeserializeObject(param) as JObject;
		GameObject targetObject = GameObject.Find(evt);

		Vector3 position		= targetObject.transform.position;
		Quaternion rotation		= targetObject.transform.rotation;
		Vector3 scale			= targetObject.transform.localScale;
		
		float duration			= 0;

		if (data.Property("positon") != null) {
			float[] po		= GHelper.toFloatArray(data["positon"].ToString());
			position		= new Vector3(po[0], po[1], po[2]);
		}
		
		if (data.Property("rotation") != null) {
			float[] ro		= GHelper.toFloatArray(data["rotation"].ToString());
			rotation		= Quaternion.Euler(ro[0], ro[1], ro[2]);
		}
		
		if (data.Property("scale") != null) {
			float[] sc		= GHelper.toFloatArray(data["scale"].ToString());
			scale			= new Vector3(sc[0], sc[1], sc[2]);
		}
		
		if (data.Property("duration") != null) {
			duration		= data["duration"].ToObject<float>();
		}

		GRoot.instance.StartCoroutine(transformAnimation(targetObject, position, rotation, scale, duration));
	}

	// 播放动画
	private System.Collections.IEnumerator transformAnimation(GameObject unit, Vector3 position, Quaternion rotation, Vector3 scale, float duration) {
		
		Transform transform		= unit.transform;
		Vector3 po				= transform.position;	// 当前相对位置
		Quaternion ro			= transform.rotation;	// 当前相对旋转
		Vector3 sc				= transform.localScale;	// 当前相对缩放
		
		float sec				= 0;
		float start				= Time.time;
		WaitForSeconds ws		= new WaitForSeconds(0.02f);
		// A duration of 0 skips the loop, so the object snaps straight to the target values below.
		while (sec < duration) {
			
			float amt			= sec / duration;
			
			transform.position	= Vector3.Lerp(po, position, amt);
			transform.rotation	= Quaternion.Lerp(ro, rotation, amt);
			transform.localScale= Vector3.Lerp(sc, scale, amt);
			
			yield return ws;
			
			sec					= Time.time - start;
			
		}
		
		// Assigned exactly after the loop because the last interpolation step stops short of the
		// target.
		transform.position		= position;
		transform.rotation		= rotation;
		transform.localScale	= scale;
				
		runNextAction();
		
	}

}
