using UnityEngine;

/// <summary>
/// Keeps up to maxCount clouds alive, spawning at most one per frame while below it; each cloud
/// calls notifyDead before destroying itself, which frees room.
/// </summary>
public class LoadingCloudBorn : MonoBehaviour {

	public GameObject cloud;
	private int curCount;
	public int maxCount=5;
	public float minSpeed=-15;
	public float maxSpeed=-25;
	// Update is called once per frame
	void Update () {
		if(curCount < maxCount) {
			born();
		}
	}
	public void notifyDead() {
		curCount--;
	}
	void born() {
		GameObject gobj=(GameObject)GameObject.Instantiate(cloud);
		LoadingCloud lc=gobj.AddComponent<LoadingCloud>();
		lc.born=this;
		lc.speed=GRandom.rand(minSpeed,maxSpeed);
		lc.transform.localRotation=Quaternion.AngleAxis(GRandom.rand(0,360),Vector3.forward);
		Vector3 basePos=transform.position;
		// Offsets x and z around the spawner by GRandom.rand(-20,20).
		lc.transform.localPosition=new Vector3(basePos.x+GRandom.rand(-20,20),basePos.y,basePos.z+GRandom.rand(-20,20));
		curCount++;
	}
}
