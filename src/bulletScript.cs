/*
 * Moves a projectile forward by Speed each frame and raycasts along the segment it just travelled,
 * so hits between frames are caught. A hit on anything not tagged as the player damages enemies,
 * pushes rigidbodies, spawns hitEffect and destroys the bullet; otherwise the bullet expires after
 * time seconds.
 */
using UnityEngine;

public class bulletScript: MonoBehaviour {
	public float Speed=10f;
	public float time=10f;
	public float impactForce=10f;
	public float damage=30.25f;
	public string EnemyTag="Zombie";
	public string playerTag="Player";
	public Transform hitEffect;
	public LayerMask layers;
	
	private Vector3 StartPoint;
	private Vector3 NextPoint;
	
	void Awake (){
		
		Destroy(gameObject,time);
		StartPoint=transform.position; 
		NextPoint=transform.position;
		
	}
	
	void Update () {
		NextPoint+=transform.forward*Speed*Time.deltaTime;
		float distance=Vector3.Distance(StartPoint,NextPoint);
		RaycastHit hit;
		// The distance check skips the raycast on frames with no movement, such as when deltaTime
		// is 0.
		if(distance > 0 && Physics.Raycast(StartPoint,transform.forward, out hit, distance,layers)){
			// Player-tagged hits are ignored and the bullet keeps flying.
			if(hit.collider.tag != playerTag){
				
				if(hit.collider.tag==EnemyTag){
					hit.collider.SendMessage("Damage",damage,SendMessageOptions.DontRequireReceiver);
				}
				if(hit.rigidbody!=null){
					hit.rigidbody.AddForce(transform.forward*impactForce, ForceMode.Impulse);
				}
				Instantiate(hitEffect,hit.point, Quaternion.FromToRotation(Vector3.up,hit.normal));
				Destroy(gameObject);
			}
			
		}
		transform.position=NextPoint; //move to next position
		StartPoint=NextPoint;
	}
}
