/*
 * Counts tween completions down from loopTimes; when the count drops below 1, it calls onComplete
 * with param and removes itself.
 */
using UnityEngine;

public class SitcomTweenCallback : MonoBehaviour {

	public int loopTimes = 1;
	public delegate void OnComplete(object param);
	public OnComplete onComplete = null;
	public object param = null;

	public void onTweenComplete()
	{
		// With loopTimes 2, the callback fires on the second call.
		if (--loopTimes < 1)
		{
			if (onComplete != null)
			{
				onComplete(param);
			}
			Destroy(this);
		}
	}
}
