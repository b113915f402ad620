/*
 * Runs the player character of a crime game. Update does its work four times a second: it
 * refreshes the clock and stamina, raises the police response as the wanted level climbs, keeps
 * the hidden player on the car being driven, and starts the auto-aim search. Joystick and button
 * callbacks drive movement, strikes, shots, weapon cycling and getting into or out of cars. Flags
 * such as isJabbing, isByDamage and _IsJabStrikeShootNow keep coroutines that overlap in time from
 * starting the same action twice. Health, ammo, money, weapon and wanted level are static, so
 * other scripts and a reloaded scene see the same values. Damage coroutines lower health and hand
 * over to TakeDead, which deletes the save, shows the game-over canvas and reloads scene 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AppodealAds.Unity.Api;
using System.IO;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// Expects several components on the same GameObject: an Animator, a SphereCollider used as the
/// strike hitbox, a BoxCollider, a CapsuleCollider, a Rigidbody, a NavMeshAgent, a RadarCarScript,
/// a child RadarScript, a blood ParticleSystem as the first ParticleSystem found in its hierarchy,
/// and at least fifteen AudioSources in the fixed order that Start indexes.
/// </summary>
public class PlayerScript : MonoBehaviour
{
	//animations
	public Animator animControll;

	//transport
	public GameObject cars;

	//Status
	public static int currentHealth = 100;
	/// <summary>
	/// Ammo counts for pistol, rifle and machine gun. Each Shoot lowers the count and clamps it at
	/// 0, and each ammo or pistol pickup raises all three at once. Because they are static, they
	/// keep their values across the scene reload in TakeDead unless something resets them.
	/// </summary>
	public static int currentBullets = 8;
	public static int currentBulletsRifle = 20;
	public static int currentBulletsMachineGan = 200;
	public static int currentMoney = 0;
	public static float additionalTime = 0;
	/// <summary>
	/// Values below 3 use the unarmed animator triggers ("Idle", "Run", "Walk") and 3 or more use
	/// the rifle variants. Values above 1 make Update run the auto-aim search. SetWeaponState turns
	/// any value outside 1 to 4 into 0.
	/// </summary>
	public static int _WeaponState = 0; // 0 - hand strike: 1 - bat; 2- pistol; 3 - rifle, 4 - machinegun
	public static bool _IsGotBat = false;
	public static bool _IsGotPistol= false;
	public static bool _IsGotRifle= false;
	public static bool _IsGotMachinGan= false;
	/// <summary>
	/// Update acts on these thresholds. At 2 or more it starts zone shooting once. At exactly 2 it
	/// drops back to 1 sixty seconds after _Star2LastTimeSet. At 3 or more it launches one extra
	/// police car and keeps pedestrians running. At 5 it launches the remaining extra cars and the
	/// helicopter.
	/// </summary>
	public static int _CurrentStar = 0; // 0 - normal, 1 - s1, 2 - s2, 3 - s3, 4-s4, 5-s5
	public static bool _IsPoliceSuround  = false; // for scenario	 1-st star
	public static bool _IsDead = false;
	/// <summary>
	/// Set at the start of every strike and shot coroutine and cleared at its end. While it is set,
	/// ShootPistol and ShootMachineGun return at once and Update starts no new aim search.
	/// </summary>
	public static bool _IsJabStrikeShootNow = false; // blocked for double pressing
	public static bool _IsBriefCaseInHand = false;
	/// <summary>
	/// Set to 1 by StartJab and to 3 by StartKickStrike. It is static, so any script that reads it
	/// sees the multiplier of the strike that started last.
	/// </summary>
	public static int _HandStrikePowerMulty = 1; //when kick - 3
	public static float _Star2LastTimeSet = 0;
	/// <summary>
	/// When set, each MovingByJoyStick call starts StartTightToRun, which slows the player for half
	/// a second and then clears the flag.
	/// </summary>
	public static bool _IsTightToRun = false;
	/// <summary>
	/// Movement state flags. isJabbing and isResting block joystick movement in MovingByJoyStick,
	/// and isWalk and isRun make the animator triggers fire only when the state changes.
	/// </summary>
	private bool isWalk, isRun, isJabbing,isResting;
	/// <summary>
	/// Fatigue level. RunIndicator raises it while running and lowers it otherwise, and reaching 1
	/// forces RestFromRun. With the default multiplier of 1 it rises by 0.015 per 0.25 s tick, so
	/// running from 0 tires the player after 67 ticks, about 16.7 s.
	/// </summary>
	public float currentRunEnergy; // from 0 to 1
	private bool canRun = true;
	private bool canWalk = true;
	public Image sliderRun;
	public ETCJoystick joystickScript;
	public ETCJoystick joystickCarScript;
	public ETCJoystick joystickShootScript;
	public GameObject touchPadStrikeScript;
	public GameObject touchPadShootScript;
	private SphereCollider jabSphereCollider;
	private ParticleSystem bloodParticleSystem;
	public Slider healthSlider;
	public GameObject canvasControl;
	[HideInInspector]
	public GameObject _CarGangedForDrive;
	[HideInInspector]
	public GameObject _CarGangedNav;
	public Text currentMoneyText;
	public Text currentTimeText;
	public GameObject iconHand;
	public GameObject iconPistol;
	public GameObject iconBat;
	public GameObject iconRifle;
	public GameObject iconMachinGun;
	public GameObject iconCar;
	public GameObject iconStrike;
	public GameObject iconKick;
	public GameObject iconShoot;
	public GameObject bat;
	public GameObject pistol;
	public GameObject rifle;
	public GameObject machineGun;
	public GameObject pistolMuzzle;
	public GameObject rifleMuzzle;
	public GameObject machineGunMuzzle;
	public GameObject bullet;
	public GameObject bulletPosition;
	public static bool _IsCarControll = false;
	public GameObject pistolAim;
	public GameObject briefcase;
	public Text bulletText;
	public GameObject[] policeCarAdditional;
	public GameObject policeCarFirstAdditional;
	private bool policeCarAdditionalLaunched; 
	private bool policeCarFirstAdditionalLaunched; 
	public GameObject zones;
	public GameObject radarCarCamera;
	private AudioSource shootAudio;
	private AudioSource shootRifleAudio;
	private AudioSource alarmAudio;
	private AudioSource alarm1Audio;
	private AudioSource shootEmptyAudio;
	private AudioSource doorOpen;
	private AudioSource doorClose;
	private AudioSource carOut;
	private AudioSource pistolReload;
	private AudioSource moneyTake;
	private AudioSource strikeAudio;
	private AudioSource policeSuroundAudio;
	private AudioSource jabAudio;
	private AudioSource batStrikeAudio;
	private AudioSource kickAudio;
	public GameObject stars;
	public Transform cameraPoint;
	public GameObject carSppedText;
	public Text missionInfo;
	public GameObject canvasGameOver;


	/// <summary>
	/// Crosshair position in canvas units, measured from the canvas centre. FindAimForShoot
	/// computes it and assigns it to the crosshair's anchoredPosition.
	/// </summary>
	private static Vector2 AimCoordinateFixed = new Vector2(0,0);
	/// <summary>
	/// Nearest target chosen by FindAimForShoot. Only its distance and position3d members are read
	/// here.
	/// </summary>
	public static AimDistance AimCoordinate = new AimDistance ();
	/// <summary>
	/// FindAimForShoot clears this list, shows the bullet object for 0.05 s, then reads it. Entries
	/// added after that read are thrown away by the next clear.
	/// </summary>
	public static List<AimDistance> AimCoordinateList = new List<AimDistance>();

	/// <summary>
	/// True only during the 0.05 s window of FindAimForShoot, which stops Update from starting a
	/// second search on top of it.
	/// </summary>
	public static bool  _IsFindingAimForShoot = false;

	public static Vector3 lastPositionCrime = new Vector3 (0,0,0);
	/// <summary>
	/// Time of the last crime. Update lets pedestrians stop running once 7 s times the star count
	/// has passed since then. For example, at 2 stars they calm down 14 s after the crime, and at 0
	/// stars the check passes at once.
	/// </summary>
	public static float lastTimeCrime = 0;
	private static float distanceLastCrimeMinStopRun = 40;
	private static float timeLastCrimeMinStopRun = 7; // must be multiplyed on _CurrentStar

	public GameObject textImageMessageHelp;
	private bool isTextImageMessageHelpShowen;
	/// <summary>
	/// Health at or below this value shows the hospital hint after damage, but only while no other
	/// help message is on screen.
	/// </summary>
	private int levelHealthForMessageHelp = 20;

	public GameObject helicopter;
	public Camera mainCamera;
	private bool isHelicopterInAir;

	public static bool _IsHeadStrike = true; // if head - then head particles

	/// <summary>
	/// tmSpeedStart is the joystick speed found in Start and is the value every restore returns to.
	/// tmSpeedCurrent is the speed applied while walking or running; RestFromRun lowers it for a
	/// while.
	/// </summary>
	float tmSpeedStart = 6;
	float tmSpeedCurrent = 6;

	public RectTransform gameCanvas;

	// Use this for initialization
	void Start ()
	{
		AimCoordinateFixed *= 1000;
		pistolAim.GetComponent<RectTransform>().anchoredPosition = AimCoordinateFixed;
		// Reads the inspector speed before any code here changes it, so later restores go back to
		// the designed value.
		tmSpeedStart = joystickScript.tmSpeed;
		tmSpeedCurrent = tmSpeedStart;

		isTextImageMessageHelpShowen = false;
		textImageMessageHelp.SetActive (false);

		_IsBriefCaseInHand = false;
		bullet.SetActive (false);
		pistolAim.SetActive (false);
		briefcase.SetActive (false);
		// Fills the ammo text for the weapon kept from before a reload. The text is hidden a few
		// lines below and only comes back when a gun layout is applied.
		if (_WeaponState == 2) {
			bulletText.text = currentBullets.ToString ();
		} else if (_WeaponState == 3) {
			bulletText.text = currentBulletsRifle.ToString ();
		} else if (_WeaponState == 4) {
			bulletText.text = currentBulletsMachineGan.ToString ();
		}
		pistolMuzzle.SetActive (false);
		rifleMuzzle.SetActive (false);
		machineGunMuzzle.SetActive (false);
		bulletText.enabled = false;

		helicopter.SetActive (false);

		// The idle trigger must match the weapon family, or the animator would stand in the wrong
		// pose.
		if (_WeaponState < 3) {
			animControll.SetTrigger ("Idle");
		} else {
			animControll.SetTrigger ("IdleRifle");
		}
		// This collider is the player's strike hitbox. It stays off except during the short active
		// window inside StartJab, StartBatStrike and StartKickStrike.
		jabSphereCollider = GetComponent<SphereCollider> ();
		jabSphereCollider.enabled = false;
		// Takes the first ParticleSystem in this object's hierarchy as the blood effect, so that
		// order in the hierarchy matters.
		bloodParticleSystem = GetComponentsInChildren<ParticleSystem> () [0];
		bloodParticleSystem.Stop ();
		SetRadarPoint ();
		SetRadarCarPoint ();

		SwitchCanvasControlCar (false);

		// Every weapon model and icon is hidden and the hand icon shown here, whatever
		// _WeaponState holds. The matching armed layout appears only when SetWeaponState runs.
		iconPistol.SetActive (false);
		iconRifle.SetActive (false);
		iconMachinGun.SetActive (false);
		iconBat.SetActive (false);
		iconHand.SetActive (true);
		pistol.SetActive (false);
		rifle.SetActive (false);
		machineGun.SetActive (false);
		bat.SetActive (false);
		iconShoot.SetActive (false);


		iconCar.SetActive (true);
		iconStrike.SetActive (true);
		// Indexes 11 to 13 are read only when a kick icon exists. Otherwise batStrikeAudio,
		// jabAudio and kickAudio stay null, which is why the strike coroutines check them before
		// playing.
		if (iconKick != null) {
			iconKick.SetActive (true);
			batStrikeAudio = GetComponents<AudioSource> () [11];
			jabAudio = GetComponents<AudioSource> () [12];
			kickAudio = GetComponents<AudioSource> () [13];
		}
			
		// The AudioSource array is indexed by position, and index 14 is read every time. Removing
		// or reordering sources on the object would move every sound to the wrong role or throw an
		// index error.
		shootAudio = GetComponents<AudioSource> () [0];
		alarmAudio = GetComponents<AudioSource> () [1];
		alarm1Audio = GetComponents<AudioSource> () [2];
		shootEmptyAudio = GetComponents<AudioSource> () [3];
		doorOpen = GetComponents<AudioSource> () [4];
		doorClose = GetComponents<AudioSource> () [5];
		carOut = GetComponents<AudioSource> () [6];
		pistolReload = GetComponents<AudioSource> () [7];
		moneyTake = GetComponents<AudioSource> () [8];
		strikeAudio = GetComponents<AudioSource> () [9];
		policeSuroundAudio = GetComponents<AudioSource> () [10];
		shootRifleAudio = GetComponents<AudioSource> () [14];

		// Adding 0 only redraws the money label from the static total, without the pickup sound.
		UpdateTextMoney (0, false); // call for update text for currents pans after load game

	
		// Resets another script's static flag. Static values outlive the scene reload that follows
		// a death.
		PoliceWalkScript._IsStartShootingTrigger = false; //after load

		// Draws whatever wanted level survived from before the scene loaded.
		SetStars ();

		//Appodeal
		string appKey = "YOUR_APPODEAL_APP_KEY";
		// Sets up Appodeal for interstitial and rewarded video. RunIndicator shows these ads
		// later.
		Appodeal.disableLocationPermissionCheck ();
		Appodeal.initialize (appKey, Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);

	}

	/// <summary>
	/// Time of the last Update tick. Update compares against it to run its body roughly every 0.25
	/// s.
	/// </summary>
	private float time = 0;

	// Update is called once per frame
	void Update ()
	{
		// Assigning Time.time instead of adding 0.25 means each tick lands on the first frame
		// after the interval, so ticks drift slightly. The per-tick amounts in RunIndicator assume
		// this rate.
		if (time + 0.25f < Time.time) {
			RunIndicator ();
			time = Time.time;

			//stop run because crime
			if (WalkinPersonScript.needRun == true && _CurrentStar < 3 && lastTimeCrime + timeLastCrimeMinStopRun*_CurrentStar < Time.time) {
				// This clearing runs only below 3 stars. From 3 stars up, Update sets needRun back
				// to true on every tick.
				WalkinPersonScript.needRun = false;
			}

			//police attacks by zones shooting
			if (_CurrentStar >= 2 && !PoliceWalkScript._IsStartCatch) {
				// _IsStartCatch works as a latch that fires once: it is set straight after the
				// coroutine starts, so zone shooting begins once per catch, not on every tick.
				StartCoroutine (StartZoneShooting ());
				PoliceWalkScript._IsStartCatch = true;
				SetStars ();
			}

			//autoswitch for star from 2 to 1
			if (_CurrentStar == 2 && Time.time - _Star2LastTimeSet > 60f) {
				// Only exactly 2 stars decays. For example, if _Star2LastTimeSet is 100 s, the
				// level drops to 1 on the first tick after 160 s, unless something refreshes that
				// time first.
				_CurrentStar = 1;
				SetStars ();
			}

			// policeCarFirstAdditionalLaunched is never cleared in this class, so the extra car
			// launches once per scene load.
			if (_CurrentStar >= 3) {
				if (!policeCarFirstAdditionalLaunched) {
					StartCoroutine (LaunchPoliceCarsFirstAdditional ());
					policeCarFirstAdditionalLaunched = true;
					SetStars ();
				}
				WalkinPersonScript.needRun = true;
			}

			if (_CurrentStar >= 5 && !policeCarAdditionalLaunched) {
				StartCoroutine (LaunchPoliceCarsAdditional ());
				policeCarAdditionalLaunched = true;
				SetStars ();
			}

			//sit in car - saving player position
			if (_IsCarControll) {
				// Keeps the hidden, collider-less player on the driven car, so the player's
				// position follows the car. It updates only on ticks, so it can trail the car by
				// up to 0.25 s.
				transform.position = _CarGangedForDrive.transform.position;
				transform.rotation = _CarGangedForDrive.transform.rotation;
			}


			// isPoliceSuroundVoicePlaing stays set for the 20 s of PoliceSuroundVoice, so the
			// warning plays at most once in that time.
			if (_IsPoliceSuround && !_IsDead && !isPoliceSuroundVoicePlaing) {
				StartCoroutine (PoliceSuroundVoice());
			}

			// isHelicopterInAir is cleared only in TakeDead, so the helicopter and its hint appear
			// once per life.
			if (_CurrentStar > 4 && !isHelicopterInAir && !_IsDead) {
				helicopter.SetActive (true);
				isHelicopterInAir = true;
				StartCoroutine (ShowTextImageMessageHelp (TalkigsScript.HelicopterMessage [GameControllerScript._currentLang]));
			}

			//automatic fount and aim for shoot
			if (_WeaponState > 1 && !_IsFindingAimForShoot && !_IsJabStrikeShootNow) {
				// Starts one aim search per tick for guns. The crosshair therefore moves at most
				// four times a second, and it stops following targets during shots and strikes.
				StartCoroutine(FindAimForShoot ());
			}
		}
	}

	void OnApplicationPause (bool pauseStatus)
	{
		// Runs on resume, not on pause. A dead player is skipped because TakeDead has already
		// hidden the controls.
		if (!pauseStatus) {// if focus backup
			if (!_IsDead) {
				ReactivateJoystick ();
			}
		}
	}

	void ReactivateJoystick ()
	{
		// Switching activated off and back on is the pattern used all through this class before
		// any action that must not mix with held stick input.
		joystickScript.activated = false;
		joystickScript.activated = true;
		isRun = false;
		isWalk = false;
		if (_WeaponState < 3) {
			animControll.SetTrigger ("Idle");
		} else {
			animControll.SetTrigger ("IdleRifle");
		}
	}

	/// <summary>
	/// A car hit costs 10 health and plays the slip animation. Movement is locked until
	/// RestartAfterAccidentByCar gives the joystick back.
	/// </summary>
	public void AccidentByCar ()
	{
		if (_IsDead) { 
			return;
		}

		// With needIterate false this does not change the weapon; it only reapplies the layout and
		// joystick setup for the current one.
		if (_WeaponState > 0) {
			SetWeaponState (false);
		}

		currentHealth -= 10;
		healthSlider.value = currentHealth / 100f;
		animControll.SetTrigger ("Slip");

		if (currentHealth <= levelHealthForMessageHelp && !isTextImageMessageHelpShowen) { //messages after damage
			StartCoroutine (ShowTextImageMessageHelp (TalkigsScript.HospitalMessage [GameControllerScript._currentLang]));
		}
		joystickScript.enabled = false;
		StartCoroutine (RestartAfterAccidentByCar ());
	}

	/// <summary>
	/// Reuses isJabbing as a movement lock while the slip plays. Health of exactly 0 continues
	/// here; only a negative value starts TakeDead.
	/// </summary>
	public IEnumerator RestartAfterAccidentByCar ()
	{
		isJabbing = true; // for blocking walking
		if (currentHealth < 0) {
			StartCoroutine (TakeDead (null));
		} else {
			yield return new WaitForSeconds (0.5f);
			joystickScript.enabled = true;
			StartStopAnimation ();
		}
		isJabbing = false;
	}

	public void StartRunAnimation ()
	{
		// The trigger fires only on the change into running. Animator speed is also reset here
		// because walking scales it with stick tilt.
		if (!isRun) {
			joystickScript.tmSpeed = tmSpeedCurrent;
			animControll.speed = 1;
			if (_WeaponState < 3) {
				animControll.SetTrigger ("Run");
			} else {
				animControll.SetTrigger ("RunRifle");
			}
			isRun = true;
		}
		isWalk = false;
		isReadyFight = false;
	}

	/// <summary>
	/// Called with the stick vector. A tilt above 0.55 runs if stamina allows; a smaller tilt
	/// walks. For example, a tilt of 0.8 runs and a tilt of 0.4 walks.
	/// </summary>
	public void MovingByJoyStick (Vector2 vectorMove)
	{
		// Zeroing the speed while a strike, rest or hit reaction is running stops the joystick
		// from sliding the character during that animation.
		if (isJabbing || isResting || isByDamage) {
			joystickScript.tmSpeed = 0;
			return;
		}

		if (canWalk) {
			joystickScript.tmSpeed = tmSpeedCurrent;
		}
		// Starts a new StartTightToRun on every call while the flag is set, so several may overlap
		// until the first one clears the flag after 1 s.
		if (_IsTightToRun) {
			StartCoroutine (StartTightToRun ());
		}

		if (canRun && vectorMove.magnitude > 0.55f) {
			StartRunAnimation ();
		} else if (canWalk) {
			StartWalkAnimation ();
			// Slows walking only at speeds above 4. For example, a start speed of 6 walks at 4.2,
			// and a tilt of 0.4 plays the animation at 0.4 × 2.5 = 1.0. After a rest the speed is
			// 2, so walking keeps that speed and does not rescale the animation.
			if (tmSpeedCurrent > 4) {
				joystickScript.tmSpeed = tmSpeedCurrent * 0.7f;
				animControll.speed = vectorMove.magnitude * 2.5f;
			}
		} else {
			StartStopAnimation ();
		}
	}
		
	public void MovingByTouchPad(Vector2 vectorMove)
	{
		// Ignores the vector. It only copies the camera yaw into both joysticks, so stick
		// directions stay relative to where the camera is looking.
		if (joystickScript.isActiveAndEnabled) {
			joystickScript.tmAdditionnalRotation = cameraPoint.transform.rotation.eulerAngles.y;
		}
		if (joystickShootScript.isActiveAndEnabled) {
			joystickShootScript.tmAdditionnalRotation = cameraPoint.transform.rotation.eulerAngles.y;
		}
	}

	public void StartWalkAnimation ()
	{
		// The camera yaw is re-synced only on the change into walking, to match the sync that
		// touchpad movement does.
		if (!isWalk) {
			if (_WeaponState < 3) {
				animControll.SetTrigger ("Walk");
			} else {
				animControll.SetTrigger ("WalkRifle");
			}
			if (joystickScript.isActiveAndEnabled) {
				joystickScript.tmAdditionnalRotation = cameraPoint.transform.rotation.eulerAngles.y;
			}
			if (joystickShootScript.isActiveAndEnabled) {
				joystickShootScript.tmAdditionnalRotation = cameraPoint.transform.rotation.eulerAngles.y;
			}
			isWalk = true;
		}
		isRun = false;
		isReadyFight = false;
		// Once police have come out of their cars, walking silences both alarm sounds.
		if (PoliceWalkScript._IsPoliceLaunchedFromCar) {
			alarmAudio.Stop ();
			alarm1Audio.Stop ();
		}
	}

	public void StartStopAnimation ()
	{
		// Does nothing while dead, so no idle or ready-fight trigger overrides the death
		// animation.
		if (!_IsDead) {
			if (_WeaponState < 3) {
				animControll.SetTrigger ("Idle");
			} else {
				animControll.SetTrigger ("IdleRifle");
			}
		
			// Uses the fighting stance if a living pedestrian is within 3 m.
			// CheckNearByWalkingPersons also turns the player to face that pedestrian.
			if (CheckNearByWalkingPersons ()) {
				SetReadyFight ();
			} else {
				isReadyFight = false;
			}
			isRun = false;
			isWalk = false;
		}
	}

	public IEnumerator StopForShooting ()
	{ // called only from shoot action
		// The short delay lets the shot trigger start before idle is set. After it, the gun,
		// crosshair and ammo text are shown, and the move joystick is swapped for the shoot
		// joystick and touchpad.
		yield return new WaitForSeconds (0.05f);
		if (_WeaponState < 3) {
			animControll.SetTrigger ("Idle");
		} else {
			animControll.SetTrigger ("IdleRifle");
		}
		if (_WeaponState == 2) {
			pistol.SetActive (true);
			pistolAim.SetActive (true);
			bulletText.enabled = true;
			joystickScript.enabled = false;
			joystickShootScript.enabled = true;
			touchPadShootScript.SetActive (true);
			touchPadStrikeScript.SetActive (false);
		} else if (_WeaponState == 3) {
			rifle.SetActive (true);
			pistolAim.SetActive (true);
			bulletText.enabled = true;
			joystickScript.enabled = false;
			joystickShootScript.enabled = true;
			touchPadShootScript.SetActive (true);
			touchPadStrikeScript.SetActive (false);
		} else if (_WeaponState == 4) {
			machineGun.SetActive (true);
			pistolAim.SetActive (true);
			bulletText.enabled = true;
			joystickScript.enabled = false;
			joystickShootScript.enabled = true;
			touchPadShootScript.SetActive (true);
			touchPadStrikeScript.SetActive (false);
		}
	}

	public void SwithCars ()
	{ // call only from button
		// Shows or hides the whole cars parent object each time it is pressed.
		cars.SetActive (!cars.activeSelf);
	}

	public void StartJabAnimation ()
	{
		// A new jab is ignored while any strike or hit reaction is running. Both joysticks are
		// reset so a held stick does not carry on into the strike.
		if (!isJabbing && !isByDamage) {
			joystickScript.activated = false;
			joystickScript.activated = true;
			joystickShootScript.activated = false;
			joystickShootScript.activated = true;
			StartCoroutine (StartJab ());
		}
	}

	public void StartKickAnimation ()
	{
		if (!isJabbing && !isByDamage) {
			joystickScript.activated = false;
			joystickScript.activated = true;
			joystickShootScript.activated = false;
			joystickShootScript.activated = true;
			StartCoroutine (StartKickStrike ());
		}
	}

	/// <summary>
	/// The full timeline is 0.25 s wind-up, 0.6 s with the hitbox on and 0.2 s recovery, 1.05 s in
	/// all, with the joystick disabled throughout. Random.Range on ints excludes 3, so it picks
	/// "Jab", "Jab1" or "Jab2"; only "Jab1" counts as a body strike.
	/// </summary>
	public IEnumerator StartJab ()
	{
		isJabbing = true;
		_IsJabStrikeShootNow = true;
		_HandStrikePowerMulty = 1;
		joystickScript.enabled = false;
		animControll.speed = 2;
		int randJab = Random.Range (0, 3);
		string jabStr = "Jab";
		if (randJab > 0) {
			jabStr += randJab.ToString ();
		}
		if (randJab == 1) {
			_IsHeadStrike = false;
		} else {
			_IsHeadStrike = true;
		}
		animControll.SetTrigger (jabStr);
		yield return new WaitForSeconds (0.25f);
		jabSphereCollider.enabled = true;
		if (jabAudio != null) {
			jabAudio.Play ();
		}
		yield return new WaitForSeconds (0.6f);
		jabSphereCollider.enabled = false;
		yield return new WaitForSeconds (0.2f);
		joystickScript.enabled = true;
		animControll.speed = 1;
		isJabbing = false;
		_IsJabStrikeShootNow = false;

		// The exit-menu hint appears after the first finished jab at waypoint 0, and
		// isShonenHelpMenuExit keeps it to once per scene load.
		if (!isShonenHelpMenuExit && GameControllerScript._currentWayPoint == 0) {
			isShonenHelpMenuExit = true;
			StartCoroutine (ShowTextImageMessageHelp (TalkigsScript.ExitMenuMessage [GameControllerScript._currentLang]));
		}
	}

	private bool isShonenHelpMenuExit;

	/// <summary>
	/// Called through the shoot button when the bat is held. Speed is zeroed instead of disabling
	/// the joystick. The timeline is 0.25 s wind-up, 0.2 s hitbox and 1 s recovery, 1.45 s in all,
	/// and it always counts as a head strike.
	/// </summary>
	public IEnumerator StartBatStrike ()
	{
		joystickScript.activated = false;
		joystickScript.activated = true;
		isJabbing = true;
		_IsJabStrikeShootNow = true;
		_HandStrikePowerMulty = 1;
		joystickScript.tmSpeed = 0;
		_IsHeadStrike = true;
		animControll.SetTrigger ("BiteStrike");
		yield return new WaitForSeconds (0.25f);
		jabSphereCollider.enabled = true;
		if (batStrikeAudio != null) {
			batStrikeAudio.Play ();
		}
		yield return new WaitForSeconds (0.2f);
		jabSphereCollider.enabled = false;
		yield return new WaitForSeconds (1f);
		joystickScript.tmSpeed = tmSpeedCurrent;
		isJabbing = false;
		_IsJabStrikeShootNow = false;
	}

	/// <summary>
	/// Kicks use strike multiplier 3 and the same random choice of animation as the jab. The hitbox
	/// is on for 0.2 s, and the kick lasts 0.7 s in all.
	/// </summary>
	public IEnumerator StartKickStrike ()
	{
		isJabbing = true;
		_IsJabStrikeShootNow = true;
		// Must be set before the hitbox is enabled, so that anything hit during the window sees
		// the kick multiplier.
		_HandStrikePowerMulty = 3;
		joystickScript.tmSpeed = 0;
		int randKick = Random.Range (0, 3);
		string kickStr = "Kick";
		if (randKick > 0) {
			kickStr += randKick.ToString ();
		}
		if (randKick == 1) {
			_IsHeadStrike = false;
		} else {
			_IsHeadStrike = true;
		}
		animControll.SetTrigger (kickStr);
		if (kickAudio != null) {
			kickAudio.Play ();
		}
		yield return new WaitForSeconds (0.25f);
		jabSphereCollider.enabled = true;
		jabAudio.Play ();
		yield return new WaitForSeconds (0.2f);
		jabSphereCollider.enabled = false;
		yield return new WaitForSeconds (0.25f);
		joystickScript.tmSpeed = tmSpeedCurrent;
		isJabbing = false;
		_IsJabStrikeShootNow = false;
	}

	int sec;
	string secT = string.Empty, minT = string.Empty;

	/// <summary>
	/// Runs from the Update tick. It updates the clock, stamina and ad timing. The clock shows play
	/// time plus additionalTime as mm:ss; for example, 125.7 s becomes "02:05". Minutes do not roll
	/// over into hours, so 6000 s shows "100:00".
	/// </summary>
	public void RunIndicator ()
	{//timer update
		sec = (int)(Time.time + additionalTime);
		secT = (sec % 60).ToString ();
		if (sec % 60 < 10) {
			secT = "0" + secT;
		}
		minT = (sec / 60).ToString ();
		if (sec / 60 < 10) {
			minT = "0" + minT;
		}
		currentTimeText.text = minT + ":" + secT;
		// Writes the fill only when it changes, to avoid redrawing the image every tick.
		if (currentRunEnergy != sliderRun.fillAmount) {
			sliderRun.fillAmount = currentRunEnergy;
		}
		if (isRun) {
			currentRunEnergy += 0.015f*currentRunEnergyCoefMulty;
			// Tiredness locks both running and walking, and RestFromRun gives them back in stages.
			if (currentRunEnergy >= 1) {
				isResting = true;
				StartStopAnimation ();
				StartCoroutine (RestFromRun ());
				canRun = false;
				canWalk = false;
			}
		} else if (currentRunEnergy > 0) {
			// Recovery drops 0.02 per tick. From 1 it falls below 0.25 after 38 ticks, about 9.5
			// s, and at that point running is allowed again at the start speed. It stops lowering
			// once the value is 0 or below, so it can end slightly under 0.
			currentRunEnergy -= 0.02f;
			if (currentRunEnergy < 0.25) {
				canRun = true;	
				joystickScript.tmSpeed = tmSpeedStart;
			}
		}
		//Appodeal
		if (sec % 200 == 0 && sec > 10 && sec > lastAppodealShow && !_IsCarControll) {
			// Fires at each multiple of 200 s on the game clock, and never while driving. Because
			// several ticks fall inside the same whole second, lastAppodealShow keeps it to one ad
			// per match. A rewarded video is preferred, with an interstitial when none is loaded.
			if (Appodeal.isLoaded (Appodeal.REWARDED_VIDEO)) {
				Appodeal.show (Appodeal.REWARDED_VIDEO);
			} else {
				AppodealAds.Unity.Api.Appodeal.show (Appodeal.INTERSTITIAL);
			}
			lastAppodealShow = sec;
		}
	}
	private int lastAppodealShow = 0;
	/// <summary>
	/// Scales how fast running tires the player. At 0.5, for example, a full bar takes about 33 s
	/// of running.
	/// </summary>
	public float currentRunEnergyCoefMulty = 1; // for run++

	/// <summary>
	/// The rest has three stages: a stop animation and idle for 1.7 s with no movement; walking at
	/// a third of the start speed for 7 s; then full speed and running again. With a start speed of
	/// 6, for example, the middle stage walks at 2.
	/// </summary>
	public IEnumerator RestFromRun ()
	{
		joystickScript.tmSpeed = 0;
		tmSpeedCurrent = 0;
		animControll.SetTrigger ("Stop");
		yield return new WaitForSeconds (0.7f);
		if (_WeaponState < 3) {
			animControll.SetTrigger ("Idle");
		} else {
			animControll.SetTrigger ("IdleRifle");
		}
		// isResting stays true until this point, so MovingByJoyStick holds the player still for
		// the whole 1.7 s first stage.
		yield return new WaitForSeconds (1f);
		isResting = false;
		canWalk = true; //block for walk when is resting
		isWalk = false;
		isRun = false;
		joystickScript.tmSpeed = tmSpeedStart / 3f;
		tmSpeedCurrent = joystickScript.tmSpeed;
		// Running comes back here even if the fatigue bar is still above 0.25. RunIndicator may
		// also turn it back on earlier.
		yield return new WaitForSeconds (7);
		canRun = true;
		joystickScript.tmSpeed = tmSpeedStart;
		tmSpeedCurrent = tmSpeedStart;
		isWalk = false;
		isRun = false;
	}

	/// <summary>
	/// Replaces the shared target-radar list with the objects named CarRadarPoint and
	/// TargetRadarPoint, then rebuilds the radar. GameObject.Find returns null for a missing or
	/// inactive object, and that null is added as well.
	/// </summary>
	public void SetRadarPoint ()
	{ //only one point - for target
		RadarScript.trackedObjects.Clear ();
		GameObject radarPoint = GameObject.Find ("CarRadarPoint");
		RadarScript.trackedObjects.Add (radarPoint);
		radarPoint = GameObject.Find ("TargetRadarPoint");
		RadarScript.trackedObjects.Add (radarPoint);
		GetComponentInChildren<RadarScript> ().createRadarObjects ();
	}

	public void SetRadarCarPoint ()
	{ //only cars + car player
		// Tracks only tagged car points within 30 m of the player when it runs. In this class it
		// runs only from Start, so the set shows the cars near where the player was when it ran.
		RadarCarScript.trackedObjects.Clear ();
		GameObject[] carPoints;
		carPoints = GameObject.FindGameObjectsWithTag ("CarRadarPoint");
		foreach (GameObject point in carPoints) {
			if (Vector3.Distance (transform.position, point.transform.position) < 30f) {
				RadarCarScript.trackedObjects.Add (point);
			}
		}
		GetComponentInChildren<RadarCarScript> ().createRadarObjects ();
	}

	/// <summary>
	/// True while a hit reaction plays. The melee and bullet hit handlers in OnTriggerEnter and
	/// StartJabAnimation check it to ignore new hits and strikes. Bullet hits lower health without
	/// setting it.
	/// </summary>
	private bool isByDamage;

	public GameObject _CarFuelSlider;

	/// <summary>
	/// Only the first matching branch runs, so the order of the tag checks matters.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{
		// Collider.ToString includes the collider type, so this counts only an enemy's
		// sphere-collider strike hitbox, and only when the player is not striking or already
		// reeling.
		if (!isJabbing && !isByDamage && other.gameObject.tag == "Enemy" && other.ToString ().Contains ("SphereCollider")) { //strike hit human in left hand head
			transform.LookAt (other.transform);
			StartCoroutine (TakeDamageFromJab ());
		} else if (!isByDamage && other.gameObject.tag == "BulletPolice") {// to player by police
			// The bullet's grandparent is passed on as the shooter, so a death camera can look at
			// it. Deactivating the bullet stops one bullet from counting twice.
			StartCoroutine (TakeDamageFromBullet (other.transform.parent.parent));
			other.gameObject.SetActive (false);
		} else if (!isByDamage && other.gameObject.tag == "BiteStrike") {// to player by police
			// The player is turned toward the grandparent of the bite hitbox only after the
			// reaction has started.
			StartCoroutine (TakeDamageFromBiteStrike ());
			transform.LookAt (other.transform.parent.parent);
		} else if (other.gameObject.tag == "BulletMag") {
			// An ammo pickup refills all three guns only if the player owns any gun. It is
			// consumed either way.
			if (_IsGotPistol || _IsGotRifle || _IsGotMachinGan) {
				currentBullets += 20;
				currentBulletsRifle += 15;
				currentBulletsMachineGan += 150;
				if (_WeaponState == 2) {
					bulletText.text = currentBullets.ToString ();
				} else if (_WeaponState == 3) {
					bulletText.text = currentBulletsRifle.ToString ();
				} else if (_WeaponState == 4) {
					bulletText.text = currentBulletsMachineGan.ToString ();
				}
				pistolReload.Play ();
			}
			other.gameObject.SetActive (false);
		} else if (other.gameObject.tag == "Pistol") {
			// Taking a pistol also adds ammo for all three weapons and disarms the pedestrian it
			// came from. SetWeaponState(false) then reapplies the current weapon's layout, but
			// does not switch weapons.
			if(!_IsGotPistol){
				_IsGotPistol = true;
			}
			currentBullets += 20;
			currentBulletsRifle += 15;
			currentBulletsMachineGan += 150;
			if (_WeaponState == 2) {
				bulletText.text = currentBullets.ToString ();
			} else if (_WeaponState == 3) {
				bulletText.text = currentBulletsRifle.ToString ();
			} else if (_WeaponState == 4) {
				bulletText.text = currentBulletsMachineGan.ToString ();
			}
			other.gameObject.GetComponentInParent<WalkinPersonScript> ().isHavePistol = false;
			other.gameObject.GetComponentInParent<WalkinPersonScript> ().isReadyShoot = false;
			other.gameObject.SetActive (false);

			pistolReload.Play ();
			SetWeaponState (false);
		} else if (other.gameObject.tag == "Bat") {
			// The bat only becomes available; the player switches to it later by cycling with
			// SetWeaponState.
			if(!_IsGotBat){
				_IsGotBat = true;
			}
			other.gameObject.SetActive (false);
		} else if (GameControllerScript._IsZombieGame && other.gameObject.tag != "Ground") {
			// In zombie mode, any trigger that does not match a branch above and is not the ground
			// stops the player and pushes them back.
			StartCoroutine (StopBeforeCollider ());
		}
	}

	private void Damage (Transform transform)
	{
		transform.LookAt (transform);
		StartCoroutine (TakeDamageFromJab ());
	}

	public IEnumerator StopBeforeCollider ()
	{ //if zombies
		// The backward velocity change of 4 is applied at once. Walking is locked for 0.7 s, then
		// the player goes back to idle at tmSpeedCurrent.
		joystickScript.tmSpeed = 0;
		canWalk = false;
		GetComponent<Rigidbody> ().AddForce (-transform.forward * 4, ForceMode.VelocityChange);
		animControll.SetTrigger ("Stop");
		yield return new WaitForSeconds (0.7f);
		if (_WeaponState < 3) {
			animControll.SetTrigger ("Idle");
		} else {
			animControll.SetTrigger ("IdleRifle");
		}
		joystickScript.tmSpeed = tmSpeedCurrent;
		canWalk = true;
		isWalk = false;
		isRun = false;
	}

	public void UpdateHealthSlider ()
	{
		// The slider runs from 0 to 1 and health from 0 to 100; for example, 45 health shows as
		// 0.45.
		healthSlider.value = currentHealth / 100f;
	}

	public IEnumerator TakeDamageFromBullet (Transform transformDamage)
	{ //take damage from police shoot
		// Each police bullet removes 20 health and never sets isByDamage, so hits in quick
		// succession all count. From 100 health, the fifth hit reaches 0 and starts TakeDead;
		// a dead player takes no more hits.
		if (_IsDead) {
			yield break;
		}
		bloodParticleSystem.Play ();
		currentHealth -= 20;
		healthSlider.value = currentHealth / 100f;
		if (currentHealth <= 0) {
			StartCoroutine (TakeDead (transformDamage));
		} else if (currentHealth <= levelHealthForMessageHelp && !isTextImageMessageHelpShowen) { //messages after damage
			StartCoroutine (ShowTextImageMessageHelp (TalkigsScript.HospitalMessage [GameControllerScript._currentLang]));
		}

		yield return null;
	}

	public IEnumerator TakeDamageFromBiteStrike ()
	{ //jab from policedog
		// The dog bite locks input for 0.1 + 0.4 + 0.75 = 1.25 s and knocks the player back with a
		// 400 impulse. When health reaches 0 it starts TakeDead and leaves isByDamage set.
		joystickScript.activated = false;
		isByDamage = true;
		bloodParticleSystem.Play ();
		animControll.SetTrigger ("TakeJab");
		yield return new WaitForSeconds (0.1f);
		GetComponent<Rigidbody> ().AddForce (-transform.forward * 400, ForceMode.Impulse);
		strikeAudio.Play ();
		currentHealth -= 10;
		healthSlider.value = currentHealth / 100f;
		if (currentHealth <= 0) {
			StartCoroutine (TakeDead (null));
		} else {
			if (currentHealth <= levelHealthForMessageHelp && !isTextImageMessageHelpShowen) { //messages after damage
				StartCoroutine (ShowTextImageMessageHelp (TalkigsScript.HospitalMessage [GameControllerScript._currentLang]));
			}

			yield return new WaitForSeconds (0.4f);
			// Goes back to the fighting stance if the player was in it before the bite; otherwise
			// to the idle pose for the current weapon.
			if (isReadyFight) {
				animControll.SetTrigger ("ReadyFight");
			} else {
				if (_WeaponState < 3) {
					animControll.SetTrigger ("Idle");
				} else {
					animControll.SetTrigger ("IdleRifle");
				}
			}
			yield return new WaitForSeconds (0.75f);
			isByDamage = false;
		}
		transform.rotation = new Quaternion (0, transform.rotation.y, transform.rotation.z, transform.rotation.w);
		joystickScript.activated = true;
	}

	public IEnumerator TakeDamageFromJab ()
	{ // from police jab (only for 1 star)
		// Costs 5 health per hit, and only a negative value starts TakeDead, so 5 health survives
		// one more hit at 0.
		isByDamage = true;
		yield return new WaitForSeconds (0.1f);
		animControll.SetTrigger ("TakeJab");
		strikeAudio.Play ();
		currentHealth -= 5;
		healthSlider.value = currentHealth / 100f;
		if (currentHealth < 0) {
			StartCoroutine (TakeDead (null));
		} else {
			if (currentHealth <= levelHealthForMessageHelp && !isTextImageMessageHelpShowen) { //messages after damage
				StartCoroutine (ShowTextImageMessageHelp (TalkigsScript.HospitalMessage [GameControllerScript._currentLang]));
			}
			yield return new WaitForSeconds (0.4f);
			// If the player was moving, the flags are cleared and input comes back at once.
			// Otherwise the matching pose is set and input returns after 0.25 s more.
			if (isWalk || isRun) {
				isWalk = false;
				isRun = false;
				isByDamage = false;
			} else {
				if (isReadyFight) {
					animControll.SetTrigger ("ReadyFight");
				} else if (isWalk) {
					isWalk = false;
					isRun = false;
				} else {
					if (_WeaponState < 3) {
						animControll.SetTrigger ("Idle");
					} else {
						animControll.SetTrigger ("IdleRifle");
					}
				}
				yield return new WaitForSeconds (0.25f);
				isByDamage = false;
			}
		}
		transform.rotation = new Quaternion (0, transform.rotation.y, transform.rotation.z, transform.rotation.w);
	}

	public void SwitchCanvasControlCar (bool isToCar)
	{
		// Entering a car shows the images tagged CarControl and hides those tagged PersonControl.
		// It also hides the player by turning off the colliders, gravity and skinned meshes, while
		// Update keeps moving the player onto the car.
		if (isToCar) {
			Image[] controlPoints;
			controlPoints = canvasControl.GetComponentsInChildren<Image> ();
			foreach (Image point in controlPoints) {
				if (point.gameObject.tag == "CarControl") {
					point.enabled = true;
				} else if (point.gameObject.tag == "PersonControl") {
					point.enabled = false;
				}
			}
			// Gives the driven car's CarPlayerScript the fuel slider, so the slider only becomes
			// active when the field is set.
			if (_CarFuelSlider != null) {
				_CarFuelSlider.SetActive (true);
				_CarGangedForDrive.GetComponent<CarPlayerScript> ()._CarFuelSlider = _CarFuelSlider.GetComponentInChildren<Slider> ();
			}
			joystickScript.enabled = false;
			joystickCarScript.enabled = true;
			joystickShootScript.enabled = false;
			touchPadShootScript.gameObject.SetActive (false);
			touchPadStrikeScript.gameObject.SetActive (false);
			if (carSppedText != null) {
				carSppedText.gameObject.SetActive (true);
			}
			_IsCarControll = true;
			GetComponent<BoxCollider> ().enabled = false;
			GetComponent<CapsuleCollider> ().enabled = false;
			GetComponent<Rigidbody> ().useGravity = false;
			SkinnedMeshRenderer[] lSkin = GetComponentsInChildren<SkinnedMeshRenderer> ();
			foreach (SkinnedMeshRenderer item in lSkin) {
				item.enabled = false;
			}
			GetComponent<RadarCarScript> ()._IsShown = false;
			if (GameObject.Find ("RadarCarCamera").GetComponent<Camera> ()) {
				GameObject.Find ("RadarCarCamera").GetComponent<Camera> ().enabled = false;
			}
			// Hides the civilian driver models of both car objects, so nobody stays visible at the
			// wheel.
			if (_CarGangedNav.GetComponentInChildren<DriverScript> (true) && _CarGangedNav.GetComponentInChildren<DriverScript> (true).gameObject) {
				_CarGangedForDrive.GetComponentInChildren<DriverScript> (true).gameObject.SetActive( false);
				_CarGangedNav.GetComponentInChildren<DriverScript> (true).gameObject.SetActive (false);
			}

			animControll.SetTrigger ("Idle");
		} else {
			// Leaving a car reverses every step of entering. The touchpad choice depends on the
			// weapon: values below 2 use the strike pad, and guns use the shoot pad.
			Image[] controlPoints;
			controlPoints = canvasControl.GetComponentsInChildren<Image> ();
			foreach (Image point in controlPoints) {
				if (point.gameObject.tag == "CarControl") {
					point.enabled = false;
				} else if (point.gameObject.tag == "PersonControl") {
					point.enabled = true;
				}
			}
			joystickScript.enabled = true;
			joystickCarScript.enabled = false;
			joystickShootScript.enabled = false;
			if (_CarFuelSlider != null) {
				_CarFuelSlider.SetActive (false);
			}
			_IsCarControll = false;
			if (carSppedText != null) {
				carSppedText.gameObject.SetActive (false);
			}
			GetComponent<BoxCollider> ().enabled = true;
			GetComponent<CapsuleCollider> ().enabled = true;
			GetComponent<Rigidbody> ().useGravity = true;
			SkinnedMeshRenderer[] lSkin = GetComponentsInChildren<SkinnedMeshRenderer> ();
			foreach (SkinnedMeshRenderer item in lSkin) {
				item.enabled = true;
			}
			GetComponent<RadarCarScript> ()._IsShown = true;
			GameObject.Find ("RadarCarCamera").GetComponent<Camera> ().enabled = true;
			if (_WeaponState < 2) {
				touchPadStrikeScript.gameObject.SetActive (true);
				touchPadShootScript.gameObject.SetActive (false);
			} else {
				touchPadStrikeScript.gameObject.SetActive (false);
				touchPadShootScript.gameObject.SetActive (true);
			}
		}
	}

	public void RefreshControlCanvas ()
	{ //refresh for canvas
		// Applies the same control layout as SitInCar and SetWeaponState for the current mode and
		// weapon. It does not touch weapon models or animator triggers, then updates the mission
		// text.
		if (_IsCarControll) {
			Image[] controlPoints;
			controlPoints = canvasControl.GetComponentsInChildren<Image> ();
			foreach (Image point in controlPoints) {
				if (point.gameObject.tag == "CarControl") {
					point.enabled = true;
				} else if (point.gameObject.tag == "PersonControl") {
					point.enabled = false;
				}
			}
			joystickScript.enabled = false;
			joystickCarScript.enabled = true;
			joystickShootScript.enabled = false;
			touchPadShootScript.gameObject.SetActive (false);
			touchPadStrikeScript.gameObject.SetActive (false);
			if (carSppedText != null) {
				carSppedText.gameObject.SetActive (true);
			}
		} else {
			Image[] controlPoints;
			controlPoints = canvasControl.GetComponentsInChildren<Image> ();
			foreach (Image point in controlPoints) {
				if (point.gameObject.tag == "CarControl") {
					point.enabled = false;
				} else if (point.gameObject.tag == "PersonControl") {
					point.enabled = true;
				}
			}
			joystickScript.enabled = true;
			joystickCarScript.enabled = false;
			joystickShootScript.enabled = false;
			if (carSppedText != null) {
				carSppedText.gameObject.SetActive (false);
			}
			if (_WeaponState == 0) {
				iconPistol.SetActive (false);
				iconRifle.SetActive (false);
				iconMachinGun.SetActive (false);
				iconBat.SetActive (false);
				iconHand.SetActive (true);
				iconShoot.SetActive (false);

				iconCar.SetActive (true);
				iconStrike.SetActive (true);
				if (iconKick != null) {
					iconKick.SetActive (true);
				}
				joystickShootScript.enabled = false;
				touchPadShootScript.gameObject.SetActive (false);
				touchPadStrikeScript.gameObject.SetActive (true);
				joystickScript.enabled = true;
				pistolAim.SetActive (false);
				bulletText.enabled = false;
				radarCarCamera.SetActive (true);
			} else if (_WeaponState == 1) {
				iconBat.SetActive (true);
				iconPistol.SetActive (false);
				iconRifle.SetActive (false);
				iconMachinGun.SetActive (false);
				iconHand.SetActive (false);
				iconShoot.SetActive (true);

				iconCar.SetActive (true);
				iconStrike.SetActive (true);
				if (iconKick != null) {
					iconKick.SetActive (true);
				}
				joystickShootScript.enabled = false;
				touchPadShootScript.gameObject.SetActive (false);
				touchPadStrikeScript.gameObject.SetActive (true);
				joystickScript.enabled = true;
				pistolAim.SetActive (false);
				bulletText.enabled = false;
				radarCarCamera.SetActive (false);
			} else if (_WeaponState == 2) {
				iconPistol.SetActive (true);
				iconRifle.SetActive (false);
				iconMachinGun.SetActive (false);
				iconHand.SetActive (false);
				iconBat.SetActive (false);
				iconShoot.SetActive (true);

				iconCar.SetActive (false);
				iconStrike.SetActive (false);
				if (iconKick != null) {
					iconKick.SetActive (false);
				}
				joystickScript.enabled = false;
				joystickShootScript.enabled = true;
				touchPadShootScript.gameObject.SetActive (true);
				touchPadStrikeScript.gameObject.SetActive (false);
				pistolAim.SetActive (true);
				bulletText.enabled = true;
				radarCarCamera.SetActive (false);
				bulletText.text = currentBullets.ToString ();
			} else if (_WeaponState == 3) {
				iconRifle.SetActive (true);
				iconPistol.SetActive (false);
				iconMachinGun.SetActive (false);
				iconHand.SetActive (false);
				iconBat.SetActive (false);
				iconShoot.SetActive (true);

				iconCar.SetActive (false);
				iconStrike.SetActive (false);
				if (iconKick != null) {
					iconKick.SetActive (false);
				}
				joystickScript.enabled = false;
				joystickShootScript.enabled = true;
				touchPadShootScript.gameObject.SetActive (true);
				touchPadStrikeScript.gameObject.SetActive (false);
				pistolAim.SetActive (true);
				bulletText.enabled = true;
				bulletText.text = currentBulletsRifle.ToString ();
				radarCarCamera.SetActive (false);
			} else if (_WeaponState == 4) {
				iconRifle.SetActive (false);
				iconPistol.SetActive (false);
				iconMachinGun.SetActive (true);
				iconHand.SetActive (false);
				iconBat.SetActive (false);
				iconShoot.SetActive (true);

				iconCar.SetActive (false);
				iconStrike.SetActive (false);
				if (iconKick != null) {
					iconKick.SetActive (false);
				}
				joystickScript.enabled = false;
				joystickShootScript.enabled = true;
				touchPadShootScript.gameObject.SetActive (true);
				touchPadStrikeScript.gameObject.SetActive (false);
				pistolAim.SetActive (true);
				bulletText.enabled = true;
				bulletText.text = currentBulletsMachineGan.ToString ();
				radarCarCamera.SetActive (false);
			}

		}
		// The mission text is refreshed on every canvas refresh, so it follows the current
		// waypoint after loads and scene changes.
		SetMessageForMission ();
	}
	public void SetMessageForMission(){
		// Maps the current waypoint index to one of the mission strings, each indexed by the
		// current language. For example, waypoints 2, 16, 22 and 28 all show Mission4String.
		if (GameControllerScript._currentWayPoint == 0) {
			missionInfo.text = TalkigsScript.Mission1String [GameControllerScript._currentLang];
		} else if (GameControllerScript._currentWayPoint == 4 || GameControllerScript._currentWayPoint == 6 || GameControllerScript._currentWayPoint == 8 || GameControllerScript._currentWayPoint == 10 || GameControllerScript._currentWayPoint == 12 || GameControllerScript._currentWayPoint == 14 || GameControllerScript._currentWayPoint == 18 || GameControllerScript._currentWayPoint == 20 || GameControllerScript._currentWayPoint == 24 || GameControllerScript._currentWayPoint == 26 || GameControllerScript._currentWayPoint == 30 || GameControllerScript._currentWayPoint == 32) {
			missionInfo.text = TalkigsScript.Mission2String [GameControllerScript._currentLang];
		} else if (GameControllerScript._currentWayPoint == 1) {
			missionInfo.text = TalkigsScript.Mission3String [GameControllerScript._currentLang];
		} else if (GameControllerScript._currentWayPoint == 2 || GameControllerScript._currentWayPoint == 16 || GameControllerScript._currentWayPoint == 22 || GameControllerScript._currentWayPoint == 28) {
			missionInfo.text = TalkigsScript.Mission4String [GameControllerScript._currentLang];
		} else if (GameControllerScript._currentWayPoint == 3 || GameControllerScript._currentWayPoint == 17 || GameControllerScript._currentWayPoint == 23 || GameControllerScript._currentWayPoint == 29 || GameControllerScript._currentWayPoint == 35) {
			missionInfo.text = TalkigsScript.Mission5String [GameControllerScript._currentLang];
		} else if (GameControllerScript._currentWayPoint == 5 || GameControllerScript._currentWayPoint == 19) {
			missionInfo.text = TalkigsScript.Mission6String [GameControllerScript._currentLang];
		} else if (GameControllerScript._currentWayPoint == 7) {
			missionInfo.text = TalkigsScript.Mission7String [GameControllerScript._currentLang];
		} else if (GameControllerScript._currentWayPoint == 9 || GameControllerScript._currentWayPoint == 25) {
			missionInfo.text = TalkigsScript.Mission8String [GameControllerScript._currentLang];
		} else if (GameControllerScript._currentWayPoint == 11) {
			missionInfo.text = TalkigsScript.Mission9String [GameControllerScript._currentLang];
		} else if (GameControllerScript._currentWayPoint == 13) {
			missionInfo.text = TalkigsScript.Mission10String [GameControllerScript._currentLang];
		} else if (GameControllerScript._currentWayPoint == 15 || GameControllerScript._currentWayPoint == 21 || GameControllerScript._currentWayPoint == 27) {
			missionInfo.text = TalkigsScript.Mission11String [GameControllerScript._currentLang];
		} else if (GameControllerScript._currentWayPoint == 31) {
			missionInfo.text = TalkigsScript.Mission12String [GameControllerScript._currentLang];
		} else if (GameControllerScript._currentWayPoint == 33) {
			missionInfo.text = TalkigsScript.Mission13String [GameControllerScript._currentLang];
		} else if (GameControllerScript._currentWayPoint == 34) {
			missionInfo.text = TalkigsScript.Mission14String [GameControllerScript._currentLang];
		} else if (GameControllerScript._currentWayPoint == 36) {
			missionInfo.text = TalkigsScript.Mission15String [GameControllerScript._currentLang];
		} else {
			// Waypoints not listed, such as 37, leave the mission text empty.
			missionInfo.text = string.Empty;
		}
	}

	public IEnumerator SetNavDestnationForPoliceCar (Transform destinationT)
	{ //navi for police car (to player)
		// While driving, it waits 1.5 s first, then points each police car at the given transform
		// and sends its officer back in, 1.2 s apart. Five cars, for example, take 1.5 + 6 s. On
		// foot, all cars are pointed at once.
		if (_IsCarControll) {
			yield return new WaitForSeconds (1.5f);
		}
		CarScript[] _list = cars.GetComponentsInChildren<CarScript> ();
		foreach (CarScript car in _list) {
			// A run started for the car hands out nothing once the player is on foot again; the
			// run started on getting out points the cars at him.
			if (!_IsCarControll && destinationT != transform) {
				yield break;
			}
			car.positionPlayer = destinationT;
			if (_IsCarControll) {
				car.LaunchBackPoliceManInCar ();
				yield return new WaitForSeconds (1.2f);
			}
		}
		yield return null;
	}

	/// <summary>
	/// Called from the car button to get in or out. A car is two objects: _CarGangedNav, the world
	/// car with CarScript, and _CarGangedForDrive, the drivable copy with CarPlayerScript. Only one
	/// of them is active at a time, and the position and rotation are copied across on each switch.
	/// </summary>
	public void SitInCar ()
	{ //switch
		// Joysticks are turned off for the whole switch and back on at the end. The early return
		// below has to turn them on again itself.
		joystickScript.activated = false;//lock for blocking all joysticks (for blocking exit and seat animation conflicts)
		joystickShootScript.activated = false;
		if (_CarGangedForDrive == null) {
			joystickScript.activated = true;
			joystickShootScript.activated = true;
			return;
		}
		if (_IsCarControll) { //exit from car
			// On the way out, the world car takes over the driven car's pose, the controls switch
			// back, and the player is put at the car's exit point.
			_CarGangedNav.transform.position = _CarGangedForDrive.transform.position;
			_CarGangedNav.transform.rotation = _CarGangedForDrive.transform.rotation;
			_CarGangedForDrive.SetActive (false);
			_CarGangedNav.SetActive (true);
			SwitchCanvasControlCar (false);
			_CarGangedNav.GetComponentInChildren<CarScript> ()._IsOnRadarShown = true;
			transform.position = _CarGangedNav.GetComponentInChildren<CarScript> ()._PointExitCar.transform.position;
			StartCoroutine (SetNavDestnationForPoliceCar (transform));
			doorClose.Play ();
		} else { //seat in the don't gang car
			CarScript carScript = _CarGangedNav.GetComponentInChildren<CarScript> ();
			// A car can be taken only if it still has health and is marked ready.
			if (carScript.currentCarHealth > 0 && carScript._IsReadyForGanged) {
				carScript.SetGangedCarAlwaysVisible ();
				// The 0.1 drop places the drivable copy slightly lower than the world car.
				_CarGangedForDrive.transform.position = _CarGangedNav.transform.position + new Vector3 (0, -0.1f, 0);
				_CarGangedForDrive.transform.rotation = _CarGangedNav.transform.rotation;
				_CarGangedForDrive.SetActive (true);
				CameraCarTokenScript.tokenTransform = _CarGangedForDrive.transform;
				_CarGangedNav.SetActive (false);
				// If a driver is sitting inside, the drag-out sequence runs, and it switches the
				// controls to the car when it ends. An empty car switches at once.
				if (_CarGangedNav.GetComponentInChildren<DriverScript> (true) != null && _CarGangedNav.GetComponentInChildren<DriverScript> (true).gameObject.activeSelf) {
					StartCoroutine (SeatInCarAnimation2 ());
				} else {
					SwitchCanvasControlCar (true);
					doorClose.Play ();
					StartCoroutine (SetNavDestnationForPoliceCar (_CarGangedForDrive.transform));
				}
			}
		}
		// This runs straight away even when SeatInCarAnimation2 is still playing. That coroutine
		// disables the move joystick itself.
		joystickScript.activated = true;//enable for blocking all joysticks (for blocking exit and seat animation conflicts)
		joystickShootScript.activated = true;
	}
		

	public void UpdateTextMoney (int additionValue, bool needAudio)
	{ 
		// A negative value subtracts money, and the total is not kept from going below zero.
		currentMoney += additionValue;
		currentMoneyText.text = "$ " + currentMoney.ToString ();
		if (needAudio) {
			moneyTake.Play ();
		}
	}

	public void ExitApp ()
	{
		Application.Quit ();
	}

	/// <summary>
	/// Walks the player around the car along wayPointToSeatCarList to index 3, which is the door
	/// point, then plays opening, dragging out and sitting. It reads indexes 0 to 4, so the list
	/// needs at least five points.
	/// </summary>
	public IEnumerator SeatInCarAnimation ()
	{
		animControll.SetTrigger ("Run");
		Transform[] listWayP = _CarGangedNav.GetComponentInChildren<CarScript> ().wayPointToSeatCarList;
		float distance = 0;
		float distanceMin = 999999;
		int nearestTranIndex = 3;
		// Finds the nearest waypoint. If the list were empty, the index would stay at 3.
		for (int i = 0; i < listWayP.GetLength (0); i++) {
			distance = Vector3.Distance (transform.position, listWayP [i].position);
			if (distance < distanceMin) {
				distanceMin = distance;
				nearestTranIndex = i;
			}
		}
		// After facing the car, a nearest point below 3 that lies to the player's left is skipped
		// to the next one. A nearest 4 on the right jumps to 3, and a nearest 0 on the right
		// starts at 4. For example, a nearest 1 on the left starts the walk at 2, then 3.
		if (nearestTranIndex != 3) {
			transform.LookAt (_CarGangedNav.transform);
			Vector3 relativePoint = transform.InverseTransformPoint (listWayP [nearestTranIndex].position);
			if (nearestTranIndex < 3 && relativePoint.x < 0) {
				nearestTranIndex++;
			} else if (nearestTranIndex == 4 && relativePoint.x > 0) {
				nearestTranIndex = 3;
			} else if (nearestTranIndex == 0 && relativePoint.x > 0) {
				nearestTranIndex = 4;
			}
		}
		transform.LookAt (listWayP [nearestTranIndex]);
		// The NavMeshAgent is enabled only for this walk and turned off again after the loop.
		NavMeshAgent nav = GetComponent<NavMeshAgent> ();
		nav.enabled = true;		
		nav.destination = listWayP [nearestTranIndex].position;
		bool isBreaked = false;
		float countSec = 0;
		// Each loop waits 0.1 s and adds 0.1, so the walk gives up after about 10 s. Within 0.2 of
		// the stopping distance the next point is chosen: indexes climb to 3, and 4 goes straight
		// to 3.
		while (!isBreaked) {
			countSec += 0.1f;
			if (countSec > 10) {
				isBreaked = true;
				break;
			}
			if (!nav.pathPending) {
				if (nav.remainingDistance <= nav.stoppingDistance + 0.2f) {
					if (nearestTranIndex == 3) {
						isBreaked = true;
						break;
					} else {
						if (nearestTranIndex == 4) {
							nearestTranIndex = 3;
						} else {
							nearestTranIndex++;
						}
						nav.destination = listWayP [nearestTranIndex].position;
					}
				}
			}
			yield return new WaitForSeconds (0.1f);
		}
		nav.enabled = false;
		animControll.SetTrigger ("Idle");
		transform.LookAt (_CarGangedNav.transform);
		animControll.SetTrigger ("OpenCar");
		// After arriving, the open, drag and sit stages take 3.4 s in all before the controls
		// switch to the car.
		yield return new WaitForSeconds (0.9f); //time for door animation - open
		yield return new WaitForSeconds (0.4f);
		animControll.SetTrigger ("DragFromCar");
		transform.LookAt (listWayP [2]);
		_CarGangedForDrive.GetComponentInChildren<DriverScript> ().DragFronCar ();
		yield return new WaitForSeconds (0.6f);
		transform.LookAt (_CarGangedNav.transform);
		animControll.SetTrigger ("SeatCar");
		yield return new WaitForSeconds (0.2f);
		yield return new WaitForSeconds (0.5f); //time for door animation - close
		yield return new WaitForSeconds (0.1f);
		yield return new WaitForSeconds (0.7f);
		SwitchCanvasControlCar (true);
	}

	/// <summary>
	/// Same walk around the car as SeatInCarAnimation. It then moves the camera to the object named
	/// WaypointTargetObject, teleports the player to the exit point to drag the driver out, hides
	/// the player's meshes, and switches to car controls about 2.9 s after arriving.
	/// </summary>
	public IEnumerator SeatInCarAnimation2 ()
	{
		animControll.SetTrigger ("Run");
		Transform[] listWayP = _CarGangedNav.GetComponentInChildren<CarScript> (true).wayPointToSeatCarList;
		float distance = 0;
		float distanceMin = 999999;
		int nearestTranIndex = 3;
		for (int i = 0; i < listWayP.GetLength (0); i++) {
			distance = Vector3.Distance (transform.position, listWayP [i].position);
			if (distance < distanceMin) {
				distanceMin = distance;
				nearestTranIndex = i;
			}
		}
		// Uses the same left and right choice of starting waypoint as SeatInCarAnimation.
		if (nearestTranIndex != 3) {
			transform.LookAt (_CarGangedNav.transform);
			Vector3 relativePoint = transform.InverseTransformPoint (listWayP [nearestTranIndex].position);
			if (nearestTranIndex < 3 && relativePoint.x < 0) {
				nearestTranIndex++;
			} else if (nearestTranIndex == 4 && relativePoint.x > 0) {
				nearestTranIndex = 3;
			} else if (nearestTranIndex == 0 && relativePoint.x > 0) {
				nearestTranIndex = 4;
			}
		}
		transform.LookAt (listWayP [nearestTranIndex]);
		NavMeshAgent nav = GetComponent<NavMeshAgent> ();
		nav.enabled = true;
		nav.destination = listWayP [nearestTranIndex].position;
		bool isBreaked = false;
		float countSec = 0;
		while (!isBreaked) {
			countSec += 0.1f;
			if (countSec > 10) {
				isBreaked = true;
				break;
			}
			if (!nav.pathPending) {
				if (nav.remainingDistance <= nav.stoppingDistance + 0.2f) {
					if (nearestTranIndex == 3) {
						isBreaked = true;
						break;
					} else {
						if (nearestTranIndex == 4) {
							nearestTranIndex = 3;
						} else {
							nearestTranIndex++;
						}
						nav.destination = listWayP [nearestTranIndex].position;

					}
				}
			}
			yield return new WaitForSeconds (0.1f);
		}
		nav.enabled = false;
		transform.LookAt (_CarGangedNav.transform);
		animControll.SetTrigger ("OpenCar");
		// The move joystick stays disabled until SwitchCanvasControlCar sets up car controls.
		joystickScript.enabled = false;
		//switch to camera on car and back
		GameObject waypointTarget = GameObject.Find("WaypointTargetObject");
		mainCamera.transform.position = waypointTarget.transform.position;
		mainCamera.transform.LookAt (transform);
			//get out
		yield return new WaitForSeconds (0.9f); //time for door animation - open
		doorOpen.Play ();
		// The door object is shown only for the 0.9 + 0.2 + 0.6 + 0.2 + 0.7 s it takes to open the
		// door, drag the driver out and get in.
		_CarGangedForDrive.GetComponent<CarPlayerScript> ().door.SetActive (true);
		yield return new WaitForSeconds (0.2f);
		transform.position = _CarGangedNav.GetComponentInChildren<CarScript> (true)._PointExitCar.transform.position;
		animControll.SetTrigger ("DragFromCar");
		transform.LookAt (listWayP [2]);
		_CarGangedForDrive.GetComponentInChildren<DriverScript> ().DragFronCar ();
		yield return new WaitForSeconds (0.6f);
		carOut.Play ();
		transform.LookAt (_CarGangedNav.transform);
		yield return new WaitForSeconds (0.2f);
		SkinnedMeshRenderer[] lSkin = GetComponentsInChildren<SkinnedMeshRenderer> ();
		foreach (SkinnedMeshRenderer item in lSkin) {
			item.enabled = false;
		}
		yield return new WaitForSeconds (0.7f);
		_CarGangedForDrive.GetComponent<CarPlayerScript> ().door.SetActive (false);
		doorClose.Play ();
		yield return new WaitForSeconds (0.3f);

		// Marks the world car as taken before, then hands control to the car.
		_CarGangedNav.GetComponent<CarScript> ()._IsBeenGengedBefore = true;
		SwitchCanvasControlCar (true);

	}

	public void SetWeaponState (bool needIterate)
	{
		// Joysticks are reset even when driving, but while driving the weapon stays as it is.
		joystickScript.activated = false;
		joystickScript.activated = true;
		joystickShootScript.activated = false;
		joystickShootScript.activated = true;
		if (_IsCarControll) { //is controll car
			return;
		}
		if (needIterate) {
			// Moves only forward and skips slots the player does not own, with an unowned 4
			// wrapping to 0. For example, with only pistol and machine gun: 0→2, 2→4, 4→0. With
			// only the bat: 1 goes through 2, 3 and 4 to 0.
			_WeaponState++;
			if (_WeaponState > 4) {
				_WeaponState = 0;
			}
			if (_WeaponState == 1 && !_IsGotBat) {
				_WeaponState = 2;
			}
			if (_WeaponState == 2 && !_IsGotPistol) {
				_WeaponState = 3;
			}
			if (_WeaponState == 3 && !_IsGotRifle) {
				_WeaponState = 4;
			}
			if (_WeaponState == 4 && !_IsGotMachinGan) {
				_WeaponState = 0;
			}
		}
		// With the bat, the shoot icon and the strike touchpad are both shown; the shoot button
		// then runs StartBatStrike through ShootPistol.
		if (_WeaponState == 1) {
			animControll.SetTrigger ("Idle");
			iconPistol.SetActive (false);
			iconRifle.SetActive (false);
			iconMachinGun.SetActive (false);
			iconHand.SetActive (false);
			iconBat.SetActive (true);
			pistol.SetActive (false);
			rifle.SetActive (false);
			machineGun.SetActive (false);
			bat.SetActive (true);
			iconShoot.SetActive (true);
			iconCar.SetActive (false);
			iconStrike.SetActive (false);
			if (iconKick != null) {
				iconKick.SetActive (false);
			}
			joystickShootScript.enabled = false;
			touchPadShootScript.gameObject.SetActive (false);
			touchPadStrikeScript.gameObject.SetActive (true);
			joystickScript.enabled = true;
			pistolAim.SetActive (false);
			bulletText.enabled = false;
			radarCarCamera.SetActive (false);
		} else if (_WeaponState == 2) {
			// For every gun the move joystick is replaced by the shoot joystick and the crosshair
			// and ammo count are shown. The car radar camera stays on only when unarmed.
			animControll.SetTrigger ("Idle");
			iconPistol.SetActive (true);
			iconRifle.SetActive (false);
			iconMachinGun.SetActive (false);
			iconHand.SetActive (false);
			iconBat.SetActive (false);
			iconShoot.SetActive (true);
			iconCar.SetActive (false);
			iconStrike.SetActive (false);
			if (iconKick != null) {
				iconKick.SetActive (false);
			}
			pistol.SetActive (true);
			rifle.SetActive (false);
			machineGun.SetActive (false);
			bat.SetActive (false);
			joystickScript.enabled = false;
			joystickShootScript.enabled = true;
			touchPadShootScript.gameObject.SetActive (true);
			touchPadStrikeScript.gameObject.SetActive (false);
			pistolAim.SetActive (true);
			bulletText.enabled = true;
			bulletText.text = currentBullets.ToString ();
			radarCarCamera.SetActive (false);
		} else if (_WeaponState == 3) {
			animControll.SetTrigger ("IdleRifle");
			iconRifle.SetActive (true);
			iconMachinGun.SetActive (false);
			iconPistol.SetActive (false);
			iconHand.SetActive (false);
			iconBat.SetActive (false);
			iconShoot.SetActive (true);
			iconCar.SetActive (false);
			iconStrike.SetActive (false);
			if (iconKick != null) {
				iconKick.SetActive (false);
			}
			rifle.SetActive (true);
			machineGun.SetActive (false);
			pistol.SetActive (false);
			bat.SetActive (false);
			joystickScript.enabled = false;
			joystickShootScript.enabled = true;
			touchPadShootScript.gameObject.SetActive (true);
			touchPadStrikeScript.gameObject.SetActive (false);
			pistolAim.SetActive (true);
			bulletText.enabled = true;
			bulletText.text = currentBulletsRifle.ToString ();
			radarCarCamera.SetActive (false);

		} else if (_WeaponState == 4) {
			animControll.SetTrigger ("IdleRifle");
			iconRifle.SetActive (false);
			iconMachinGun.SetActive (true);
			iconPistol.SetActive (false);
			iconHand.SetActive (false);
			iconBat.SetActive (false);
			iconShoot.SetActive (true);
			iconCar.SetActive (false);
			iconStrike.SetActive (false);
			if (iconKick != null) {
				iconKick.SetActive (false);
			}
			rifle.SetActive (false);
			machineGun.SetActive (true);
			pistol.SetActive (false);
			bat.SetActive (false);
			joystickScript.enabled = false;
			joystickShootScript.enabled = true;
			touchPadShootScript.gameObject.SetActive (true);
			touchPadStrikeScript.gameObject.SetActive (false);
			pistolAim.SetActive (true);
			bulletText.enabled = true;
			bulletText.text = currentBulletsMachineGan.ToString ();
			radarCarCamera.SetActive (false);
		} else {
			// Any state not handled above ends here and is stored as 0, unarmed.
			animControll.SetTrigger ("Idle");
			iconPistol.SetActive (false);
			iconRifle.SetActive (false);
			iconMachinGun.SetActive (false);
			iconBat.SetActive (false);
			iconHand.SetActive (true);
			pistol.SetActive (false);
			rifle.SetActive (false);
			machineGun.SetActive (false);
			bat.SetActive (false);
			iconShoot.SetActive (false);

			iconCar.SetActive (true);
			iconStrike.SetActive (true);
			if (iconKick != null) {
				iconKick.SetActive (true);
			}
			joystickShootScript.enabled = false;
			touchPadShootScript.gameObject.SetActive (false);
			touchPadStrikeScript.gameObject.SetActive (true);
			joystickScript.enabled = true;
			pistolAim.SetActive (false);
			bulletText.enabled = false;
			radarCarCamera.SetActive (true);
			_WeaponState = 0;
		}
	}
	public void ShootPistol (){//call from button
		// The machine gun has its own button and ShootMachineGun, so it is ignored here. While
		// unarmed this does nothing.
		if (_WeaponState == 4 || _IsJabStrikeShootNow) {
			return;
		}
		if (_WeaponState == 1) {//bat - strike
			StartCoroutine (StartBatStrike ());
		} else if (_WeaponState >= 2) {//shoot
			// With an empty gun the shoot joystick is reset and the empty click plays.
			if (_WeaponState == 2 && currentBullets > 0) {
				StartCoroutine (Shoot ());
			} else if (_WeaponState == 3 && currentBulletsRifle > 0) {
				StartCoroutine (Shoot ());
			} else {
				joystickShootScript.activated = false;
				joystickShootScript.activated = true;
				shootEmptyAudio.Play ();
			}
		}
	}

	public void ShootMachineGun ()
	{
		// An empty machine gun does not restart the click while it is still playing, so repeated
		// calls do not pile up clicks.
		if (_WeaponState != 4 || _IsJabStrikeShootNow) {
			return;
		}

		// Each shot is a separate call; the machine gun's short cooldown in Shoot sets how often
		// it can fire.
		if (currentBulletsMachineGan > 0) {
			StartCoroutine (Shoot ());
		} else {
			joystickShootScript.activated = false;
			joystickShootScript.activated = true;
			if (!shootEmptyAudio.isPlaying) {
				shootEmptyAudio.Play ();
			}

		}
	}

	public IEnumerator FindAimForShoot(){
		// The crosshair of the last target is pushed off screen once; a search without a target
		// leaves it there, so it does not grow every tick.
		if (AimCoordinate.distance > 0) {
			AimCoordinateFixed *= 1000;
		}
		// Shows the bullet object for 0.05 s, then picks the entry with the smallest distance. If
		// the list is empty, AimCoordinate stays a fresh AimDistance, and the crosshair is moved
		// to a target only when the chosen distance is above 0.
		AimCoordinateList.Clear ();
		_IsFindingAimForShoot = true;
		//bullets appear and dissapear
		bullet.SetActive (true);
		yield return new WaitForSeconds (0.05f);
		bullet.SetActive (false);
		_IsFindingAimForShoot = false;
		float minDist = 1000000;
		float upperCoef = -1.5f;
		AimCoordinate = new AimDistance ();
		foreach(AimDistance aim in AimCoordinateList){
			if (aim.distance < minDist) {
				minDist = aim.distance;
				AimCoordinate = aim;
			}
		}
		// Sets the height offset by distance: under 5 is +1.25, under 15 is +0.5, under 25 is
		// −0.25, under 35 is −0.75, and anything farther is −1.5.
		if (AimCoordinate.distance > 0) {		
			if (AimCoordinate.distance < 5) {
				upperCoef = 1.25f;
			} else if (AimCoordinate.distance < 15) {
				upperCoef = 0.5f;
			} else if (AimCoordinate.distance < 25) {
				upperCoef = -0.25f;
			} else if (AimCoordinate.distance < 35) {
				upperCoef = -0.75f;
			}
			Vector2 ViewportPosition = mainCamera.WorldToViewportPoint (AimCoordinate.position3d + new Vector3(0, upperCoef, 0));
			// Converts the viewport point to canvas units measured from the centre. For example,
			// on a 1920×1080 canvas the viewport point (0.75, 0.5) becomes (480, 0).
			AimCoordinateFixed = new Vector2 (
				ViewportPosition.x * gameCanvas.sizeDelta.x - gameCanvas.sizeDelta.x * 0.5f,
				ViewportPosition.y * gameCanvas.sizeDelta.y - gameCanvas.sizeDelta.y * 0.5f);
		}
		pistolAim.GetComponent<RectTransform>().anchoredPosition = AimCoordinateFixed;
	}


	public IEnumerator Shoot ()
	{
		// Ammo is taken at the start of the shot, and the ammo text is updated only at the end. A
		// pistol or rifle shot holds the lock for 0.05 + 0.25 + 0.3 = 0.6 s, a machine-gun shot
		// for 0.17 s.
		joystickShootScript.activated = false;
		joystickShootScript.activated = true;
		_IsJabStrikeShootNow = true;
		// Each gun gets a muzzle flash with random rotation and scale, so shots in a row do not
		// look the same.
		if (_WeaponState == 2) {
			currentBullets--;
			animControll.SetTrigger ("Shoot");
			//pistol
			pistolMuzzle.SetActive (true);
			pistolMuzzle.transform.Rotate (Vector3.forward * Random.Range (0f, 360f));
			pistolMuzzle.transform.localScale = new Vector3 (Random.Range (1.1f, 1.7f), Random.Range (1.1f, 1.7f), 1);
			shootAudio.Play ();
		} else if (_WeaponState == 3) {
			currentBulletsRifle--;
			animControll.SetTrigger ("ShootRifle");
			//rifle
			rifleMuzzle.SetActive (true);
			rifleMuzzle.transform.Rotate (Vector3.forward * Random.Range (0f, 360f));
			rifleMuzzle.transform.localScale = new Vector3 (Random.Range (1.6f, 2.4f), Random.Range (1.6f, 2.4f), 1.5f);
			shootRifleAudio.Play ();
		} else if (_WeaponState == 4) {
			currentBulletsMachineGan--;
			animControll.SetTrigger ("ShootRifle");
			//machinegun
			machineGunMuzzle.SetActive (true);
			machineGunMuzzle.transform.Rotate (Vector3.forward * Random.Range (0f, 360f));
			machineGunMuzzle.transform.localScale = new Vector3 (Random.Range (0.2f, 0.6f), Random.Range (0.2f, 0.6f), 0.15f);
			shootRifleAudio.Play ();
		}
		// The bullet object is shown for the life of the shot.
		bullet.SetActive (true);
		//time for shoot animation before police shooting
		yield return new WaitForSeconds (0.05f);
		if (_WeaponState == 2) {
			pistolMuzzle.SetActive (false);
		} else if (_WeaponState == 3) {
			rifleMuzzle.SetActive (false);
		} else if (_WeaponState == 4) {
			machineGunMuzzle.SetActive (false);
		}
		//bullets appear and dissapear, faster for machinegun
		if (_WeaponState == 4) {
			yield return new WaitForSeconds (0.12f);
		} else {
			yield return new WaitForSeconds (0.25f);
		}
		bullet.SetActive (false);
		// Only the machine gun skips the extra 0.3 s, which lets it fire again after 0.17 s, about
		// six shots a second.
		if (_WeaponState != 4) {
			yield return new WaitForSeconds (0.3f);
		}
		_IsJabStrikeShootNow = false;
		// Ammo counts are clamped at 0 after every shot.
		if (currentBullets < 0) {
			currentBullets = 0;
		}
		if (currentBulletsRifle < 0) {
			currentBulletsRifle = 0;
		}
		if (currentBulletsMachineGan < 0) {
			currentBulletsMachineGan = 0;
		}
		if (_WeaponState == 2) {
			bulletText.text = currentBullets.ToString ();
		} else if (_WeaponState == 3) {
			bulletText.text = currentBulletsRifle.ToString ();
		} else if (_WeaponState == 4) {
			bulletText.text = currentBulletsMachineGan.ToString ();
		}
	}

	public IEnumerator LaunchPoliceCarsFirstAdditional(){
		// Replaces the first alarm with the second one and sends one extra police car in, already
		// flagged to shoot.
		alarmAudio.Stop ();
		alarm1Audio.Play ();
		policeCarFirstAdditional.SetActive(true);
		policeCarFirstAdditional.GetComponent<CarScript>().isInShootingZone = true;
		yield return new WaitForSeconds (1);
	}

	public IEnumerator LaunchPoliceCarsAdditional ()
	{ 
		// Activates each extra police car that is still inactive, one every 7 s; cars already
		// active are skipped with no wait. For example, three inactive cars are all out after 14
		// s.
		alarmAudio.Stop ();
		alarm1Audio.Play ();
		PoliceWalkScript._IsPoliceLaunchedFromCar = false;
		foreach (GameObject policeCar in policeCarAdditional) {
			if (!policeCar.activeSelf) {
				policeCar.SetActive (true);
				policeCar.GetComponent<CarScript> ().isInShootingZone = true;
				yield return new WaitForSeconds (7);
			}
		}
	}

	public IEnumerator StartZoneShooting ()
	{
		// After a 3 s warning, the shooting trigger is set and the alarm plays.
		yield return new WaitForSeconds (3);
		PoliceWalkScript._IsStartShootingTrigger = true;
		alarmAudio.Play ();
		PoliceWalkScript._IsPoliceLaunchedFromCar = false;
		// Goes through every zone's object list and flags the cars and pedestrians whose zone
		// number matches the player's zone, read after the delay. Anything in other zones is left
		// alone.
		ZoneEnterScript[] zoneList = zones.GetComponentsInChildren<ZoneEnterScript> ();
		for (int i = 0; i < zoneList.GetLength (0); i++) {
			for(int k = 0;k < zoneList[i]._list.GetLength(0); k++){
				CarScript[] carList = zoneList [i]._list[k].GetComponentsInChildren<CarScript> ();
				if (carList != null) {
					foreach (CarScript car in carList) {
						if (car._ZoneNumber == ZoneEnterScript._ZonePlayerCurrentNumber) {
							car.isInShootingZone = true;
						}
					}
				}
				//shoot to humans
				WalkinPersonScript[] personList = zoneList [i]._list[k].GetComponentsInChildren<WalkinPersonScript> ();
				if (personList != null) {
					foreach (WalkinPersonScript person in personList) {
						if (person._ZoneNumber == ZoneEnterScript._ZonePlayerCurrentNumber) {
							person.isInShootingZone = true;
						}
					}
				}
			}
		}
		yield return null;
	}

	/// <summary>
	/// Sets the driven car's drag by speed band. Going forward, drag shrinks as speed rises; for
	/// example, a speed of 10 gives 0.001. The other direction uses 1 with fuel and 5 without.
	/// </summary>
	public void StartDrive (bool isFront)
	{
		if (isFront) {
			if (CarController.CurrentCarSpeed < 3) {
				_CarGangedForDrive.GetComponent<Rigidbody>().drag = 0.1f;
			} else if (CarController.CurrentCarSpeed < 8) {
				_CarGangedForDrive.GetComponent<Rigidbody>().drag = 0.01f;
			} else if (CarController.CurrentCarSpeed < 15) {
				_CarGangedForDrive.GetComponent<Rigidbody>().drag = 0.001f;
			} else if (CarController.CurrentCarSpeed < 25) {
				_CarGangedForDrive.GetComponent<Rigidbody>().drag = 0.0001f;
			} else if (CarController.CurrentCarSpeed < 40) {
				_CarGangedForDrive.GetComponent<Rigidbody>().drag = 0.000001f;
			} else {
				_CarGangedForDrive.GetComponent<Rigidbody>().drag = 0.0000001f;
			}
		} else {
			if (CarController._CanDriveFuel) {
				_CarGangedForDrive.GetComponent<Rigidbody>().drag = 1f;
			} else {
				_CarGangedForDrive.GetComponent<Rigidbody>().drag = 5f;
			}
		}
	}


	/// <summary>
	/// Coasting uses drag 0.2 with fuel. Without fuel the drag is 5, so the car stops quickly.
	/// </summary>
	public void StopDrive ()
	{
		if (CarController._CanDriveFuel) {
			_CarGangedForDrive.GetComponent<Rigidbody>().drag = 0.2f;
		} else {
			_CarGangedForDrive.GetComponent<Rigidbody>().drag = 5f;
		}
	}

	/// <summary>
	/// Stops both police alarm sounds.
	/// </summary>
	public void StopAllAudio ()
	{
		alarmAudio.Stop ();
		alarm1Audio.Stop ();
	}

	/// <summary>
	/// Hides the stars at 0. Otherwise it colours the first _CurrentStar images yellow and the rest
	/// black, in the order GetComponentsInChildren returns them; an Image on the stars object
	/// itself is included.
	/// </summary>
	public void SetStars ()
	{ //for strars wanted
		if (_CurrentStar == 0) {
			stars.SetActive (false);
		} else {
			stars.SetActive (true);
			Image[] starsImage;
			starsImage = stars.GetComponentsInChildren<Image> ();
			for (int i = 0; i < starsImage.GetLength (0); i++) {
				if (i < _CurrentStar) {
					starsImage [i].color = Color.yellow;
				} else {
					starsImage [i].color = Color.black;
				}
			}
		}

	}

	/// <summary>
	/// Search result of CheckNearByWalkingPersons, kept as a field.
	/// </summary>
	bool exists;

	/// <summary>
	/// Returns true straight away if the player is already in the fighting stance.
	/// </summary>
	private bool CheckNearByWalkingPersons ()
	{
		if (isReadyFight) {
			return true;
		}
		exists = false;
		GameObject people = GameObject.Find ("People");
		if (people) {
			WalkinPersonScript[] wList = people.GetComponentsInChildren<WalkinPersonScript> ();
			if (wList != null) {
				foreach (WalkinPersonScript walker in wList) {
					// Takes the first living pedestrian whose distance is above 0 and below 3, and
					// turns the player to face it at the player's own height. A distance of
					// exactly 0 is not counted.
					if (!walker.isDead && walker.distance < 3f && walker.distance > 0) {
						exists = true;
						transform.LookAt (walker.gameObject.transform.position + new Vector3 (0, transform.position.y - walker.gameObject.transform.position.y, 0));
						break;
					}
				}
			}
		}
		return exists;
	}

	/// <summary>
	/// Uses the fighting stance only when not already in it, not reeling, and with health not below
	/// 0.
	/// </summary>
	public void SetReadyFight ()
	{
		if (!isReadyFight && !isByDamage && currentHealth >= 0) {
			animControll.SetTrigger ("ReadyFight");
			isReadyFight = true;
		}
	}

	private bool isPoliceSuroundVoicePlaing; 

	public IEnumerator PoliceSuroundVoice ()
	{ // police surround say voice - only one time and repeating
		// The warning can be heard again only after 20 s. _IsPoliceSuround is cleared then, so
		// another event must set it again.
		isPoliceSuroundVoicePlaing = true;
		policeSuroundAudio.Play ();
		yield return new WaitForSeconds (20);
		isPoliceSuroundVoicePlaing = false;
		_IsPoliceSuround = false;
	}

	/// <summary>
	/// True while in the fighting stance. Hit reactions read it to return to the stance, and moving
	/// clears it.
	/// </summary>
	private bool isReadyFight;

	/// <summary>
	/// The death sequence. _IsDead blocks car hits, resume handling and the idle triggers, and the
	/// whole joystick panel is hidden. A player who was driving is put back beside the world car.
	/// </summary>
	private IEnumerator TakeDead (Transform transformDamage)
	{
		_IsDead = true;
		radarCarCamera.SetActive (false);
		joystickScript.gameObject.transform.parent.gameObject.SetActive (false);
		pistol.SetActive (false);
		rifle.SetActive (false);
		machineGun.SetActive (false);
		bat.SetActive (false);
		if (_IsCarControll) {
			_CarGangedNav.transform.position = _CarGangedForDrive.transform.position;
			_CarGangedNav.transform.rotation = _CarGangedForDrive.transform.rotation;
			_CarGangedForDrive.SetActive (false);
			_CarGangedNav.SetActive (true);
			transform.position = _CarGangedNav.GetComponentInChildren<CarScript> ()._PointExitCar.transform.position;
		}
		animControll.SetTrigger ("Dead");
		GetComponent<Rigidbody> ().isKinematic = true;
		transform.position += new Vector3 (0, 0.1f, 0);
		isHelicopterInAir = false;
		// Deleting the save file under persistentDataPath means the restart begins a new game.
		File.Delete (Application.persistentDataPath + "/savedGamesgta1.gd"); // for new game start
		GameControllerScript.SetGameOver (true);
		yield return new WaitForSeconds (6.5f); //long animation Die
		//changing damage position
		if (transformDamage != null) {
			// When the killer is known (police bullet or helicopter), the camera circles to it
			// over 3.5 s. The sequence lasts 16.5 s with a known killer and 13 s without one.
			mainCamera.transform.LookAt (transformDamage);
			yield return new WaitForSeconds (1.5f); //long die some time
			mainCamera.transform.position += new Vector3 (-1f, 0, 0);
			mainCamera.transform.LookAt (transformDamage);
			yield return new WaitForSeconds (1f); //long die some time
			mainCamera.transform.position += new Vector3 (-1f, 1f, 0);
			mainCamera.transform.LookAt (transformDamage);
			yield return new WaitForSeconds (1f); //long die
			mainCamera.transform.position += new Vector3 (-1f, 0, 1f);
			mainCamera.transform.LookAt (transformDamage);
		}
		yield return new WaitForSeconds (1f); //long die
		canvasGameOver.SetActive (true);
		yield return new WaitForSeconds (5.5f); //long die
		// _IsDead is static, so it has to be cleared before the reload, or the new scene would
		// start as dead.
		_IsDead = false;
		SceneManager.LoadScene (0);
		//reloading for restart
	}


	public IEnumerator TakeBulletFromHelicopter (Transform transformHelicopter)
	{ //take damage from police shoot
		// Each helicopter hit costs 25 health. On foot it also locks input for 0.7 s; in a car it
		// only plays the sound. From 100, four hits leave 0 and only the fifth starts TakeDead.
		if (!_IsCarControll) {
			joystickScript.activated = false;
			isByDamage = true;
			bloodParticleSystem.Play ();
			yield return new WaitForSeconds (0.1f);
			strikeAudio.Play ();
			currentHealth -= 25;
			healthSlider.value = currentHealth / 100f;
			if (currentHealth < 0) {
				StartCoroutine (TakeDead (transformHelicopter));
			} else {
				yield return new WaitForSeconds (0.4f);
				yield return new WaitForSeconds (0.2f);
				isByDamage = false;
			}
			joystickScript.activated = true;
		} else {
			strikeAudio.Play ();
			currentHealth -= 25;
			healthSlider.value = currentHealth / 100f;
			if (currentHealth < 0) {
				StartCoroutine (TakeDead (transformHelicopter));
			}
		}
	}

	public void SwitchJoystick (bool switchValue)
	{
		// Switches all three joysticks on or off together.
		joystickCarScript.activated = switchValue;
		joystickScript.activated = switchValue;
		joystickShootScript.activated = switchValue;
	}

	//message help exit
	public IEnumerator ShowTextImageMessageHelp (string message)
	{ 
		// Shows the message for 12 s. While the flag is set, damage does not show the hospital
		// hint, so messages do not stack.
		isTextImageMessageHelpShowen = true;
		textImageMessageHelp.SetActive (true);
		textImageMessageHelp.GetComponentInChildren<Text> ().text = message;
		yield return new WaitForSeconds (12f); // leave OFF
		// Hides the message only if it was not already dismissed by SwitchOffTextImageMessageHelp.
		if (isTextImageMessageHelpShowen) {
			textImageMessageHelp.GetComponentInChildren<Text> ().text = "";
			textImageMessageHelp.SetActive (false);
			isTextImageMessageHelpShowen = false;
		}
		yield return null;
	}

	public void SwitchOffTextImageMessageHelp ()
	{
		// Dismisses the current message early and clears the flag, so the next hint can be shown.
		if (isTextImageMessageHelpShowen) {
			textImageMessageHelp.GetComponentInChildren<Text> ().text = "";
			textImageMessageHelp.SetActive (false);
			isTextImageMessageHelpShowen = false;
		}
	}

	public IEnumerator StartTightToRun ()
	{
		// Slows movement to a third for 0.5 s, then restores it and clears the flag 0.5 s later.
		if (_IsTightToRun) {
			joystickScript.tmSpeed = tmSpeedCurrent / 3;
			yield return new WaitForSeconds (0.5f);
			joystickScript.tmSpeed = tmSpeedCurrent;
			yield return new WaitForSeconds (0.5f);
			_IsTightToRun = false;
		} else {
			yield return null;
		}
	}
}
