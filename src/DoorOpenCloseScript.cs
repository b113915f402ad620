using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Swings a door between closed and 60 degrees about the local Z axis, with X fixed at 270.
/// </summary>
public class DoorOpenCloseScript : MonoBehaviour {

	public static bool doorStatus;

    /// <summary>
    /// This field is never assigned, so the closed angle is 0.
    /// </summary>
    private float doorCloseAngle;
	private float doorOpenAngle = 60f;
	private float doorAnimSpeed = 6f;
	private int doorMove;
    public static bool isOpenning = true;

	// Update is called once per frame
	void Update () 
	{
		
	}

	public void OpenDoor()
	{
		
		isOpenning = true;
		doorStatus = false;



		StartCoroutine (moveDoor (Quaternion.Euler(270, 0, doorOpenAngle)));

	}

	public void CloseDoor()
	{
		
		
		isOpenning = false;
		doorStatus = true;
		

			StartCoroutine (moveDoor (Quaternion.Euler(270, 0, doorCloseAngle)));
		

		
	}

	public IEnumerator moveDoor(Quaternion dest)
	{
		int move = ++doorMove;
		// Slerp with a factor of deltaTime times 6 covers a fraction of the remaining angle each
		// frame, about 10% at 60 fps. The loop ends when Angle reports 0, or when a newer
		// OpenDoor or CloseDoor has taken the door over.
		while (Quaternion.Angle (transform.localRotation, dest) > 0)
		{
			if (move != doorMove)
				yield break;
			transform.localRotation = Quaternion.Slerp (transform.localRotation, dest, Time.deltaTime * doorAnimSpeed);


			yield return null;
		}

		// The status is flipped after the move, so the values set in OpenDoor and CloseDoor are
		// reversed here.
		doorStatus = !doorStatus;
		yield return null;
	}
}
