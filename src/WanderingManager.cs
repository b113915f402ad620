/*
 * Sends a random wandering point's position to the target's setNewWanderPos handler, if present.
 */
using UnityEngine;

public class WanderingManager : MonoBehaviour 
{
	public Transform[] wanderingPoints;

	void getNewPos (GameObject target) 
	{
		target.SendMessage ("setNewWanderPos", wanderingPoints [Random.Range (0, wanderingPoints.Length)].position, SendMessageOptions.DontRequireReceiver);
	}
}
