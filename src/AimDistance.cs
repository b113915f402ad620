/*
 * Bundles a 3D position, a distance and two flags, one for car and one for police, into a single
 * value object.
 */
using UnityEngine;

public class AimDistance
{
	public Vector3 position3d = new Vector3 (0f, 0f, 0f);
    public float distance = -1f;
    public bool isCar = false;
    public bool isPolice = false;

	public AimDistance (Vector3 pos3d, float dist, bool isC, bool isPol)
	{
			position3d = pos3d;
			distance = dist;
		isCar = isC;
		isPolice = isPol;
	}

	/// <summary>
	/// Leaves both flags false and sets distance to -1.
	/// </summary>
	public AimDistance ()
	{
			position3d = new Vector3 (0f, 0f, 0f);
			distance = -1;
	}
}
