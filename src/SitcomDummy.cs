/*
 * Carries out scripted scene steps on character models, choosing a handler in runAction from the
 * action string, reading its arguments from the JSON in param and finding or naming its scene
 * object by evt. create looks up the model through the hero and model tables, loads it and places
 * it under a mount object or the sitcom root. show, hide, play, enableAnimation and the hp and mp
 * setters act at once, while move and transform run coroutines on GRoot. Every handler hands
 * control on through runNextAction, the coroutine ones only after their animation ends, so the
 * sequence waits for them.
 */
using UnityEngine;
using ElviTix.TableUtility;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

// 动作
public class SitcomDummy : SitcomSystem.Action {

	// 构造
	public SitcomDummy() : base() {
	}

	// 行动
	public override void runAction() {

		// An action string that matches no case runs nothing and never calls runNextAction.
		switch(action) {
			case "create"           : create();break;
			case "destory"          : destory();break;
			case "show"             : show();break;
			case "hide"             : hide();break;
			case "move"             : move();break;
			case "transform"        : transform();break;
			case "play"             : play();break;
			case "enable animation" : enableAnimation();break;
			case "set hp"           : setHP();break;
			case "set mp"           : setMP();break;
		}

	}

	private void create() {

		JObject data			= JsonConvert.DeserializeObject(param) as JObject;
		// The id keys a HeroBase row, whose ModelType then keys the HeroModel row that names the
		// model resource.
		int id					= data["id"].ToObject<int>();
		HeroBase heroBase		= TableManager.GetInstance().GetDataByKey(typeof(HeroBase), id) as HeroBase;
		HeroModel heroModel		= TableManager.GetInstance().GetDataByKey(typeof(HeroModel)	, heroBase.ModelType) as HeroModel;

		// The load is synchronous, so onLoadFinish and the following runNextAction happen within
		// this same call.
		GameObject gameObject	= ResManager.instance.loadSync(heroModel.ModelResName, ResManager.ResideType.None);
		onLoadFinish(gameObject,data,heroModel.ModelResName);
	}

	// 资源加载结束
	private void onLoadFinish(GameObject obj, System.Object argv = null,System.Object argv2 = null, System.Object argv3 = null) {
		// argv is the whole create JSON, and argv2 is the model resource name used below for
		// material replacement.
		JObject heroData = argv as JObject;

		obj.tag		= "Sitcom";
		// Naming the object after evt is what lets later steps reach it with GameObject.Find(evt).
		obj.name	= evt;
		NGUITools.AddMissingComponent<SitcomAnimCallback>(obj);

		// Position and rotation are required and are read at indices 0 to 2.
		float[] po	= GHelper.toFloatArray(heroData["position"].ToString());
		float[] ro	= GHelper.toFloatArray(heroData["rotation"].ToString());

		// 设置位置
		if (heroData.Property("mount") != null) {
			// With "mount" the object is parented to the named object but placed in world space;
			// without it, placement is local to the sitcom root, so a root at (10,0,0) with no
			// rotation or scale and a position of (0,1,0) gives world (10,1,0).
			string mount = heroData["mount"].ToString();
			obj.transform.parent		= GameObject.Find(mount).transform;
			obj.transform.position		= new Vector3(po[0], po[1], po[2]);
			obj.transform.rotation		= Quaternion.Euler(ro[0], ro[1], ro[2]);
		} else {
			obj.transform.parent		= SitcomSystem.instance.mRoot;
			obj.transform.localPosition	= new Vector3(po[0], po[1], po[2]);
			obj.transform.localRotation = Quaternion.Euler(ro[0], ro[1], ro[2]);
		}

		if (heroData.Property("scale") != null) {
			float[] sc					= GHelper.toFloatArray(heroData["scale"].ToString());
			obj.transform.localScale	= new Vector3(sc[0], sc[1], sc[2]);
		} else {
			// With no "scale" key the model is reset to unit scale.
			obj.transform.localScale	= Vector3.one;
		}

		if (heroData.Property("scale effect") != null) {
			// Only the presence of "scale effect" matters; particles are scaled by the x component
			// of the local scale.
			ParticleSystemTool.setScale(obj, obj.transform.localScale.x);
		}

		HeroToolkit.ReplaceRenderMaterial(obj, argv2 as string);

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

		GameObject obj			= GameObject.Find(evt);
		// Actors keep their object active and only toggle rendering; other objects are activated
		// directly.
		ActorDummy actor		= obj.GetComponent<ActorDummy>();
		if (actor != null) {
			actor.ShowRenderObject(true);
		} else {
			obj.SetActive(true);
		}

		runNextAction();
	}

	// 隐藏
	private void hide() {

		GameObject obj			= GameObject.Find(evt);
		ActorDummy actor		= obj.GetComponent<ActorDummy>();
		if (actor != null) {
			actor.ShowRenderObject(false);
		} else {
			obj.SetActive(false);
		}
	
		runNextAction();
	}

	// 移动
	private void move() {

		JObject data			= JsonConvert.DeserializeObject(param) as JObject;

		GameObject targetObject = GameObject.Find(evt);
		string pathName			= data["path"].ToString();
		// The coroutine runs on GRoot.instance, and runNextAction is called when it ends, not
		// here.
		GRoot.instance.StartCoroutine(moveAnimation(targetObject,0, pathName));

	}

	// 移动动画
	private System.Collections.IEnumerator moveAnimation(GameObject unit, float waitTime, string pathName) {

		WaitForSeconds ws		= new WaitForSeconds(0.05f);

		NavMeshAgent agent		= unit.GetComponent<NavMeshAgent>();
		Animator animator		= unit.GetComponent<Animator>();

		// The agent plans the route but does not move the transform; root motion from the Run
		// animation moves the body.
		agent.updatePosition	= false;
		animator.SetBool("Run", true);
		animator.applyRootMotion = true;
		agent.enabled			= true;

		Vector3[] path			= iTweenPath.GetPath(pathName);

		// 当前点
		int index				= 0;
		int lastIndex			= -1;
		int count				= path.Length;
		// Unity's null check also ends the loop if the agent is destroyed mid-move.
		while (index < count && agent != null) {

			// 改变坐标
			if (index != lastIndex) {
				// The destination is set once per waypoint, not on every poll.
				agent.SetDestination(path[index]);
				lastIndex = index;
			}

			yield return ws;

			// 下一个点
			if (agent != null && agent.remainingDistance <= 1f) {
				index++;
			}

		}

		// Animation state is restored only if the agent still exists, but runNextAction runs
		// either way.
		if (agent != null) {
			animator.applyRootMotion = false;
			agent.enabled			= false;
			animator.SetBool("Run",false);
		}

		runNextAction();

	}

	// 改变位移
	private void transform() {

		JObject data			= JsonConvert.DeserializeObject(param) as JObject;
		GameObject targetObject = GameObject.Find(evt);
		
		// Current values are the defaults, so any key left out keeps that part unchanged.
		Vector3 position		= targetObject.transform.position;
		Quaternion rotation		= targetObject.transform.rotation;
		Vector3 scale			= targetObject.transform.localScale;
		
		// A missing duration stays 0, which skips the interpolation loop and snaps straight to the
		// target.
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

		// Start values are world position, world rotation and local scale.
		Transform transform		= unit.transform;
		Vector3 po				= transform.position;	// 当前相对位置
		Quaternion ro			= transform.rotation;	// 当前相对旋转
		Vector3 sc				= transform.localScale;	// 当前相对缩放
		
		float sec				= 0;
		float start				= Time.time;
		WaitForSeconds ws		= new WaitForSeconds(0.02f);
		while (sec < duration && transform != null) {
			
			// Progress is elapsed over duration, e.g. 0.5 s of 2 s gives 0.25; elapsed time is
			// measured from the start after each wait of at least 0.02 s.
			float amt			= sec / duration;
			
			transform.position	= Vector3.Lerp(po, position, amt);
			transform.rotation	= Quaternion.Lerp(ro, rotation, amt);
			transform.localScale= Vector3.Lerp(sc, scale, amt);

			yield return ws;

			sec					= Time.time - start;
			
		}
		
		// gameObject有可能会自动删除
		if (transform != null) {
			// The last lerp step is below 1, so the exact target is assigned here.
			transform.position	= position;
			transform.rotation	= rotation;
			transform.localScale= scale;
		}

		runNextAction();
	}

	// 播放
	private void play() {

		JObject data			= JsonConvert.DeserializeObject(param) as JObject;
		string action			= data["action"].ToString();

		GameObject targetObject	= GameObject.Find(evt);

		// 添加动画监听
		AnimationListener 	 al	= targetObject.GetComponent<AnimationListener>();
		SitcomAnimCallback 	cac;
		// The callback component, with its targets, is added only when the object has no
		// AnimationListener.
		if (al == null) {
			cac					= NGUITools.AddMissingComponent<SitcomAnimCallback>(targetObject);
			if (data.Property("target") != null) {
				cac.target		= getTarget(data["target"].ToString());
			}
		}
		
		Animator animator		= targetObject.GetComponent<Animator>();
		// Without a "bool" key the action name fires a trigger; with it, the same name is set as a
		// bool parameter.
		if (data["bool"] == null) {
			animator.SetTrigger(action);
		} else {
			bool b				= data["bool"].ToObject<bool>();
			animator.SetBool(action,b);
		}

		runNextAction();

	}

	// 转换目标
	private GameObject[] getTarget(string str) {
		// Names are comma separated, and a name not found gives a null entry, so "a,b" always
		// yields two entries.
		string[] names				= str.Split(new char[]{','});
		GameObject[] gameObjects	= new GameObject[names.Length];
		for (int i = 0,max = names.Length; i < max; i++) {
			gameObjects[i]			= GameObject.Find(names[i]);
		}
		return gameObjects;
	}

	private ActorData getActorData(string str,int id) {

		// str chooses the hero or monster list and the first actor whose mData.mID equals id wins;
		// any other str returns null.
		if (str == "hero") {
			List<ActorDummy> list	= HeroManager.GetInstance().mList;
			for (int i = 0,max = list.Count; i < max; i++) {
				ActorDummy hero	= list[i];
				if (hero.mData.mID == id) {
					return hero.mData;
				}
			}

		} else if (str == "monster") {
			List<ActorDummy> list	= MonsterManager.GetInstance().mList;
			for (int i = 0,max = list.Count; i < max; i++) {
				ActorDummy hero	= list[i];
				if (hero.mData.mID == id) {
					return hero.mData;
				}
			}
		}

		return null;
	}

	private void setHP() {
	
		JObject data				= JsonConvert.DeserializeObject(param) as JObject;
		int id						= data["id"].ToObject<int>();
		int val						= data["val"].ToObject<int>();

		// Here evt names the actor list, not a scene object; an unknown actor is skipped and the
		// sequence still advances.
		ActorData heroData			= getActorData(evt,id);
		if (heroData != null) {
			heroData.SetHp(val);
			heroData.notify(0, null);
		}

		runNextAction();

	}

	private void setMP() {
		
		JObject data				= JsonConvert.DeserializeObject(param) as JObject;
		int id						= data["id"].ToObject<int>();
		int val						= data["val"].ToObject<int>();
		
		ActorData heroData			= getActorData(evt,id);
		if (heroData != null) {
			heroData.SetMp(val);
			heroData.notify(0, null);
		}
		
		runNextAction();

	}

	private void enableAnimation() {
		JObject data			= JsonConvert.DeserializeObject(param) as JObject;
		GameObject obj			= GameObject.Find(evt);
		bool enable				= data["enable"].ToObject<bool>();
		
		Animator animator		= obj.GetComponent<Animator>();
		// Setting enable to false freezes the model in its current pose.
		animator.enabled 		= enable;
		
		runNextAction();
	}

}
