/*
 * Deactivates this object when it enters any collider on the Building layer.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		if(other.gameObject.layer==LayerMask.NameToLayer("Building"))
		{
			gameObject.SetActive(false);
		}
	}
}
