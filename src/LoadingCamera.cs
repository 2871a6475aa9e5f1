using UnityEngine;
public class LoadingCamera : MonoBehaviour {
	private Animation anim;
	// Use this for initialization
	void Start () {
		anim=gameObject.GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () {
		// Any key press plays the camera animation; Start must have cached it first.
		if(Input.anyKeyDown) {
			stop();
		}
	}
	public void stop() {
		anim.Play();
	}
}
