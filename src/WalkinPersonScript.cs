/*
 * Drives one pedestrian in Unity: it walks chains of waypoint lines with a NavMeshAgent, reacts to
 * the main player's distance by idling, squaring up, punching, fleeing or shooting, and takes
 * damage from player jabs, aimed gun shots and cars. Update samples distance every 0.15 s and
 * chooses an integer CurrentState. SetCurrentAnimation turns that state into animator triggers and
 * agent movement. Coroutines push the state to 5 or above while they run, which stops Update from
 * making new choices. State is shared through PlayerScript statics (weapon, stars, strike flags,
 * aim list) and this class's own statics. A death raises the player's stars and sets needRun so
 * nearby people flee.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class WalkinPersonScript : MonoBehaviour
{

	/// <summary>
	/// Starts at 1 because GetComponentsInChildren on a line object also returns the line's own
	/// transform at index 0, so the real waypoints are indexes 1 to Length-1.
	/// </summary>
	public int currentPoint = 1;
	public int currentHealth = 100;
	public bool canFight = true;
	public bool isMale = true;
	public float distanceStartHighMesh = 15f;

	private Animator anim;
	private NavMeshAgent nav;
	private Transform destinationPlayer;
	/// <summary>
	/// 0 idle, 1 walk, 2 run, 3 squared up or aiming, 5 busy in a jab or shot, 6 dead, 7 lying, 8
	/// hit, 777 standing up; Update only decides while this is below 5.
	/// </summary>
	private int CurrentState;
	private SphereCollider jabSphereCollider;
	private BoxCollider bodyBoxCollider;
	private ParticleSystem bloodParticleSystem;

	public GameObject[] lineList;
	private Transform[] points;
	
	public Transform[] pointsForEscape;
	public int currentLine = 0;
	public bool isPoliceMan = false;

	[HideInInspector]
	public int _ZoneNumber;
	[HideInInspector]
	public bool isInShootingZone = false;
	public GameObject moneyPack;

	private AudioSource strikeAudio;
	private AudioSource painAudio;
	private AudioSource pain2Audio;
	private AudioSource insultAudio;
	private AudioSource helpAudio;
	private AudioSource shootAudio;
	private AudioSource notMoveAudio;
	/// <summary>
	/// Shared by every person; RestartFromDead adds one per knockdown and resets it after the
	/// third.
	/// </summary>
	public static int _CountStrikedByHandMan = 0;
	public bool _IsRunAway = false;
	public GameObject highPolyMesh;
	public GameObject lowPolyMesh;
	private bool isNowLowPoly = false;

	/// <summary>
	/// Static, so one death (TakeDead) makes every person able to flee; each instance's Start
	/// clears it again for all of them.
	/// </summary>
	public static bool needRun = false;
	private float walkSpeed;
	public GameObject pistol;
	public GameObject bullet;
	public GameObject bulletPosition;
	public static bool _IsStartShootingTrigger = false;
	public static bool _IsStartCatch = false;
	public int bulletsMagCount = 0;
	public GameObject bulletMag;
	public GameObject pistolForTake;
	public GameObject batForTake;
	private bool isWallBeforeBullet;
	public bool isHaveBite = false;
	public bool isHavePistol = false;
	public bool isPistolReady = false;
	public bool isWaitingBeforeMove = false;
	public bool isReadyShoot = false;
	/// <summary>
	/// time limits animation refreshes to one per 0.08 s; time1 limits distance checks and state
	/// choice to one per 0.15 s.
	/// </summary>
	private float time;
	private float time1;
	public float distance;
	public float distanceStartShoot = 25f;
	/// <summary>
	/// An escape point must lie between these two distances from the player to be chosen.
	/// </summary>
	private static float distanceMinForEscape = 30f;
	private static float distanceMaxForEscapeh = 150f;
	private static float distanceStartRunAway = 10f;
	/// <summary>
	/// The player's x+z is used as a cheap movement check: the person only turns to face the player
	/// when the sum changed. A sum of exactly zero is skipped, for example a player at (3, 0, -3).
	/// </summary>
	private float mainPlayerLastPosition;
	private float mainPlayerCurrentPosition;
	private RaycastHit hitInfo;

	private int hashCollider;
	/// <summary>
	/// Overwritten in Start with the configured health and restored on revive.
	/// </summary>
	private int startHealth = 10;

	/// <summary>
	/// Direction along the current line: true counts waypoints up, false counts them down.
	/// </summary>
	private bool isFronGo = true;
	public bool isDead;
	private float lastTimeInsult = 0f;

	/// <summary>
	/// The aim entry this person last added to PlayerScript.AimCoordinateList; Update compares it
	/// with PlayerScript.AimCoordinate to know whether the player's shot picked this person.
	/// </summary>
	private AimDistance lastAimCoordinate = new AimDistance();

	void Start () {
		_IsRunAway = false;
		CurrentState = 1;
		needRun = false;
		startHealth = currentHealth;
		anim = GetComponent<Animator>();
		destinationPlayer = GameObject.Find("MainPlayer").transform;
		nav = GetComponent<NavMeshAgent>();
		// Base speed; running sets the agent to three times this value.
		walkSpeed = nav.speed;

		if (bulletMag != null && bulletsMagCount > 0) {
			bulletMag.SetActive(false);		
		}

		if (pistolForTake != null) {
			pistolForTake.SetActive(false);
		}

		if (batForTake != null) {
			batForTake.SetActive(false);
		}

		if (pistol != null) {
			pistol.SetActive(false);
		}

		// The jab sphere stays off and is enabled only during the hit window in SetJab.
		if (GetComponent<SphereCollider> ()) {
			jabSphereCollider = GetComponent<SphereCollider> ();
			jabSphereCollider.enabled = false;
		}

		if(lowPolyMesh != null){
			if(isNowLowPoly){
				lowPolyMesh.SetActive (true);
				highPolyMesh.SetActive (false);
			} else {
				highPolyMesh.SetActive (true);
				lowPolyMesh.SetActive (false);
			}
		}

		bodyBoxCollider = GetComponent<BoxCollider> ();
		bodyBoxCollider.enabled = true;

		// The first child particle system is used as the blood effect.
		if(GetComponentsInChildren<ParticleSystem> ().GetLength (0)>0){
			bloodParticleSystem = GetComponentsInChildren<ParticleSystem> ()[0];
			bloodParticleSystem.Stop ();
		}

		if (lineList [currentLine]) {
			points = lineList [currentLine].GetComponentsInChildren<Transform>();
		}

		if (moneyPack != null) {
			moneyPack.SetActive (false);
		}

		// AudioSources are taken by their order on the object. Index 0 is both strike and shot, 1
		// pain, 2 car pain, 3 insult. Index 4, the help call, is optional; a missing one is caught
		// and left null. Index 5 is read only for pistol holders.
		strikeAudio = GetComponents<AudioSource> ()[0];
		shootAudio = GetComponents<AudioSource> ()[0];
		painAudio = GetComponents<AudioSource> ()[1];
		pain2Audio = GetComponents<AudioSource> ()[2];
		insultAudio = GetComponents<AudioSource> ()[3];
		try{
			helpAudio = GetComponents<AudioSource> ()[4];
		}catch(Exception e){
			helpAudio = null;
		}
		if (isHavePistol) {
			notMoveAudio = GetComponents<AudioSource> ()[5];
		}
		SetCurrentAnimation ();
	}

	void Update() {

		// Once the player is dead, every person just idles.
		if (PlayerScript._IsDead) {
			CurrentState = 0;
			SetCurrentAnimation ();
			return;
		}

		if (time + 0.08f < Time.time) {
			SetCurrentAnimation ();
			time = Time.time;
		}

		// The branches check the distance from nearest to farthest. A melee fighter at 2.5 units
		// fails the 1.8 test and passes the 3.5 test, so it gets state 3.
		if (CurrentState < 5 && time1 + 0.15f < Time.time) {
			time1 = Time.time;
			time = Time.time;
			distance = Vector3.Distance (transform.position, destinationPlayer.position);
			mainPlayerCurrentPosition = destinationPlayer.position.x + destinationPlayer.position.z;

			if (canFight && !isHavePistol && distance < 1.8f && !isPoliceMan) {
				StartCoroutine (SetJab ());
				if (mainPlayerCurrentPosition != mainPlayerLastPosition && mainPlayerCurrentPosition != 0f) {
					transform.LookAt (destinationPlayer);
				}
			} else if (canFight && !isHavePistol && distance < 3.5f && !isPoliceMan) {
				CurrentState = 3;
				if (mainPlayerCurrentPosition != mainPlayerLastPosition && mainPlayerCurrentPosition != 0f) {
					transform.LookAt (destinationPlayer);
				}
			} else if (canFight && !isHavePistol && distance < 5f) {
				CurrentState = 0;
				if (mainPlayerCurrentPosition != mainPlayerLastPosition && mainPlayerCurrentPosition != 0f) {
					transform.LookAt (destinationPlayer);
				}
			} else if (canFight && !isHavePistol && _IsRunAway) {
				CurrentState = 2;
			} else if (canFight && !isHavePistol ) {
				CurrentState = 1;
			} else if (!canFight && !isHavePistol) {		
				if(distance < 1.5f && !_IsRunAway){
					CurrentState = 0;
					if (mainPlayerCurrentPosition != mainPlayerLastPosition && mainPlayerCurrentPosition != 0f) {
						transform.LookAt (destinationPlayer);
					}
				} else if (needRun && distance < distanceStartRunAway && pointsForEscape != null && !_IsRunAway) {
					Transform pointForEscape = GetPointForEscape (destinationPlayer.position);
					if (pointForEscape != null) {
						nav.destination = pointForEscape.position;
					}
					CurrentState = 2;
					_IsRunAway = true;
					if (helpAudio != null) {
						StartCoroutine (StartScreemHelp ());
					}
				} else if (_IsRunAway) {
						CurrentState = 2;
				} else {
					CurrentState = 1;
				}
			} else if (isHavePistol) {
				if (isReadyShoot) {
					// With the default distanceStartShoot of 25, the person shoots under about
					// 16.7 units and aims between 16.7 and 25. Beyond 25 it runs toward the
					// player, because state 2 retargets pistol holders to the player.
					if (distance < distanceStartShoot * 2f / 3f) {
						isWallBeforeBullet = false;
						// The check ray starts at the bullet and follows its forward direction. A
						// Building-layer hit blocks the shot, but only when the player is more
						// than 3 units away.
						if (distance > 3f && Physics.Raycast (bullet.transform.position, bullet.transform.forward, out hitInfo, distanceStartShoot) && hitInfo.collider.gameObject.layer == LayerMask.NameToLayer ("Building")) {
							isWallBeforeBullet = true;
						}
						if (!isWallBeforeBullet) {
							nav.Stop ();
							if (mainPlayerCurrentPosition != mainPlayerLastPosition && mainPlayerCurrentPosition != 0f) {
								transform.LookAt (destinationPlayer);
							}
							StartCoroutine (SetShoot ());
						} else if (_IsRunAway) {
							CurrentState = 2;
						} else {
							CurrentState = 1;
						}
					} else if (distance < distanceStartShoot) {
						CurrentState = 3;
						if (mainPlayerCurrentPosition != mainPlayerLastPosition && mainPlayerCurrentPosition != 0f) {
							transform.LookAt (destinationPlayer);
						}
					} else {
						CurrentState = 2;					
					}
				} else if (needRun && distance < distanceStartRunAway && pointsForEscape != null) {
					nav.destination = destinationPlayer.position;
					pistol.SetActive (true);
					_IsRunAway = true;
					isReadyShoot = true;
					CurrentState = 2;
				} else {
					CurrentState = 1;
				}
			}

			// Swaps between high and low mesh at distanceStartHighMesh; the isNowLowPoly flag
			// keeps SetActive from running again when nothing changed.
			if (lowPolyMesh != null) {
				if (distance < distanceStartHighMesh) {
					if (isNowLowPoly) {
						highPolyMesh.SetActive (true);
						lowPolyMesh.SetActive (false);
						isNowLowPoly = false;
					}
				} else {
					if (!isNowLowPoly) {
						lowPolyMesh.SetActive (true);
						highPolyMesh.SetActive (false);
						isNowLowPoly = true;
					}
				}
			}

			// A gun hit that targeted this person sets health to -300. Below -200, RestartFromDead
			// keeps the body down for 30 s instead of 6 s. Policemen skip TakeDead because
			// RestartFromDead hands them to PoliceWalkScript.
			if(PlayerScript._WeaponState>1 && PlayerScript._IsJabStrikeShootNow && PlayerScript.AimCoordinate.position3d == lastAimCoordinate.position3d && PlayerScript.AimCoordinate.distance>0f){
				PlayerScript._IsJabStrikeShootNow = false;
				currentHealth = -300;
				if (!isPoliceMan) {
					TakeDead ();
				}
				StartCoroutine (RestartFromDead ());
				if (PlayerScript._CurrentStar < 3) {
					PlayerScript._CurrentStar = 3;
					destinationPlayer.gameObject.GetComponent<PlayerScript> ().SetStars ();
				}
			}
			SetCurrentAnimation ();
			mainPlayerLastPosition = mainPlayerCurrentPosition;

			// Once needRun has been cleared, a fleeing person without a ready pistol stops and
			// idles.
			if (!needRun && _IsRunAway && !isReadyShoot) {
				_IsRunAway = false;
				CurrentState = 0;
			}

		}
	}

	void OnTriggerEnter(Collider other) {

		if (other.gameObject.tag == "PeopleWayPoint") {
			// The hash guard ignores repeated entries into the same waypoint collider, so a
			// waypoint is never counted twice in a row.
			if (other.GetHashCode () != hashCollider) {
				hashCollider = other.GetHashCode ();
				WayPointCarScript wayPoint = other.gameObject.GetComponent<WayPointCarScript> ();
				// A waypoint counts only if it belongs to the current line, its name contains the
				// target point's name, and the person is walking a route rather than fleeing.
				if (wayPoint && wayPoint.gameObject.transform.parent.gameObject.Equals (lineList [currentLine]) &&
					other.gameObject.name.Contains (points [currentPoint].name) && !wayPoint._IsEscapePoint && !_IsRunAway) {					
					if (isFronGo) {
						currentPoint = currentPoint + 1;
					} else {
						currentPoint = currentPoint - 1;
						if (currentPoint <= 0) {
							isFronGo = true;
							currentPoint = 2;
						}
					}
					if (currentPoint >= points.GetLength (0)) {
						currentPoint = 1;
						currentLine = currentLine + 1;
						if (currentLine >= lineList.GetLength (0)) {
							currentLine = 0;
							if (lineList.GetLength (0) == 1) {
								isFronGo = false;
								currentPoint = points.GetLength (0) - 2;
							}
						}
						points = lineList [currentLine].GetComponentsInChildren<Transform> ();
					}
				}

				// Reaching an escape point ends the flight and the person idles.
				if (wayPoint._IsEscapePoint && _IsRunAway) {
					_IsRunAway = false;
					CurrentState = 0;
				}
			}
		} else if (PlayerScript._IsJabStrikeShootNow && CurrentState < 6 && other.gameObject.tag == "Player" && other.ToString ().Contains ("SphereCollider")) {
			PlayerScript._IsJabStrikeShootNow = false;
			if (isPoliceMan) {
				SwitchToPoliceWithPistol ();
			}
			// For example, weapon state 0 with multiplier 1 does 35 damage, so 100 health goes 65,
			// 30, -5 and the third hit kills; weapon 1 does 70.
			currentHealth -= 35 * (PlayerScript._WeaponState + 1) * PlayerScript._HandStrikePowerMulty;
			if (PlayerScript._WeaponState == 1 && PlayerScript._CurrentStar < 2) {
				PlayerScript._CurrentStar = 2;
				PlayerScript._Star2LastTimeSet = Time.time;
				destinationPlayer.gameObject.GetComponent<PlayerScript> ().SetStars ();
			}
			other.transform.LookAt (transform);
			strikeAudio.Play ();
			if (currentHealth > 0) {
				StartCoroutine (TakeDamageFromJab ());
			} else {
				TakeDead ();
				StartCoroutine (RestartFromDead ());
			}
		} else if (!isNowLowPoly && (PlayerScript._IsFindingAimForShoot || PlayerScript._IsJabStrikeShootNow)){				
			// Adds this person to the player's candidate targets while the player's aim probe
			// passes through it. Only living, visible, high-mesh people are added.
			if(!isDead && other.gameObject.tag == "BulletPlayer" && PlayerScript._IsFindingAimForShoot	&&
				GetComponentInChildren<Renderer>().isVisible){			
				lastAimCoordinate = new AimDistance (transform.position, distance, false, false);
				PlayerScript.AimCoordinateList.Add (lastAimCoordinate);
			}
		}
	}

	public IEnumerator TakeDamageFromJab () {
		// State 8 holds off Update; it returns to 3 only if nothing else, such as death, changed
		// the state meanwhile.
		CurrentState = 8;
		nav.Stop ();
		if (!isNowLowPoly) {
			if (PlayerScript._IsHeadStrike) {
				anim.SetTrigger ("TakeJab");
			} else {
				anim.SetTrigger ("TakeBody");
			}
		}
		yield return new WaitForSeconds (0.25f);
		if (!isDead && !isPoliceMan) {
			painAudio.Play ();
		}
		yield return new WaitForSeconds (0.75f);
		if (CurrentState == 8) {
			CurrentState = 3;
		}
	}

	/// <summary>
	/// The agent stops and the body goes kinematic. Turning off the box collider means no more
	/// strikes land on the body. The person records the crime position and time, sets needRun and
	/// shows any pickups it carries.
	/// </summary>
	public void TakeDead () {
		CurrentState = 6;
		SetCurrentAnimation ();
		isDead = true;
		nav.Stop ();
		painAudio.Play ();
		if (bloodParticleSystem != null) {
			bloodParticleSystem.Play ();
		}
		GetComponent<Rigidbody> ().isKinematic = true;
		bodyBoxCollider.enabled = false;
		if (PlayerScript._CurrentStar < 1) {
			PlayerScript._CurrentStar = 1;
			destinationPlayer.gameObject.GetComponent<PlayerScript> ().SetStars ();
		}
		needRun = true;
		PlayerScript.lastPositionCrime = transform.position;
		PlayerScript.lastTimeCrime = Time.time;
		if (bulletMag != null && bulletsMagCount > 0) {
			bulletMag.SetActive (true);
		}
		if (pistolForTake != null && isHavePistol) {
			pistolForTake.SetActive (true);
			pistol.SetActive (false);
		}
		if (batForTake != null) {
			batForTake.SetActive (true);
		}
		if (moneyPack != null) {
			moneyPack.SetActive (true);
		}
	}

	public IEnumerator RestartFromDead () {
		yield return new WaitForSeconds (1f);
		_CountStrikedByHandMan++;
		// Every third knockdown raises the player to two stars if they have two or fewer.
		if (_CountStrikedByHandMan >= 3 && PlayerScript._CurrentStar <= 2) {
			PlayerScript._CurrentStar = 2;
			_CountStrikedByHandMan = 0;
			PlayerScript._Star2LastTimeSet = Time.time;
		}
		if (isPoliceMan) {
			yield return new WaitForSeconds (1f);
			SwitchToPoliceWithPistol ();
		} else {
			distance = Vector3.Distance (transform.position, destinationPlayer.position);
			yield return new WaitForSeconds (2f);
			// Non-police bodies lie (7) after 2 s and then wait 6 s, or 30 s after a gun kill.
			// Health, the collider and physics are then restored.
			CurrentState = 7;
			if (currentHealth < -200) {
				yield return new WaitForSeconds (30);
			} else {
				yield return new WaitForSeconds (6f);
			}
			distance = Vector3.Distance (transform.position, destinationPlayer.position);
			isDead = false;
			currentHealth = startHealth;
			if (bloodParticleSystem != null) {
				bloodParticleSystem.Stop ();
			}
			GetComponent<Rigidbody> ().isKinematic = false;
			bodyBoxCollider.enabled = true;
			if (!isNowLowPoly) {
				// 777 matches no branch in SetCurrentAnimation and stays above Update's limit of
				// 5, so the StandUp animation plays untouched for 2.5 s.
				CurrentState = 777;
				anim.SetTrigger ("StandUp");
			}
			yield return new WaitForSeconds (2.5f);
			CurrentState = 1;
			if (moneyPack != null) {
				moneyPack.SetActive (false);
				// Cleared so the money pack is dropped only once.
				moneyPack = null;
			}
		}
	}


	public void AccidentByCar (int damage) {
		currentHealth -= damage;
		StartCoroutine (RestartAfterAccidentByCar ());
	}

	/// <summary>
	/// The box collider is off for about 4 s while the slip plays. After that, health below zero
	/// goes through the normal death and revive path.
	/// </summary>
	public IEnumerator RestartAfterAccidentByCar () {
		CurrentState = 8;
		nav.Stop ();
		GetComponent<BoxCollider> ().enabled = false;
		pain2Audio.Play ();
		if (!isNowLowPoly) {
			anim.SetTrigger ("Slip");
		}
		yield return new WaitForSeconds (3.5f);
		if (!isNowLowPoly) {
			anim.SetTrigger ("Idle");
		}
		yield return new WaitForSeconds (0.5f);
		GetComponent<BoxCollider> ().enabled = true;
		if (currentHealth < 0) {
			if (PlayerScript._CurrentStar <= 2) {
				PlayerScript._CurrentStar = 2;
				PlayerScript._Star2LastTimeSet = Time.time;
			}
			TakeDead ();
			StartCoroutine (RestartFromDead ());
		} else if (CurrentState == 8) {
			CurrentState = 3;
		}
	}

	/// <summary>
	/// The struck policeman, if alive, switches to PoliceWalkScript. Every living Enemy-tagged
	/// person with this script then does the same. Disabling this component stops its Update, but
	/// coroutines it already started keep running.
	/// </summary>
	public void SwitchToPoliceWithPistol () {
		if (isPoliceMan) {		
			if (!isDead) {
				GetComponent<PoliceWalkScript> ().enabled = true;
				GetComponent<WalkinPersonScript> ().enabled = false;
			}
			GameObject[] enemies = GameObject.FindGameObjectsWithTag ("Enemy");
			foreach (GameObject police in enemies) {
				if (police.GetComponent<WalkinPersonScript> () && !police.GetComponent<WalkinPersonScript> ().isDead) {
					if (police.GetComponent<PoliceWalkScript> ()) {
						police.GetComponent<PoliceWalkScript> ().enabled = true;
					}
					if (police.GetComponent<WalkinPersonScript> ()) {
						police.GetComponent<WalkinPersonScript> ().enabled = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Needs at least two entries and never chooses index 0. A point qualifies if it is 30 to 150
	/// units from the player, closer to this person than to the player, and has x &gt; 0. For
	/// example, a point 80 from the player, 20 from the person and at x = 5 qualifies. One
	/// qualifier is picked at random; if none qualify, index 1 is used.
	/// </summary>
	private Transform GetPointForEscape (Vector3 playerPosition) {
		if (pointsForEscape == null || pointsForEscape.GetLength (0) < 2) {
			return null;
		}
		List<Transform> listPointsForEscape = null;
		int countPoints = pointsForEscape.GetLength (0);
		if (countPoints > 0) {
			for (int i = 1; i < countPoints; i++) {
				float distanceToPlayer = Vector3.Distance (pointsForEscape [i].position, playerPosition);
				if (distanceToPlayer > distanceMinForEscape && 
					distanceToPlayer < distanceMaxForEscapeh &&
					distanceToPlayer > Vector3.Distance (pointsForEscape [i].position, transform.position)) {
					if (listPointsForEscape == null) {
						listPointsForEscape = new List<Transform> ();
					}
					if (pointsForEscape [i].position.x > 0) {
						listPointsForEscape.Add (pointsForEscape [i]);	
					}
				}
			}
		}
		if (listPointsForEscape != null && listPointsForEscape.Count > 0) {
			int randomPoint = UnityEngine.Random.Range (0, listPointsForEscape.Count);
			return listPointsForEscape [randomPoint];
		} else {
			return pointsForEscape [1];
		}
	}

	/// <summary>
	/// Each branch checks the animator's current state name before setting a trigger, so an
	/// animation is not restarted on every refresh. Low-mesh people skip the animator but are still
	/// moved by the agent.
	/// </summary>
	private void SetCurrentAnimation() {
		if (anim == null) {
			return;
		}

		if (CurrentState == 7 && !isNowLowPoly) {		
			if (!anim.GetCurrentAnimatorStateInfo (0).IsName ("dyi_lay")) {
				anim.SetTrigger ("Dead_Lay");
			}
		} else if (CurrentState == 6 && !isNowLowPoly) {			
			if (!anim.GetCurrentAnimatorStateInfo (0).IsName ("Dead")) {
				anim.SetTrigger ("Dead");
			}
		} else if (CurrentState == 3) {//Attack	
			if (!isReadyShoot) {
				if (!isNowLowPoly) {
					if (!anim.GetCurrentAnimatorStateInfo (0).IsName ("ReadyFight")) {
						anim.SetTrigger ("ReadyFight");
						insultAudio.Play ();
					}
				}
			} else {
				if (!isNowLowPoly) {
					if (!anim.GetCurrentAnimatorStateInfo (0).IsName ("Shoot")) {
						notMoveAudio.Play ();
						anim.SetTrigger ("Shoot");
					}
				}
			}
			nav.Stop ();
		} else if (CurrentState == 2) {			//Run away
			if (!isNowLowPoly) {
				if (!anim.GetCurrentAnimatorStateInfo (0).IsName ("Run")) {
					anim.SetTrigger ("Run");					
				}
			}
			if (isHavePistol) {
				nav.destination = destinationPlayer.position;
			}
			nav.enabled = true;
			nav.speed = walkSpeed * 3f;
			nav.Resume ();
		} else if (CurrentState == 1) {			//Walk
			if (!isNowLowPoly) {
				if (!anim.GetCurrentAnimatorStateInfo (0).IsName ("Walk")) {
					anim.SetTrigger ("Walk");
				}
			}
			nav.enabled = true;
			nav.destination = points [currentPoint].position;
			nav.speed = walkSpeed;
			nav.Resume ();
		} else if (CurrentState == 0) {
			if (!isNowLowPoly) {
				if (!anim.GetCurrentAnimatorStateInfo (0).IsName ("Idle")) {
					anim.SetTrigger ("Idle");
				}
			}
			nav.Stop ();
			// Female people play the insult while idle, at most once every 10 s.
			if (!isNowLowPoly && !PlayerScript._IsDead && !isMale && insultAudio != null) {
				if (lastTimeInsult + 10f < Time.time) {
					if (!insultAudio.isPlaying) {
						insultAudio.Play ();					
						lastTimeInsult = Time.time;
					}
				}
			}
		}
	}

	/// <summary>
	/// The jab takes about 2.5 s: 0.5 s wind-up, the Jab trigger, 0.5 s, then 0.5 s of active
	/// sphere and 1 s of cooldown. The checks against 6 stop the jab if the person dies partway.
	/// </summary>
	public IEnumerator SetJab () {
		if (CurrentState < 5) {
			CurrentState = 5;
			yield return new WaitForSeconds (0.5f);
			if (CurrentState < 6) {
				if (!isNowLowPoly) {
					anim.SetTrigger ("Jab");
				}
				yield return new WaitForSeconds (0.5f);
			} 
			if (CurrentState < 6) {
				jabSphereCollider.enabled = true;
				yield return new WaitForSeconds (0.5f);
				jabSphereCollider.enabled = false;
				yield return new WaitForSeconds (1f);
			}
			if (CurrentState == 5) {
				CurrentState = 3;
			}
		}
	}

	public IEnumerator StartScreemHelp () {
		yield return new WaitForSeconds (0.5f);
		helpAudio.Play ();
	}

	/// <summary>
	/// The bullet is pushed with a force of distanceStartShoot × 1.5 (37.5 by default). After 0.25
	/// s it is reset to bulletPosition and hidden, and a 1.4 s cooldown follows before the person
	/// returns to aiming.
	/// </summary>
	public IEnumerator SetShoot () {
		if (CurrentState < 5) {
			CurrentState = 5;
			anim.SetTrigger ("Shoot");		
			yield return new WaitForSeconds (0.2f);
			Rigidbody rBody = bullet.GetComponent<Rigidbody> ();
			bullet.SetActive (true);
			rBody.isKinematic = false;
			rBody.AddForce (bullet.transform.forward * distanceStartShoot *1.5f);
			shootAudio.Play ();
			yield return new WaitForSeconds (0.25f);
			rBody.isKinematic = true;
			rBody.velocity = Vector3.zero;
			bullet.transform.position = bulletPosition.transform.position;
			bullet.transform.rotation = bulletPosition.transform.rotation;	
			bullet.SetActive (false);
			yield return new WaitForSeconds (1.4f);
			if (CurrentState == 5) {
				CurrentState = 3;
			}
		}
	}

	private void ChangeDirectionToBackAfterRunAway() {
		
	}
}
