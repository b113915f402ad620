/*
 * Drives one zombie. Every 0.1 s, Update measures the distance to the object named "MainPlayer"
 * and chooses attack, walk or idle, swaps between the low- and high-poly meshes, and either
 * disables the zombie or moves it to a new spawn point when it is far away. Hits come through
 * OnTriggerEnter (a player bullet or jab) and AccidentByCar, which start coroutines that knock the
 * zombie back, stun it or kill it. TakeDead later respawns it through ReLaunchZombie, using a
 * point supplied by ZombieZoneScript. The flags isWalk, isAttack, isIdle, isByDamage and isDead
 * gate one another, and static fields are shared with ZombieZoneScript and PlayerScript.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ZombieScript : MonoBehaviour {
	#region Fields

	//animator
	private Animator anim;

	//for start move to player
	private UnityEngine.NavMeshAgent nav;

	//destination destinationplayer
	private Transform destinationPlayer;
	//boolean walk
	private bool isWalk;

	//boolean attack
	private bool isAttack;
	//boolean idle
	private bool isIdle;

	//collider for jab of player
	private SphereCollider jabSphereCollider;

	//collider body for test bullet destroying
	private BoxCollider bodyBoxCollider;

	/// <summary>
	/// Set to the first ParticleSystem found on this object or its children; stopped in Start and
	/// played on each hit.
	/// </summary>
	private ParticleSystem bloodParticleSystem;

	/// <summary>
	/// Set on a kill; blocks walk, idle and attack changes until TakeDead's respawn clears it.
	/// </summary>
	public bool isDead;

	private AudioSource strikeAudio;
	private AudioSource walkAudio;
	private AudioSource attackAudio;

	/// <summary>
	/// While true, Update does nothing; it is cleared by StartWalkWithDelay or by taking a jab.
	/// </summary>
	public bool isWaitingBeforeMove;

	public int MissionNumber;

	public int currentHealth=100;

	/// <summary>
	/// Update compares the distance to the player against these thresholds: below 3 attack, below
	/// 50 walk, otherwise idle. Below 10 the high-poly mesh is shown, and at 60 or more a relaunch
	/// becomes possible.
	/// </summary>
	public float distanceStartWalk=50.0f;
	public float distanceStartHighMesh=10.0f;   
	     
	public float distanceStartAttack=3.0f;
	public float distanceStartRelaunch=60.0f;
	
	/// <summary>
	/// Starts true, so the low-poly mesh shows first; while low-poly, the walk, idle and attack
	/// animation triggers are skipped.
	/// </summary>
	bool isNowLowPoly=true;
	/// <summary>
	/// Shared count of enabled zombies, kept by OnEnable and OnDisable.
	/// </summary>
	public static int _CurrentZombieCount=0;
	public bool CanBeRelaunched=true;

	public ZombieScript[] bandList;


	/// <summary>
	/// Overwritten in Start with the inspector health and restored on respawn.
	/// </summary>
	int starthealth=100;


	/// <summary>
	/// Replaced in Start by the agent's configured speed; used only while walking with the
	/// high-poly mesh.
	/// </summary>
	float startSpeed=1.1f;

	/// <summary>
	/// 0 fires the trigger "Walk"; any other value n fires "Walk" followed by n, so 2 gives
	/// "Walk2".
	/// </summary>
	public int walkTypeAnimation;

	public GameObject highPolyMesh;

	public GameObject lowPolyMesh;

	public int speedForLowPolyMesh=4;

	public ZombieZoneScript zoneScript;

	/// <summary>
	/// Compared with ZombieZoneScript.HashCurrentZoneCollider to tell whether the player is inside
	/// this zombie's zone.
	/// </summary>
	[HideInInspector]
	public float hashZoneCollider;

	/// <summary>
	/// Set when the zombie starts walking; on re-entry, the zone moves only zombies with this flag
	/// to a fresh point.
	/// </summary>
	[HideInInspector]
	public bool isStartPositionChanged;
	#endregion

	
	#region Methods
	// Use this for initialization
	void Start () {

		hashZoneCollider=zoneScript.gameObject.GetHashCode();

		starthealth=currentHealth;

		nav = GetComponent<UnityEngine.NavMeshAgent>();
		startSpeed=nav.speed;

		if(isNowLowPoly)
		{
			lowPolyMesh.SetActive(true);
			highPolyMesh.SetActive(false);
		}
		else
		{
			highPolyMesh.SetActive(true);
			lowPolyMesh.SetActive(false);
		}

		isIdle = true;
		anim = GetComponent<Animator>();
		
		// The player is found by exact object name, and Update reads its position every tick, so
		// that object must exist.
		destinationPlayer = GameObject.Find("MainPlayer").transform;
		

		bodyBoxCollider=GetComponent<BoxCollider>();
		bodyBoxCollider.enabled=true;


		// Needs at least one ParticleSystem on this object or below it.
		bloodParticleSystem=GetComponentsInChildren<ParticleSystem>()[0];
		bloodParticleSystem.Stop();

		if(GetComponent<SphereCollider>())
		{
			jabSphereCollider=GetComponent<SphereCollider>();
		


			// The jab sphere stays off except during the 0.1 s strike window in SetAttack.
			jabSphereCollider.enabled=false;
		}
		

		// Needs at least three AudioSources, taken by order: 0 walk, 1 strike, 2 attack.
		walkAudio=GetComponents<AudioSource>()[0];
		strikeAudio=GetComponents<AudioSource>()[1];
		attackAudio=GetComponents<AudioSource>()[2];

	}

	float time;
	float time1;

	float distance;

	RaycastHit hitInfo;

	float mainPlayerLastPosition;
	float mainPlayerCurrentPosition;
	/// <summary>
	/// True during a jab knockback or car stun; it pauses the decision pass, SetIdle and SetAttack.
	/// </summary>
	bool isByDamage;

	// Update is called once per frame
	void Update () {

		if(isWaitingBeforeMove)
			return;



		// Once the player is dead, the agent is switched off and nothing else runs.
		if(PlayerScript._IsDead)
		{

			nav.enabled=false;

			return;
		}

		if(isDead)
		{
			// Fires "Dead" on every frame until layer 0 of the animator reaches the Dead state.
			if(!anim.GetCurrentAnimatorStateInfo(0).IsName("Dead"))
			{
				anim.SetTrigger("Dead");
			}
		}

		
	


		// While walking, the nav destination is refreshed at most every 0.1 s.
		if(!isDead&&isWalk && time+0.1f<Time.time)
		{

			nav.enabled=true;

			nav.destination = destinationPlayer.position;
			time = Time.time;
		}




		if(!isDead&&!isAttack&&!isByDamage && time1+0.1f<Time.time)
		{
			time1=Time.time;



			distance=Vector3.Distance(transform.position,destinationPlayer.position);

			// The sum x+z serves as a cheap movement signature; the zombie turns to face the
			// player only when it differs from the last pass and is nonzero.
			mainPlayerCurrentPosition=destinationPlayer.position.x+destinationPlayer.position.z;
			
			if(distance<distanceStartAttack)
			{
				// Re-entry is harmless, because SetAttack does nothing while isAttack is set.
				StartCoroutine(SetAttack());

				if(mainPlayerCurrentPosition!=mainPlayerLastPosition&&mainPlayerCurrentPosition!=0)
					transform.LookAt(destinationPlayer);


			}
			else if(distance<distanceStartWalk)
			{
				SetWalking();

			
			}
			else 
			{
				SetIdle();

				// When the player is in a different zone, the zombie disables itself; OnEnable
				// resets its flags later.
				if(ZombieZoneScript.HashCurrentZoneCollider!=hashZoneCollider)
				{
					gameObject.SetActive(false);
				}
				else
				if(distance>=distanceStartRelaunch && ZombieZoneScript._LastTimeLaunchZombieInZone+3.0f<Time.time
				   &&!gameObject.GetComponentInChildren<Renderer>().isVisible)
				{
					// A relaunch also needs 3 s since the zone's last relaunch and the first child
					// Renderer unseen by any camera; the stamp below spaces relaunches across all
					// zombies.
					ReLaunchZombie();

					ZombieZoneScript._LastTimeLaunchZombieInZone=Time.time;
				}
			}

		
			// Mesh swap. Clearing the three state flags lets the next SetWalking or SetIdle run
			// again on the new mesh; for example, a player at 8 units brings in the high-poly
			// mesh.
			if(distance <distanceStartHighMesh)
			{
				
					//start high mesh
					if(isNowLowPoly)
					{
						highPolyMesh.SetActive(true);
						lowPolyMesh.SetActive(false);

						isNowLowPoly=false;
						isWalk=false;
						isAttack=false;
						isIdle=false;
					}
			}
			else
			{
					//start low mesh
					if(!isNowLowPoly)
					{
						lowPolyMesh.SetActive(true);
						highPolyMesh.SetActive(false);
						isNowLowPoly=true;
						isWalk=false;
						isAttack=false;
						isIdle=false;
					}
				
			}

			mainPlayerLastPosition=mainPlayerCurrentPosition;


		}
		 
		 
	}

	/// <summary>
	/// Runs only on a transition. With the high-poly mesh it fires the walk trigger and uses
	/// startSpeed; with the low-poly mesh it only sets speedForLowPolyMesh. Resume undoes an
	/// earlier Stop.
	/// </summary>
	public void SetWalking()
	{ 
		if(!isDead&&!isWalk)
		{
			if(!isNowLowPoly)
			{
				if(walkTypeAnimation==0)
				anim.SetTrigger("Walk");
				else
					anim.SetTrigger("Walk"+walkTypeAnimation.ToString());
				nav.speed=startSpeed;
			}
			else
				nav.speed=speedForLowPolyMesh;


			walkAudio.Play();
			nav.Resume(); 
			
		
		isWalk = true;
		isAttack = false;
		isIdle=false;

			isStartPositionChanged=true;
		}
	}
	
	/// <summary>
	/// On first activation, OnEnable runs before Start, so anim and nav are still null; the anim
	/// check skips that call.
	/// </summary>
	public void SetIdle()
	{
		if(!isDead&&!isIdle && !isByDamage && anim!=null)
		{
			if(!isNowLowPoly)
				anim.SetTrigger("Idle");
			nav.Stop();
			
		 						
		
		isWalk = false;
		isAttack = false;
		isIdle = true;
		}
	}

	/// <summary>
	/// The attack runs about 1.1 s: animator speed 1.5, then after 0.05 s the trigger and sound,
	/// after 0.6 s the jab sphere on for 0.1 s, then 0.35 s of recovery. Damage or death skips the
	/// later steps, but the speed and flags are still reset, and isWalk is cleared so walking
	/// re-triggers.
	/// </summary>
	public IEnumerator SetAttack()
	{
		if(!isDead&&!isAttack && !isByDamage)
		{
			isAttack = true;

			anim.speed=1.5f;
			yield return new WaitForSeconds(0.05f);
			if(!isDead && !isByDamage)
			{

				if(!isNowLowPoly)
					anim.SetTrigger("Attack2");

				attackAudio.Play();

				yield return new WaitForSeconds(0.6f);
			}
			
			if(!isDead&&!isByDamage)
			{
				if(jabSphereCollider)
					jabSphereCollider.enabled = true;
				
				yield return new WaitForSeconds(0.1f);
				
				if(jabSphereCollider)
					jabSphereCollider.enabled = false;
				yield return new WaitForSeconds(0.35f);
			}
			anim.speed=1;
			isAttack = false;
			isWalk=false;

		}

	}
	//attack end
	
	//damage from player
	public IEnumerator TakeDamageFromJab(Transform transDamage)
	{
		if(isWaitingBeforeMove)
		{
			isWaitingBeforeMove=false;
		}

		isByDamage=true;

		if(!isDead && !isNowLowPoly)
			anim.SetTrigger("TakeJab");

		GetComponent<Rigidbody>().AddForce(transDamage.forward * 300f, ForceMode.Impulse);
		yield return new WaitForSeconds(1.5f);

		isByDamage=false;
		isIdle=false;

		yield return new WaitForSeconds(0.05f);

	}
	//on collider jab trigger
	void OnTriggerEnter(Collider other)
	{
		//if bullet player
		if(PlayerScript._IsJabStrikeShootNow&&!isDead && other.gameObject.tag=="BulletPlayer")
		{

			// Clearing the shared strike flag stops the same shot from also counting on other
			// zombies; health drops straight to 0.
			PlayerScript._IsJabStrikeShootNow=false;
			currentHealth=0;

			isDead=true;

			StartCoroutine(TakeDead(other.transform));

			
			bloodParticleSystem.Play();
		}
		else //if player
			if(!isDead && !isByDamage && other.gameObject.tag=="Player")
			{

				// The player's jab is recognised by the collider's ToString text containing
				// "SphereCollider".
				if(PlayerScript._IsJabStrikeShootNow&& other.ToString().Contains("SphereCollider"))
				{
					//if jab strike player
					
					PlayerScript._IsJabStrikeShootNow=false;
					
					// Damage is 35 × (weapon state + 1): state 0 deals 35, so 100 health goes 65,
					// 30, -5 and the third jab kills.
					currentHealth-=35*(PlayerScript._WeaponState+1);
					other.transform.LookAt(transform);
					
					strikeAudio.Play();
					bloodParticleSystem.Play();
					
					if(currentHealth>0)
					{
						//if health > 0 
						
						StartCoroutine(TakeDamageFromJab(other.transform));
					}
					else
					{
						//dead
						
						isDead = true;
						StartCoroutine(TakeDead(other.transform));
						
						
						
						
					}
				}
				else
					//if touch collider player
					if(!PlayerScript._IsTightToRun&&!PlayerScript._IsJabStrikeShootNow && other.ToString().Contains("CapsuleCollider")
					   && Vector3.Distance(transform.position,destinationPlayer.position)
					   <1.56)
					{
						//tight to run
						
						PlayerScript._IsTightToRun=true;
					}
				
			}
	}

	//dead zombie
	public IEnumerator TakeDead(Transform transDamage)
	{

		isDead=true;

		// Knockback from the source's forward direction is 300 at weapon state 0 and 350 at state
		// 1; there is none at 2 or above, or for a null source such as a car.
		ZombieZoneScript._ZombieKilledInZoneCount++;

		if(transDamage!=null)
		{
			if(PlayerScript._WeaponState==0)
			{

				GetComponent<Rigidbody>().AddForce(transDamage.forward*300, ForceMode.Impulse);
			}
			else if(PlayerScript._WeaponState==1)
			{

				GetComponent<Rigidbody>().AddForce(transDamage.forward*350, ForceMode.Impulse);
			}
			else if(PlayerScript._WeaponState>=2)
			{

			}
		}


		// The agent can already be disabled, for instance after the player died, so Stop is called
		// only while it is active.
		if(nav && nav.isActiveAndEnabled)
			nav.Stop();

		if(!isNowLowPoly)
		{
			anim.SetTrigger("Dead");
		}
		else
		{
			// A low-poly zombie switches to the high-poly mesh before the Dead trigger.
			lowPolyMesh.SetActive(false);
			highPolyMesh.SetActive(true);
			anim.SetTrigger("Dead");
		}


		yield return new WaitForSeconds(0.5f);

		// The body turns kinematic and loses its box collider, so it no longer reacts to hits
		// while lying dead.
		GetComponent<Rigidbody>().isKinematic=true;

		bodyBoxCollider.enabled=false;

		yield return new WaitForSeconds(5.0f);



		// Respawn restores low-poly, full health, physics and the collider. Because isWalk is set
		// to true, SetWalking's guard skips until a mesh swap or attack clears it.
		if(ReLaunchZombie())
		{
			
			isDead=false;
			isWalk=true;
			
			isIdle=false;
			isNowLowPoly=true;
			anim.SetTrigger("Idle");
			nav.enabled=true;
			nav.Resume();
			
			lowPolyMesh.SetActive(true);
			highPolyMesh.SetActive(false);

			currentHealth=starthealth;

			GetComponent<Rigidbody>().isKinematic=false;
			
			bodyBoxCollider.enabled=true;

		}
		else
			gameObject.SetActive(false);

	} 
	//dead zombie end


	//relaunch zombie
	bool ReLaunchZombie()
	{
		// Returns false when relaunch is disabled, there is no zone, or no zone point lies inside
		// the distance band from the player.
		if(CanBeRelaunched && zoneScript != null)
		{

			Transform t=zoneScript.GetPointForLaunchZombie(destinationPlayer.position);

			if(t!=null)
			{
			transform.position=t.position;
				return true;
			}

		}
		return false;
	}


	/// <summary>
	/// Only releases the wait flag; the actual walking starts on Update's next decision pass.
	/// </summary>
	public IEnumerator StartWalkWithDelay(float secDelay)
	{

		

		yield return new WaitForSeconds(secDelay);
		isWaitingBeforeMove=false;
		walkAudio.Play();
	
	}

	void OnEnable()
	{
		isWalk = false;
		isAttack = false;
		isIdle = false;
		SetIdle();

		// Every enable, including a respawn or zone re-entry, adds one, and OnDisable takes one
		// away.
		_CurrentZombieCount++;

	}

	void OnDisable()
	{
		_CurrentZombieCount--;
	}
	#endregion
	
	/// <summary>
	/// Health is only checked once the stun in RestartAfterAccidentByCar ends.
	/// </summary>
	public void AccidentByCar(int damage)
	{
		currentHealth-=damage;

		StartCoroutine(RestartAfterAccidentByCar());
	}



	/// <summary>
	/// The stun lasts 4 s (0.25 + 3.25 + 0.5) with the body collider off. Below zero health it dies
	/// through TakeDead(null); otherwise it returns to Idle.
	/// </summary>
	public IEnumerator RestartAfterAccidentByCar()
	{
		isByDamage=true;
		nav.Stop();
		GetComponent<BoxCollider>().enabled=false;
		attackAudio.Play();
		anim.SetTrigger("Slip");

		yield return new WaitForSeconds(0.25f);
		attackAudio.Stop();
		yield return new WaitForSeconds(3.25f);
		yield return new WaitForSeconds(0.5f);
		GetComponent<BoxCollider>().enabled=true;
		isByDamage=false;

		if(currentHealth<0)
		{
			StartCoroutine(TakeDead(null));
		}
		else
		{
			anim.SetTrigger("Idle");
		}
	}
}
