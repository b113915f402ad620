// Stand-in for the touch joystick asset (ETCJoystick): a component holding the fields the code sets. In a scene its
// move event calls PlayerScript.MovingByJoyStick; the host calls that directly.
using UnityEngine;

public class ETCJoystick : MonoBehaviour
{
	public bool activated = true;
	public float tmSpeed;
	public float tmAdditionnalRotation;
	public float followDistance;
	public float followHeight;
	public bool enableWallDetection;
}
