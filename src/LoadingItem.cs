/*
 * Moves a scenery item along z at the shared speed LoadingPlane sets; past resetPos it jumps to a
 * random LeftFrame point with a random yaw.
 */
using UnityEngine;

public class LoadingItem : MonoBehaviour {
	public static float speed=0;
	public static Vector2[] LeftFrame=new Vector2[9];
	public float resetPos=-320;
	// Update is called once per frame
	void Update () {
		transform.localPosition+=new Vector3(0,0,Time.deltaTime*speed);
		if(transform.localPosition.z<=resetPos) {
			Vector2 pos=LeftFrame[GRandom.rand(0,8)];
			transform.localPosition=new Vector3(pos.x,transform.localPosition.y,pos.y);
			transform.localRotation=Quaternion.AngleAxis(GRandom.rand(0,360),Vector3.up);
		}
	}
}
