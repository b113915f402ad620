/*
 * Destroys its game object lifeTime seconds after Start runs.
 */
using UnityEngine;

public class autoKill: MonoBehaviour {
	public float lifeTime=0.5f;
	
	void Start () {
		Destroy(gameObject,lifeTime);
	}
}
