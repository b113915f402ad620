using UnityEngine;
using System.Collections;

/// <summary>
/// The officer in the houses. The talks of GameControllerScript put him at his first or second place
/// (inPoints) before the camera looks at him, set the triggers of his anim and show or hide what he holds.
/// </summary>
public class UrbanPoliceScript : MonoBehaviour {

	public Animator anim;
	public GameObject briefCase;
	public GameObject pistol;
	public GameObject baseballBat;
	public Transform[] inPoints;//Места офицера в доме

	public void SetInPoint0(){
		SetInPoint (0);
	}

	public void SetInPoint1(){
		SetInPoint (1);
	}

	void SetInPoint(int n){
		transform.position = inPoints [n].position;
		transform.rotation = inPoints [n].rotation;
	}
}
