/*
 * Holds a TaskReward reference on a GameObject and has no behaviour of its own.
 */
using UnityEngine;

public class ItemPoolTaskReward : MonoBehaviour {
	public TaskReward taskRew;

}
