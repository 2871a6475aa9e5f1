using UnityEngine;

/// <summary>
/// Marks a point in the editor's scene view with a small cross, for views that show where their
/// items will stand.
/// </summary>
public static class GizmosUtil
{
	public static void MarkInScene(Vector3 position, float size = 5f, float depth = 0f)
	{
		Vector3 center = position + new Vector3(0f, 0f, depth);
		Gizmos.DrawLine(center - new Vector3(size, 0f, 0f), center + new Vector3(size, 0f, 0f));
		Gizmos.DrawLine(center - new Vector3(0f, size, 0f), center + new Vector3(0f, size, 0f));
	}
}
