/*
 * Shows and hides particle effects as scripted steps. show plays effect id either on a named
 * target object or at a given position, and passes onEffectCallback to EffectManager so the
 * spawned object is named and tagged for a later hide to find by evt. show advances right after
 * requesting playback.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

// 效果
public class SitcomEffect : SitcomSystem.Action
{

	// 构造
	public SitcomEffect() : base() {
	}

	// 行动
	public override void runAction() {

		switch(action) {
			case "show"            : show();break;
			case "hide"            : hide();break;
		}

	}

	/// <summary>
	/// 显示.
	/// </summary>
	private void show () {

		JObject data			= JsonConvert.DeserializeObject(param) as JObject;
		int id					= data["id"].ToObject<int>();

		Quaternion rotation		= Quaternion.identity;
		if (data.Property("rotation") != null) {
			float[] ro			= GHelper.toFloatArray(data["rotation"].ToString());
			rotation			= Quaternion.Euler(ro[0], ro[1], ro[2]);
		}

		// 特效
		if (data.Property("target") != null) {

			// target特效
			string target		= data["target"].ToString();
			GameObject targetObject = GameObject.Find(target);
			EffectManager.instance.play(id,null,targetObject,onEffectCallback,rotation,0);

		} else {
			float[] po			= GHelper.toFloatArray(data["position"].ToString());
			EffectManager.instance.play(id,null,new Vector3(po[0],po[1],po[2]),onEffectCallback,rotation,0);
		}

		runNextAction();

	}

	// 播放结束
	private void onEffectCallback(Effect.EventType evt,Effect effect,GameObject parent) {

		// Only the Play event is handled, and every other event is ignored.
		if (evt != Effect.EventType.Play) {
			return;
		}

		effect.mGameObject.name		= this.evt;
		
		effect.mGameObject.tag		= "Sitcom";

		// An identity rotation leaves the effect's own placement untouched; any other rotation is
		// set as local rotation.
		Quaternion rotation			= Quaternion.Euler(effect.mRotation);
		if (rotation != Quaternion.identity) {
			effect.mGameObject.transform.localRotation 	= rotation;
		}		

	}

	/// <summary>
	/// 隐藏
	/// </summary>
	private void hide() {

		GameObject targetObject		= GameObject.Find(evt);
		// If the effect is not found there is nothing to hide, so the sequence simply advances.
		if (targetObject == null) {
			runNextAction();
			return;
		}

		FxController fx		= targetObject.GetComponent<FxController>();
		fx.mEffect.stop();

		runNextAction();

	}

}
