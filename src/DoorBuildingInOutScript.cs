/*
 * Door trigger that reacts only to the player's Box collider. A final-scene door saves, hides the
 * player and the touch controls, and loads sceneNumberToJump. Other doors move the player between
 * pointIn and pointOut, flipping isIn.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DoorBuildingInOutScript : MonoBehaviour {
	public Transform pointIn;
	public Transform pointOut;
	public bool isIn;
	public bool isFinalSceneDoor;
	public int sceneNumberToJump;
	public int levelNumberToJump = 1;
	public GameControllerScript controlScript;

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player" && other.ToString().Contains("Box")) {
			GetComponent<AudioSource>().Play();
			if (isFinalSceneDoor) { //if door outside and need leave game
				controlScript.SaveGame(true);
				other.gameObject.SetActive(false);
				GameObject.Find("EasyTouchControlsCanvas").SetActive(false);
				// Index 1 is the second MeshRenderer found in the door's own hierarchy.
				GetComponentsInChildren<MeshRenderer>()[1].enabled = false;

				SceneManager.LoadScene(sceneNumberToJump);
			} else  if (isIn) {
				isIn = false;
				other.gameObject.transform.position = pointOut.position;
			} else {
				isIn = true;
				other.gameObject.transform.position = pointIn.position;
			}
		}
	}
}
