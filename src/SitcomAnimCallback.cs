/*
 * Receives animation events on a sitcom object and plays table effects from it toward the objects
 * in target. OnCreateEffect ignores id 0 and any effect whose FightObjectType is not 1. Effect
 * arrive and stop events are routed to handlers that have empty bodies.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using ElviTix.TableUtility;

public class SitcomAnimCallback : MonoBehaviour {
	
	/// <summary>
	/// Objects the effect is played toward; empty by default.
	/// </summary>
	public GameObject[] target= new GameObject[0];

	public void OnCreateEffect(int id) {
		if (id == 0)
			return;
		TableEffect effect = TableManager.GetInstance().GetDataByKey(typeof(TableEffect), id) as TableEffect;
		if (effect.FightObjectType != 1)
			return;
		EffectManager.Instance.play(id, gameObject, target, OnEffectCallBack);
	}

	public void OnHitEvent() {
	}

	public void OnPerpareEnd() {
	}

	public void UpdateTarget () {
	}

	private void MoveForward(float distance) {
	}

	private void MoveBackward(float distance) {
	}

	void OnEffectCallBack(Effect.EventType e, Effect effect, GameObject gameObject) {
		switch (e) {
		case Effect.EventType.Arrive:
			OnEffectArriveCallBack(gameObject);
			break;
		case Effect.EventType.Stop:
			OnEffectStopCallBack(effect);
			break;
		}
	}
	void OnEffectStopCallBack(Effect effect) {
	}

	void OnEffectArriveCallBack (GameObject target) {

	}

	private void OnBreakEvent(int breakTime){

	}


}
