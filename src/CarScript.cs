/*
 * Drives a traffic car along chains of road lines with a NavMeshAgent, moving to the next point
 * each time its trigger meets a waypoint of the current line and wrapping through lineList. Update
 * runs its body at most every 0.1 s and reads static PlayerScript state. From it, it picks route
 * following, police pursuit, the ganging state where the car waits for the player, the return
 * after destruction, radar and sound cues, and the switch between high, low and hidden meshes.
 * Collisions start accident stops that RestartMove coroutines undo. SetDamage swaps the damage
 * meshes of this car and its drivable twin together.
 */
using UnityEngine;
using System.Collections;

public class CarScript : MonoBehaviour {
	private NavMeshAgent nav;
	public int currentPoint = 1;
	/// <summary>
	/// Transforms under the current line, as GetComponentsInChildren returns them; index 0 is the
	/// line object itself, so route indices start at 1.
	/// </summary>
	private Transform[] points;
	public GameObject[] lineList;
	/// <summary>
	/// Parallel to lineList: a value above 0 for a line turns the front wheels at that line's last
	/// point when a crossing waypoint is hit.
	/// </summary>
	public int[] turnDirectionForLineList;
	private WheelCarScript[] wheels;
	public int currentLine;
	/// <summary>
	/// Shared by all instances; the first car whose Start reaches it fills it once with every
	/// CarScript under _CarParentList.
	/// </summary>
	static public CarScript[] cars;
	public GameObject _CarParentList;
	/// <summary>
	/// Start overwrites this with the agent's configured speed; accident and ganging resets restore
	/// it, and slowing waypoints divide it by 1.4, so 15 gives about 10.7.
	/// </summary>
	private float _SpeedNavStart = 15;
	public bool _IsScanerForOtherCars;
	[HideInInspector] public bool _IsOnCross;
	public int _DirectionMoving;
	public Transform positionPlayer;
	public bool _IsBeenGengedBefore;
	[HideInInspector] public bool _IsOnRadarShown;
	[HideInInspector] public bool _IsReadyForGanged;
	/// <summary>
	/// The drivable car under the same parent; Start hides it, and contact on foot hands it to
	/// PlayerScript as _CarGangedForDrive.
	/// </summary>
	[HideInInspector] public GameObject _CarForDrive;
	public bool _CanBeGanged = true;
	public bool _IsHaveWheel = true;
	public bool _IsPoliceCar;
	private bool _IsPoliceCarStopedBeforePlayer;
	public GameObject[] policeManInCar;
	/// <summary>
	/// Start fills this with up to five child transforms tagged WayPointToSeat, in hierarchy order;
	/// slots past the ones found stay null.
	/// </summary>
	[HideInInspector] public Transform[] wayPointToSeatCarList = new Transform[5];

	/// <summary>
	/// 100 is full; SetDamage shows light damage below 75, heavy damage below 35, and fire with the
	/// agent stopped at 0 or less.
	/// </summary>
	public int currentCarHealth = 100;

	[HideInInspector] public int _ZoneNumber;
	public bool isInShootingZone;

	public Transform _PointExitCar;

	public GameObject carMeshDrive; //main car mesh for driving
	public GameObject carMeshNav; //main car mesh for navigation

	public GameObject carMesh1Drive;  //for less damage
	public GameObject carMesh2Drive;  //for more damage

	public GameObject carMesh1Nav;  //for less damage
	public GameObject carMesh2Nav;  //for more damage

	public GameObject carFireDrive;  //for more damage
	public GameObject carFireNav;  //for more damage

	private AudioSource carStrike;
	private AudioSource carStop;
	private AudioSource carBlow;
	private AudioSource carBeep;
	private AudioSource carPass;

	public GameObject carRadarPoint;

	public bool _IsCarForMission;
	public GameObject highPolyMesh;
	public GameObject lowPolyMesh;
	private bool isNowLowPoly = false;
	/// <summary>
	/// Distances from the player: under distanceStartHighMesh the high-poly mesh shows, from there
	/// up to distanceStartVisibleMesh the low-poly mesh shows, and beyond that neither shows.
	/// </summary>
	public float distanceStartHighMesh = 45;
	public float distanceStartVisibleMesh = 80;
	private bool isVisibleLowPoly = true;

	public Transform parentList;

	/// <summary>
	/// Time.time when health reached 0; Update restores health 20 s after it.
	/// </summary>
	private float timeOutOfCar;

	private GameObject driver;
	public GameObject secondDriver;
	private Vector3 positionDriver;

	/// <summary>
	/// Refreshes positionPlayer each time the component is enabled, if an object named MainPlayer
	/// exists.
	/// </summary>
	void OnEnable() {
		if (GameObject.Find("MainPlayer") != null) {
			positionPlayer = GameObject.Find("MainPlayer").transform;
		}
	}

	void DisEnable() {
		if (carFireDrive != null) {
			carFireDrive.SetActive(false);
			carFireNav.SetActive(false);
		}
	}
	// Use this for initialization
	void Start () {
		// Keeps the driver's local position so the ganging reset can place secondDriver 0.5 above
		// it.
		if (GetComponentInChildren<DriverScript>() != null) {
			 driver = GetComponentInChildren<DriverScript>().gameObject;
			positionDriver = driver.transform.localPosition;
		}
		_IsBeenGengedBefore = false;
		nav = GetComponent<NavMeshAgent>();
		// Captures the configured speed before any code changes it; every later restore uses this
		// value.
		_SpeedNavStart = nav.speed;

		if (lowPolyMesh != null) {
			if (isNowLowPoly) {
				lowPolyMesh.SetActive(true);
				highPolyMesh.SetActive(false);
			} else {
				highPolyMesh.SetActive(true);
				lowPolyMesh.SetActive(false);
			}
		}
		// Loads the starting line's points and moving direction; the first car to get here also
		// fills the static cars list.
		if (lineList[currentLine]) {
			points = lineList[currentLine].GetComponentsInChildren<Transform>();
			if (cars == null) {
				cars = _CarParentList.GetComponentsInChildren<CarScript>();
			}
			_DirectionMoving = lineList[currentLine].GetComponent<RoadLineScript>()._DirectionMoving;
		}
        positionPlayer = GameObject.Find("MainPlayer").transform;
		if (_IsHaveWheel) {
			wheels = GetComponentsInChildren<WheelCarScript>();
		}
		if (_CanBeGanged) {
			// The drivable twin is found through the parent as a sibling and stays hidden until
			// the player takes the car.
			_CarForDrive = transform.parent.GetComponentInChildren<UnityStandardAssets.Vehicles.Car.CarController>().gameObject;
			_CarForDrive.SetActive(false);
		} else {
			_CarForDrive = null;
		}
		Transform[] wayPointToSeat = GetComponentsInChildren<Transform>();
		int count = 0;
		for (int i = 0; i < wayPointToSeat.GetLength(0); i++) {
			// Only the first five tagged transforms fit the fixed array; count stops any further
			// writes.
			if (wayPointToSeat[i].gameObject.tag == "WayPointToSeat" && count < 5) {
				wayPointToSeatCarList[count] = wayPointToSeat[i];
				count++;
			}
		}
		if (policeManInCar != null) {
			foreach (GameObject policeMan in policeManInCar) {
				policeMan.SetActive(false);
			}
		}
		// The five AudioSources are taken in component order as stop, strike, blow, beep and pass;
		// with fewer than five, the indexing throws.
		carStop = GetComponents<AudioSource>()[0];
		carStrike = GetComponents<AudioSource>()[1];
		carBlow = GetComponents<AudioSource>()[2];
		carBeep = GetComponents<AudioSource>()[3];
		carPass = GetComponents<AudioSource>()[4];

		// Mission cars start in the ganging state, so Update keeps their agent off.
		if (_IsCarForMission) {
			_IsReadyForGanged = true;

		}

	}

	/// <summary>
	/// Moves the car's parent, which holds this car and its drivable twin, under _CarParentList;
	/// the ganging reset in Update moves it back under parentList.
	/// </summary>
	public void SetGangedCarAlwaysVisible() {
		transform.parent.parent = _CarParentList.transform;
	}

	// Update is called once per frame
	private float time;
	/// <summary>
	/// time limits the whole Update body to one pass per 0.1 s and time1 limits the proximity
	/// checks to one per 0.5 s. distance1 keeps the last measured distance to the player and also
	/// feeds the mesh switch and the aim records.
	/// </summary>
	private float time1;
	private float distance1;

	void Update () {
		// While the player is dead, the agent stays off and nothing else runs.
		if (PlayerScript._IsDead ) {
			nav.enabled = false;
			return;
		}

		if (time + 0.1f < Time.time ) {
			// A jab strike hits only when the player's current aim position equals the one this
			// car last registered in OnTriggerEnter. Clearing the flag makes one strike deal 15
			// only once.
			if (currentCarHealth > 0 && PlayerScript._WeaponState > 1 && PlayerScript._IsJabStrikeShootNow && PlayerScript.AimCoordinate.position3d == lastAimCoordinate.position3d && PlayerScript.AimCoordinate.distance > 0) {
				PlayerScript._IsJabStrikeShootNow = false;
				SetDamage(15);
			}

			// A destroyed car comes back 20 s after destruction: health returns to 100 and
			// SetDamage(0) restores the intact meshes. The route code below turns the agent on
			// again on a later pass.
			if (currentCarHealth <= 0 && timeOutOfCar + 20 < Time.time) {
				currentCarHealth = 100;
				SetDamage(0);
			}

			// Police branch: it applies when the car was put into the shooting zone or the player
			// has two or more stars.
			if (_IsPoliceCar && (isInShootingZone || PlayerScript._CurrentStar >= 2)) {
				if (! PlayerScript._IsCarControll) {
					// On foot: at three stars the car chases the player at speed 10 and stops
					// within 35 to release officers. At two stars it keeps its route and stops
					// only when the player comes within 15.
					distance1 = Vector3.Distance(transform.position, positionPlayer.position);
					if (! _IsPoliceCarStopedBeforePlayer) {							
						if (currentCarHealth > 0 && PlayerScript._CurrentStar >= 3) {								
							nav.enabled = true;
							nav.destination = positionPlayer.position;
							nav.speed = 10;
							if (distance1 < 35f) {
								nav.enabled = false;
								_IsPoliceCarStopedBeforePlayer = true;
								StartCoroutine(LaunchPoliceManFromCar());
							}
						} else if (currentCarHealth > 0 && PlayerScript._CurrentStar >= 2) {
							if (distance1 < 15) {
								nav.enabled = false;
								_IsPoliceCarStopedBeforePlayer = true;
								StartCoroutine(LaunchPoliceManFromCar());
							} else {
								nav.enabled = true;
								nav.destination = points[currentPoint].position;
								isInShootingZone = false;
							}
						}
					} else {
						// Once the player is more than 100 away, the officers go back in and the
						// stop flag clears. Under three stars the car also returns to its route at
						// speed 12.
						if (distance1 > 100) {
							_IsPoliceCarStopedBeforePlayer = false;
							LaunchBackPoliceManInCar();
							if (currentCarHealth > 0 && PlayerScript._CurrentStar < 3) {
								isInShootingZone = false;
								nav.enabled = true;
								nav.destination = points[currentPoint].position;
								nav.speed = 12;
							}
						}
					}
				} else if (currentCarHealth > 0) {
					// Player driving: a working police car chases the player's position at speed
					// 12 unless an accident stop is running.
					if (PlayerScript._IsCarControll && ! isAccident) {
						nav.enabled = true;
						nav.destination = positionPlayer.position;
						nav.speed = 12;
					}
				}
			} else {
				// Normal traffic: the car follows its route unless it is waiting to be ganged or
				// is destroyed.
				if (! _IsPoliceCar || (_IsPoliceCar && ! isInShootingZone)) {
					if (_IsReadyForGanged) {
						nav.enabled = false;
					} else if (currentCarHealth > 0) {
						nav.enabled = true;
						nav.destination = points[currentPoint].position;
					}

					// Every 0.5 s, within 30 of the player, the car beeps (within 15, at most
					// every 2.5 s) and plays the pass sound (at most every 3 s). It also turns its
					// wheels on and, if the player is on foot and unarmed, marks itself on the
					// radar.
					if (time1 + 0.5f < Time.time) {
						time1 = Time.time;

						distance1 = Vector3.Distance(transform.position, positionPlayer.position);
						if (distance1 < 30f) {
							if (currentCarHealth > 0 && ! _IsCarForMission && ! _IsReadyForGanged && distance1 < 15f && timeLastBeep + 2.5f < time1) {
								carBeep.Play();
								timeLastBeep = time1;
							}
							if (currentCarHealth > 0 && ! _IsCarForMission && ! _IsReadyForGanged && timeLastPassPlay + 3f < time1) {
								carPass.Play();
								timeLastPassPlay = time1;
							}
							if (_IsHaveWheel && ! isWeekShow) {
								isWeekShow = true;
								foreach (WheelCarScript wheel in wheels) {
									wheel.enabled = true;
								}
							}
							if (currentCarHealth > 0 && _CanBeGanged && ! _IsOnRadarShown && ! PlayerScript._IsCarControll && PlayerScript._WeaponState == 0) {
								carRadarPoint.SetActive(true);
								GameObject.Find("RadarCarCamera").GetComponent<Camera>().enabled = true;
								_IsOnRadarShown = true;
								if (positionPlayer != null) {
									positionPlayer.gameObject.GetComponent<PlayerScript>().SetRadarCarPoint();
								}
							} 
						} else {
							// Beyond 30 the wheels stop and the radar mark clears. A working car
							// left in the ganging state is reset into an intact, moving traffic
							// car under parentList.
							if (_IsHaveWheel && isWeekShow) {
								isWeekShow = false;
								foreach (WheelCarScript wheel in wheels) {
									wheel.enabled = false;
								}
							}
							if (_CanBeGanged && _IsOnRadarShown && ! PlayerScript._IsCarControll && PlayerScript._WeaponState == 0) {
								_IsOnRadarShown = false;
								carRadarPoint.SetActive(false);
								if (positionPlayer) {
									positionPlayer.gameObject.GetComponent<PlayerScript>().SetRadarCarPoint();
								}
							}

							// back to default options
							if (currentCarHealth > 0 && _CanBeGanged && _IsReadyForGanged) {
								_IsReadyForGanged = false;
								nav.enabled = true;
								nav.speed = _SpeedNavStart;
								isAccident = false;
								nav.acceleration = 30; //standard
								currentCarHealth = 100;
								carFireDrive.SetActive(false);
								carFireNav.SetActive(false);
								carMesh1Nav.SetActive(false);
								carMesh1Drive.SetActive(false);
								carMesh2Nav.SetActive(false);
								carMesh2Drive.SetActive(false);
								carMeshNav.SetActive(true);
								carMeshDrive.SetActive(true);
								isNowLowPoly = false;
								isVisibleLowPoly = true;
								if (driver != null && secondDriver != null) {
									driver.SetActive(true);
									secondDriver.SetActive(true);
									secondDriver.transform.localPosition = positionDriver + new Vector3(0, 0.5f, 0);
								}
								transform.parent.transform.parent = parentList;
							}
						}
					}
					
					// Uses distance1 from the last 0.5 s check; with the defaults 45 and 80, the
					// high mesh shows at 30, the low mesh at 60 and nothing at 90. Going from high
					// to hidden takes two passes, because the low mesh is set first and
					// isNowLowPoly stays true while hidden.
					if (lowPolyMesh != null) {
						if (distance1 < distanceStartHighMesh) {
							// make high mesh visible
							if (isNowLowPoly) {
								highPolyMesh.SetActive(true);
								lowPolyMesh.SetActive(false);
								isNowLowPoly = false;
							}
						} else if (! isNowLowPoly) {
							//make low mesh visible
							lowPolyMesh.SetActive(true);
							highPolyMesh.SetActive(false);
							isNowLowPoly = true;
						} else {
							if (distance1 < distanceStartVisibleMesh) {
								if (! isVisibleLowPoly) {
									// show low visible mesh
									lowPolyMesh.SetActive(true);
									highPolyMesh.SetActive(false);
									isNowLowPoly = true;
									isVisibleLowPoly = true;
								}
							} else  {
								if (isVisibleLowPoly) {
									//disable rendering low mesh
									lowPolyMesh.SetActive(false);
									highPolyMesh.SetActive(false);
									isNowLowPoly = true;
									isVisibleLowPoly = false;

								}
							}
						}
					}
				}
			}
			// The timestamp is set only after the body has run, so the 0.1 s gap counts from the
			// last pass that ran.
			time = Time.time;
		}
	}


	void OnTriggerEnter(Collider other) {
		// Waypoint hits move the route on for traffic cars and for police cars outside the
		// shooting zone; for mission cars the code falls through to the accident checks.
		if (other.gameObject.tag == "WayPoint") {
			if (! _IsPoliceCar || (! isInShootingZone && _IsPoliceCar)) {
				if (! _IsCarForMission) {
					// The collider hash keeps the same waypoint from counting twice in a row, and
					// only waypoints whose parent is the current line count.
					if (other.GetHashCode() != hashCollider) {
						hashCollider = other.GetHashCode();
						WayPointCarScript wayPointCarScript = other.gameObject.GetComponent<WayPointCarScript>();
						if (wayPointCarScript && wayPointCarScript.gameObject.transform.parent.gameObject.Equals(lineList[currentLine])) {
							if (wayPointCarScript._IsLowSpeedBeforeAction) {
								nav.speed = _SpeedNavStart / 1.4f;
							} else if (wayPointCarScript._IsUpSpeed) {
								nav.speed = _SpeedNavStart;
							}

							// At a crossing, a visible high-mesh car turns its front wheels toward
							// the turn at the line's last point and straightens them elsewhere;
							// the loop reads the first four WheelCarScripts.
							if (_IsHaveWheel && isVisibleLowPoly && ! isNowLowPoly && wayPointCarScript._IsOnCross && turnDirectionForLineList[currentLine] > 0) {
								WheelCarScript[] wheels = GetComponentsInChildren<WheelCarScript>();
								for (int i = 0; i < 4; i++) {
									if (wheels[i]._IsFrontWheel) {
										if (currentPoint == points.GetLength(0) - 1) {
											wheels[i].TurnLeftRightWheel(turnDirectionForLineList[currentLine]);
										} else {
											wheels[i].TurnLeftRightWheel(0);
										}
									}
								}
							}

							// With 4 waypoints the points array has length 5, so after point 4
							// currentPoint becomes 5 and resets to 1. The next line is then
							// loaded, wrapping to 0 after the last one.
							currentPoint = currentPoint + 1;
							if (currentPoint >= points.GetLength(0)) { //0 is parent gameobject
								currentPoint = 1;
								currentLine = currentLine + 1;
								if (currentLine >= lineList.GetLength(0)) {
									currentLine = 0;
								}
								points = lineList[currentLine].GetComponentsInChildren<Transform>();
							}
							_DirectionMoving = lineList[currentLine].GetComponent<RoadLineScript>()._DirectionMoving;
						}
					}

					// A handled waypoint trigger ends here and never reaches the accident code.
					return; //no accident
				}
			}

		}

		// accident

		if (! isAccident && other.gameObject.tag == "Player") {
			// isAccident blocks repeat handling until RestartMove clears it, and the car stops.
			isAccident = true;
            nav.speed = 0;
			if (PlayerScript._IsCarControll) {
				// The collider kind picks the damage dealt to the driven car. A Capsule collider
				// deals 10 from the front with an impulse. Otherwise a police car in the shooting
				// zone deals 30 from behind, and any other car deals 0 with no impulse.
				if (other.ToString().Contains("Capsule")) { //other stand car
					nav.acceleration = 400;
					StartCoroutine(SetDamageByOtherCar(other, 10, false, true));

				} else {  // other drive car
					if (_IsPoliceCar && isInShootingZone) {
						nav.acceleration = 10;
						StartCoroutine(SetDamageByOtherCar(other, 30, true, true));

					} else {
						nav.acceleration = 400;
						StartCoroutine(SetDamageByOtherCar(other, 0, true, false));
					}
				}
			} else if (! _IsCarForMission) { //stop car by player
				// A player on foot stopping a non-mission car brakes it sharply and plays the stop
				// sound.
				nav.acceleration = 400;
				carStop.Play();

			}

			// Contact on foot with a gangable car makes it wait for takeover and hands both car
			// objects to the player. A non-gangable car knocks the player back instead and moves
			// again after 12 s.
			if (! PlayerScript._IsCarControll && other.ToString().Contains("Capsule")) {
				if (_CanBeGanged) {
					_IsReadyForGanged = true;
					other.gameObject.GetComponent<PlayerScript>()._CarGangedForDrive = _CarForDrive;
					other.gameObject.GetComponent<PlayerScript>()._CarGangedNav = this.gameObject;
				} else {
					other.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 100, ForceMode.Impulse);
					GameObject.Find("MainPlayer").GetComponent<PlayerScript>().AccidentByCar();
					if (gameObject.activeInHierarchy) {
						StartCoroutine (RestartMove(12f, false));
					}
				}
			} else if (_IsPoliceCar) {
				StartCoroutine (RestartMove(7f, false));
			} else {
				StartCoroutine (RestartMove(7f, false));
			}
				
			if (_IsHaveWheel) {
				foreach (WheelCarScript wheel in wheels) {
					wheel.enabled = false;
				}
			}
		} else if (other.gameObject.layer == LayerMask.NameToLayer("Car") && nav.speed > 0) {
			isAccident = true;
			nav.acceleration = 300;
			nav.speed = 0;
			if (_IsHaveWheel) {
				foreach (WheelCarScript wheel in wheels) {
					wheel.enabled = true;
				}
			}
			StartCoroutine(RestartMove(7f, true));
		} else if (! isNowLowPoly && PlayerScript._IsFindingAimForShoot) {
			if (PlayerScript._IsFindingAimForShoot || PlayerScript._IsJabStrikeShootNow) {
				if (currentCarHealth > 0 && other.gameObject.tag == "BulletPlayer" && GetComponentInChildren<Renderer>().isVisible) {
					lastAimCoordinate = new AimDistance(transform.position, distance1, false, false);
					PlayerScript.AimCoordinateList.Add(lastAimCoordinate);
				}
			}
		}
	}

	/// <summary>
	/// After timeWait seconds, restores the configured speed and the standard acceleration,
	/// overwriting any speed set in the meantime; a destroyed car keeps its agent off.
	/// </summary>
	public IEnumerator RestartMove(float timeWait, bool withBackStep) {
		yield return new WaitForSeconds(timeWait);
		if (withBackStep) {
			transform.position -= transform.forward * 3;
		}
		nav.speed = _SpeedNavStart;
		nav.acceleration = 30; //standard
		if (currentCarHealth <= 0) {
			nav.enabled = false;
		}
		isAccident = false;
		if (_IsHaveWheel) {
			foreach (WheelCarScript wheel in wheels) {
				wheel.enabled = true;
			}
		}
	}

	private bool isLowSpeedBeforOtherCar = false;

	/// <summary>
	/// Divides the current speed by 6 for 4 s and then restores the captured value, so 12 becomes 2
	/// and then 12 again.
	/// </summary>
	public IEnumerator LowSpeedBeforOtherCar() {
		isLowSpeedBeforOtherCar = true;
		float speed = nav.speed;
		nav.speed = speed / 6f;
		yield return new WaitForSeconds(4.0f);
		nav.speed = speed;
		isLowSpeedBeforOtherCar = false;
	}

	/// <summary>
	/// After a 1 s pause, releases the officers 0.7 s apart, alternating 1.5 right and left of the
	/// car on the world X axis. A dead officer is skipped but still takes its 0.7 s slot.
	/// </summary>
	public IEnumerator LaunchPoliceManFromCar() {
		float dist = 0;

		yield return new WaitForSeconds (1f);
		PoliceWalkScript._IsPoliceLaunchedFromCar = true;
		foreach (GameObject policeMan in policeManInCar) {
			if (! policeMan.GetComponent<PoliceWalkScript>().isDead) {
				if (dist == 1.5f) {
					dist = -1.5f;
				} else {
					dist = 1.5f;
				}
				policeMan.transform.position = transform.position + new Vector3(dist, 0, 0);
				policeMan.SetActive(true);
			}
			yield return new WaitForSeconds (0.7f);
		}
	}

	/// <summary>
	/// Hides every officer and marks each one alive for the next release, then clears both the
	/// shared launched flag and this car's stop flag.
	/// </summary>
	public void LaunchBackPoliceManInCar() {
		foreach (GameObject policeMan in policeManInCar) {
			policeMan.GetComponent<PoliceWalkScript>().isDead = false;
			policeMan.SetActive(false);
		}
		PoliceWalkScript._IsPoliceLaunchedFromCar = false;
		_IsPoliceCarStopedBeforePlayer = false;
	}

	bool isAccident = false;

	/// <summary>
	/// Bands: 75 and up is intact, 35 to 74 light damage, 1 to 34 heavy damage, and 0 or less fire;
	/// two 15-point hits from 100 leave 70, which shows light damage. Drive and Nav meshes change
	/// together, and without carMeshDrive only the nav fire is turned off.
	/// </summary>
	public void SetDamage(int damage) {
		currentCarHealth -= damage;
		if (currentCarHealth <= 0) {
			if (carFireDrive != null) {
				carFireDrive.SetActive(true);
			}
			carFireNav.SetActive(true);

			// Starts the 20 s timer that Update reads to bring the car back.
			timeOutOfCar = Time.time;
			nav.enabled = false;
		} else if (currentCarHealth < 35) {
			if (carMeshDrive != null) {
				carMeshDrive.SetActive(false);
				carMesh1Drive.SetActive(false);
				carMesh2Drive.SetActive(true);

				carMeshNav.SetActive(false);
				carMesh1Nav.SetActive(false);
				carMesh2Nav.SetActive(true);

				carFireDrive.SetActive(false);
			}

				carFireNav.SetActive(false);
		} else if (currentCarHealth < 75) {
			if (carMeshDrive != null) {
				carMeshDrive.SetActive(false);
				carMesh1Drive.SetActive(true);
				carMesh2Drive.SetActive(false);

				carMeshNav.SetActive(false);
				carMesh1Nav.SetActive(true);
				carMesh2Nav.SetActive(false);

				carFireDrive.SetActive(false);
			}
			carFireNav.SetActive(false);
		} else {
			if (carMeshDrive != null) {
				carMeshDrive.SetActive(true);
				carMesh1Drive.SetActive(false);
				carMesh2Drive.SetActive(false);

				carMeshNav.SetActive(true);
				carMesh1Nav.SetActive(false);
				carMesh2Nav.SetActive(false);

				carFireDrive.SetActive(false);
			}
			carFireNav.SetActive(false);
		}
	}


	/// <summary>
	/// Damage always goes to the car the player has taken over, not to this one; the camera follow
	/// distance and height grow by 1.5 during the impact and shrink back by the same factor, and
	/// wall detection is off during the impact and on again after it.
	/// </summary>
	public IEnumerator SetDamageByOtherCar (Collider other, int damage, bool isFromBack, bool needImpuls) {
		PlayerScript playerS = GameObject.Find("MainPlayer").GetComponent<PlayerScript>();
		playerS._CarGangedNav.GetComponent<CarScript> ().SetDamage (damage);
		if (needImpuls) {
			playerS.joystickCarScript.enableWallDetection = false;
			playerS.joystickCarScript.followDistance = playerS.joystickCarScript.followDistance * 1.5f;
			playerS.joystickCarScript.followHeight = playerS.joystickCarScript.followHeight * 1.5f;
			// From the front, both bodies get 5000 impulses and this car's drag drops to 0.1 for
			// 0.5 s before rising to 200 to halt it. From behind, only the player's car gets a
			// 50000 impulse.
			if (damage > 0) {
				if (isFromBack) {
					carStrike.Play();
					other.gameObject.GetComponentInParent<Rigidbody>().AddForce(transform.forward * 50000, ForceMode.Impulse);
				} else {
					carStrike.Play();
					other.gameObject.GetComponentInParent<Rigidbody>().AddForce(transform.forward * 5000, ForceMode.Impulse);
					GetComponent<Rigidbody>().drag = 0.1f;
					GetComponent<Rigidbody>().AddForce(other.transform.forward * 5000, ForceMode.Impulse);
					yield return new WaitForSeconds(.5f);
					GetComponent<Rigidbody>().drag = 200;
				}
			}
			// The camera stays zoomed out 0.5 s after the impact, which makes 1 s in all for the
			// front case.
			yield return new WaitForSeconds(0.5f);
			playerS.joystickCarScript.followDistance = playerS.joystickCarScript.followDistance / 1.5f;
			playerS.joystickCarScript.followHeight = playerS.joystickCarScript.followHeight / 1.5f;
			playerS.joystickCarScript.enableWallDetection = true;
		}

		// If the hit destroyed the driven car while the player is driving, SitInCar is called and
		// the explosion sound plays.
		if (playerS._CarGangedNav.GetComponent<CarScript> ().currentCarHealth <= 0 && PlayerScript._IsCarControll) {
			playerS.SitInCar();
			carBlow.Play();
		}
		yield return null;
	}


	/// <summary>
	/// Hash of the last waypoint collider handled in OnTriggerEnter.
	/// </summary>
	private int hashCollider;

	/// <summary>
	/// Aim record this car last added; Update's jab strike check compares the player's aim position
	/// with it.
	/// </summary>
	private AimDistance lastAimCoordinate = new AimDistance();

	/// <summary>
	/// Tracks whether the proximity check last switched the wheel scripts on.
	/// </summary>
	private bool isWeekShow = true;

	/// <summary>
	/// Times of the last beep and pass sound, used for the 2.5 s and 3 s gaps.
	/// </summary>
	private float timeLastBeep;
	private float timeLastPassPlay;

}
