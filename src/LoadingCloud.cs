using UnityEngine;

public class LoadingCloud : MonoBehaviour {
	public float speed;
	public LoadingCloudBorn born;
	// Update is called once per frame
	void Update () {
		transform.Translate(0,0,Time.deltaTime*speed);
		// Past z -320 the cloud frees its spawner slot before it is destroyed.
		if(transform.localPosition.z<=-320) {
			born.notifyDead();
			DestroyObject(gameObject);
		}
	}
}
