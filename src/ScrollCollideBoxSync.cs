/*
 * Keeps a moving object's BoxCollider fixed in place within the parent by offsetting its center
 * against the transform's local position.
 */
using UnityEngine;

public class ScrollCollideBoxSync : MonoBehaviour
{
	private void Start()
	{
		this.collider = base.GetComponent<BoxCollider>();
		if (this.collider)
		{
			this.offset = this.collider.center + base.transform.localPosition;
		}
	}

	private void Update()
	{
		if (this.collider)
		{
			// For example, a center of 0 at position 10 gives an offset of 10; once the position
			// reaches 30 the center becomes -20, so center plus position stays 10.
			this.collider.center = -1f * base.transform.localPosition + this.offset;
		}
	}

	private new BoxCollider collider;

	private Vector3 offset;
}
