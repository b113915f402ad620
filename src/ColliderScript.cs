/*
 * Trigger that switches on objectStart and objectListStart the first time a Player-tagged collider
 * enters. If canBeDisenabled is set, it switches them off on exit and rearms.
 */
using UnityEngine;

public class ColliderScript : MonoBehaviour {
	//need solid Collider object on scene

	private bool isTriggered = false;
	public GameObject objectStart;
	public GameObject[] objectListStart;
	public GameObject[] objectListOff;
	public bool canBeDisenabled;

	void OnTriggerEnter(Collider other) {
		if (! isTriggered) {
			if (other.gameObject.tag == "Player") {
				if (objectStart != null) {
					objectStart.SetActive(true);
				}
				if (objectListStart != null) {
					foreach (GameObject obj in objectListStart) {
						obj.SetActive (true);
					}
				}
				// Latch: further entries are ignored until an allowed exit clears it.
				isTriggered = true;
			}
		 }
	}

	void OnTriggerExit(Collider other) {
		if (canBeDisenabled && other.gameObject.tag == "Player") {
			if (objectStart != null) {
				objectStart.SetActive(false);
			}
			if (objectListStart != null) {
				foreach (GameObject obj in objectListStart) {
					obj.SetActive (false);
				}
			}
			isTriggered = false;
		}
	}
}
