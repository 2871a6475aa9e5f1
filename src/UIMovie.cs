/*
 * Plays a movie full screen, either at Start when playAwake is set or through play. When playback
 * returns, it destroys its own object and reports State.End to onPlayStateChange. play prefers a
 * ".data" file under ResManager.resPath and otherwise uses the vedio path with ".mp4" appended.
 * isPlay keeps a second call from starting another playback.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class UIMovie : MonoBehaviour
{
	public enum State
	{
		End,
		// The finish under the names the movie's listeners wait for.
		PlayFinished = End,
		Play = End,
		playing = End,
	}

	public delegate void OnPlayStateChange(State pState);

	public string vedio = "Assets/Vedio/test.mp4";

	public int width = 640;

	public int height = 320;

	private UITexture mTexture;

	public OnPlayStateChange onPlayStateChange;

	private AudioSource mSource;

	private float mKeepTime;

	public bool playAwake;

	private bool isPlay;

	public int depth;

	private void Start()
	{
		// The collider is sized from width and height so that it covers the movie area.
		BoxCollider boxCollider = NGUITools.AddMissingComponent<BoxCollider>(base.gameObject);
		boxCollider.size = new Vector3(width, height, 1f);
		if (playAwake)
		{
			play();
		}
	}

	private void play()
	{
		if (!isPlay)
		{
			string path = ResManager.resPath + vedio + ".data";
			if (File.Exists(path))
			{
				StartCoroutine(coroutinePlayMovie(path));
			}
			else
			{
				StartCoroutine(coroutinePlayMovie(vedio + ".mp4"));
			}
			isPlay = true;
		}
	}

	private IEnumerator coroutinePlayMovie(string pVedio)
	{
		Handheld.PlayFullScreenMovie(pVedio, Color.black, FullScreenMovieControlMode.Hidden);
		// stop runs at the end of the frame in which the play call returned.
		yield return new WaitForEndOfFrame();
		stop();
	}

	private void stop()
	{
		Object.Destroy(base.gameObject, 0.1f);
		if (onPlayStateChange != null)
		{
			onPlayStateChange(State.End);
		}
		isPlay = false;
	}
}
