// Stands in for the MobileMovieTexture plug-in (video playback): no video is decoded; a movie "plays" for no
// time and reports that it has finished on the next frame.
using UnityEngine;

public partial class MobileMovieTexture : MonoBehaviour
{
	public delegate void OnFinished(MobileMovieTexture sender);

	public string path;
	public bool isSmLocalPath;
	public bool loop = false;
	public bool playAutomatically = true;
	public event OnFinished onFinished;

	bool mPlaying;

	public bool playing { get { return mPlaying; } }
	public bool pause { get; set; }
	public double playPosition { get; set; }
	public float curTime { get { return (float)playPosition; } }
	public double duration { get { return 0; } }

	public void Play() { mPlaying = true; playPosition = 0; }
	public void Stop() { mPlaying = false; }

	void Update()
	{
		if (!mPlaying || pause) return;
		if (loop) return;
		mPlaying = false;
		if (onFinished != null) onFinished(this);
	}
}

public partial class MobileMovieManager : MonoBehaviour { }
