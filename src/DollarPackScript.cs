using UnityEngine;
using System.Collections;

public class DollarPackScript : MonoBehaviour {
	public GameControllerScript gameScript;
	public int nextWayPoint;
	public int moneyQuantity = 100;
	public bool needRotate = true;
	public WalkingGangsterScript[] _needKillGangsters;

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player" && ! PlayerScript._IsCarControll) {
			// The pack can be taken only after every listed gangster is dead (one whose body was
			// cleared is switched off); an empty or null list sets no condition.
			if (_needKillGangsters != null && _needKillGangsters.GetLength(0) > 0) {
				foreach (WalkingGangsterScript gg in _needKillGangsters) {
					if (! gg.isDead && gg.gameObject.activeSelf) {
						return;
					}
				}
			}
			StartCoroutine(TakeMoney(other));
		}

	}

	private void Update() {
		if (needRotate) {
			transform.Rotate(0, 3f, 0);
		}
	}

	public IEnumerator TakeMoney(Collider other) {
		// Money is paid 0.5 seconds after touching, then the pack hides and the next waypoint is
		// set if a controller is given.
		yield return new WaitForSeconds(.5f);
		PlayerScript playerScript = other.gameObject.GetComponent<PlayerScript>();
		playerScript.UpdateTextMoney(moneyQuantity, true);
		this.gameObject.SetActive(false);
		if (gameScript != null) {
			gameScript.SetNextWayPoint(nextWayPoint);
		}
	}
}
