/*
 * Makes looping ground from three copies of one plane. The first plane with nonzero speed measures
 * its depth, clones itself one length ahead and one behind, and fills LoadingItem's grid and
 * speed. Every plane then moves along z and, past initpos, jumps one length beyond the frontmost
 * plane, next, and becomes it.
 */
using UnityEngine;

public class LoadingPlane : MonoBehaviour {
	private static float initpos=0;
	public float speed;
	private static float length;
	private static Transform next;
	private static bool isFirst=true;
	// Use this for initialization
	void Awake () {
		if(!isFirst || speed==0) {
			return;
		}
		// Cleared before cloning, so the clones' own Awake calls return at once.
		isFirst=false;
		Vector3 curplane=transform.localPosition;
		length=gameObject.renderer.bounds.size.z;
		GameObject gobj=(GameObject)GameObject.Instantiate(gameObject);
		gobj.transform.localPosition=new Vector3(curplane.x,curplane.y,curplane.z+length);
		next=gobj.transform;
		gobj=(GameObject)GameObject.Instantiate(gameObject);
		gobj.transform.localPosition=new Vector3(curplane.x,curplane.y,curplane.z-length);
		// With a length of 100 and this plane at z 0: clones at 100 and -100, initpos -200, and
		// the item grid centred on z 100 with steps of 30.
		initpos=curplane.z-2*length;
		curplane.z+=length;
		float itemlen=0.3f*length;
		//按顺序上中下列的坐标
		LoadingItem.LeftFrame[0]=new Vector2(curplane.x-itemlen,curplane.z-itemlen);
		LoadingItem.LeftFrame[1]=new Vector2(curplane.x,curplane.z-itemlen);
		LoadingItem.LeftFrame[2]=new Vector2(curplane.x+itemlen,curplane.z-itemlen);
		LoadingItem.LeftFrame[3]=new Vector2(curplane.x-itemlen,curplane.z);
		LoadingItem.LeftFrame[4]=new Vector2(curplane.x,curplane.z);
		LoadingItem.LeftFrame[5]=new Vector2(curplane.x+itemlen,curplane.z);
		LoadingItem.LeftFrame[6]=new Vector2(curplane.x-itemlen,curplane.z+itemlen);
		LoadingItem.LeftFrame[7]=new Vector2(curplane.x,curplane.z+itemlen);
		LoadingItem.LeftFrame[8]=new Vector2(curplane.x+itemlen,curplane.z+itemlen);
		LoadingItem.speed=speed;//根据土地移动速度而定
	}
	
	/// <summary>
	/// Resets the shared statics so a later first plane rebuilds the ground.
	/// </summary>
	void OnDestroy() {
		next=null;
		isFirst=true;
	}
	// Update is called once per frame
	void Update () {
		transform.Translate(0,0,Time.deltaTime*speed);
	}
	void LateUpdate() {
		if(transform.localPosition.z<=initpos) {
			Vector3 curplane=next.transform.localPosition;
			transform.localPosition=new Vector3(curplane.x,curplane.y,curplane.z+length);
			next=transform;
		}
	}
}
