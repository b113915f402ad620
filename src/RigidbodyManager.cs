using UnityEngine;

public class RigidbodyManager : MonoBehaviour 
{
	public Rigidbody[] Items;

	// Physics are desactivated in order get a better performance
	// Physics only are activate when the player collider is touching any 
	// physics object
	void Start () 
	{
		foreach (Rigidbody item in Items) 
		{
			item.isKinematic = true;
			item.detectCollisions = false;
			// Freezing everything together with kinematic mode keeps the props from moving until
			// ActivateR is called.
			item.constraints = RigidbodyConstraints.FreezeAll;
		}
	}
	
	/// <summary>
	/// Turns physics on for every listed item at once, not only the one touched.
	/// </summary>
	void ActivateR() 
	{
		foreach (Rigidbody item in Items) 
		{
			item.isKinematic = false;
			item.detectCollisions = true;
			item.constraints = RigidbodyConstraints.None;
		}
	}
}
