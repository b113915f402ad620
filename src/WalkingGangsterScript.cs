/*
 * Drives one enemy thug through idle, walk, melee, bat or pistol behaviour toward the object named
 * MainPlayer. Start hides weapons and loot and caches components by fixed index. Update re-decides
 * every 50 ms from the distance to the player and the weapon flags. Attack and hit-reaction
 * coroutines raise busy flags (isJabbing, isShooting, isByDamage) that block that decision until
 * they clear. Hits arrive through OnTriggerEnter, which starts TakeDamageFromJab or TakeDead;
 * TakeDead reports mission progress, reveals loot, and later resets state and deactivates the
 * object, after which OnEnable returns it to idle.
 */
using UnityEngine;
using System.Collections;

public class WalkingGangsterScript : MonoBehaviour {

	private Animator anim;
	private NavMeshAgent nav;
	private Transform destinationPlayer;

	public int currentHealth = 100;
    public float distanceStartShoot = 25.0f;
    public float distanceStartWalk = 50.0f;

    private bool isWalk;
    public bool isReadyShoot = false;
    private bool isShooting;
    private bool isReadyFight;
    private bool isJabbing;
    private bool isKneeling;
    private bool isIdle;

    private SphereCollider jabSphereCollider;
    private SphereCollider biteSphereCollider;
    private BoxCollider bodyBoxCollider;
    private ParticleSystem bloodParticleSystem;
    public bool isDead;

    public GameObject bite;
    public GameObject pistol;
    public GameObject bullet;
    public GameObject bulletPosition;
    public static bool _IsStartCatch = false;
    public static bool _IsPoliceLaunchedFromCar = false;
    public static bool _IsStartShootingTrigger = false;

    private AudioSource shootAudio;
    private AudioSource painAudio;
    private AudioSource strikeAudio;
    private AudioSource insultAudio;
    private AudioSource notMoveAudio;

    public int bulletsMagCount;
    public GameObject bulletMag;
    public GameObject pistolForTake;
    public GameObject batForTake;

	public bool isHaveBite;
	public bool isHavePistol;
    public bool isPistolInHand;
    public bool isPistolReady;
    public bool isWaitingBeforeMove;
    public int MissionNumber;

    /// <summary>
    /// Read only by TakeDead for missions 10 and 22; a null list counts as everyone killed.
    /// </summary>
    public WalkingGangsterScript[] bandList;

	// Use this for initialization
	private void Start()
    {
        // if isHavePistol==false then don't have child object
        if (isHavePistol)
        {
            pistol.SetActive(true);
        }
        else if (pistol)
        {                    // if object is not null
            pistol.SetActive(false);       // pistol is invisible
        }
        // if isHaveBite==false then don't have child object
        if (isHaveBite)
        {
            bite.SetActive(true);
        }
        else if (bite)
        {                    // if object is not null
            bite.SetActive(false);       // baton is invisible
        }

        isIdle = true;
		anim = GetComponent<Animator> ();
		// Requires an object named MainPlayer in the scene; without it the transform access throws
		// and the enemy never initialises.
		destinationPlayer = GameObject.Find ("MainPlayer").transform;
		nav = GetComponent<NavMeshAgent>();

        // The magazine pickup is hidden only when there are bullets to give; TakeDead reveals it
        // under the same condition.
        if (bulletMag != null && bulletsMagCount > 0)
        {
            bulletMag.SetActive(false);
        }

        if (pistolForTake != null)
        {
            pistolForTake.SetActive(false);
        }

        if (batForTake != null)
        {
            batForTake.SetActive(false);
        }

        bodyBoxCollider = GetComponent<BoxCollider>();
        bodyBoxCollider.enabled = true;

        // The first particle system found on this object or its children is taken as the blood
        // effect, so hierarchy order matters.
        bloodParticleSystem = GetComponentsInChildren<ParticleSystem>()[0];
        bloodParticleSystem.Stop();

		if (GetComponent<SphereCollider> ()) {
			// This object's own sphere is the fist hitbox; SetJab enables it without a null check,
			// so unarmed thugs need one.
			jabSphereCollider = GetComponent<SphereCollider>();
            jabSphereCollider.enabled = false;
        }

        if (isHavePistol)
        {
            bullet.SetActive(false);
        }
        
        if (isHaveBite)
        {
            // GetComponentsInChildren lists this object's own components first, so index 0 is the
            // fist sphere and index 1 is taken as the bat's sphere.
            biteSphereCollider = GetComponentsInChildren<SphereCollider>()[1];
            biteSphereCollider.enabled = false;
        }

        // The AudioSource order on the object is fixed: shoot, strike, pain, insult, refusal;
        // fewer than five sources throws here.
        shootAudio = GetComponents<AudioSource>()[0];
        strikeAudio = GetComponents<AudioSource>()[1];
        painAudio = GetComponents<AudioSource>()[2];
        insultAudio = GetComponents<AudioSource>()[3];
        notMoveAudio = GetComponents<AudioSource>()[4];
	}

    // Update is called once per frame
    private float time = 0.0f;
    /// <summary>
    /// Throttle timestamp for the behaviour decision and the instant-kill check.
    /// </summary>
    private float time1 = 0.0f;
    private float distance;
    private RaycastHit hitInfo;
    private bool isWallBeforeBullet;
    /// <summary>
    /// The player's x+z sum from the previous tick, used as a cheap check for whether the player
    /// moved.
    /// </summary>
    private float mainPlayerLastPosition = 0.0f;
    private float mainPlayerCurrentPosition;
    private bool isByDamage;

    void Update()
    {
        // While waiting, nothing runs, not even the death animation; only StartWalkWithDelay or a
        // hit clears this flag.
        if (isWaitingBeforeMove) { return; }
        if (PlayerScript._IsDead)
        {
            nav.enabled = false; return;
        }

        if (isDead)
        {
            // Keeps firing the Dead trigger each frame until the animator actually reaches the
            // Dead state.
            if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Dead"))
            {
                anim.SetTrigger("Dead");
            }
        }
        // check if walk && delay 50 msec then set new destination by nav (if zero no move etc)
        if (!isDead && isWalk && time + 0.05f < Time.time)
        {
            nav.enabled = true;
            nav.destination = destinationPlayer.position;
            time = Time.time;
        }

        // check if JabStrikeShootNow && delay 50 msec && just aimed then set dead gangster && JabStrikeShootNow = false
        if (!isDead && time1 + 0.05f< Time.time && PlayerScript._WeaponState > 1 && PlayerScript._IsJabStrikeShootNow && PlayerScript.AimCoordinate.position3d==lastAimCoordinate.position3d 
            && PlayerScript.AimCoordinate.distance>0)
        {
            PlayerScript._IsJabStrikeShootNow = false;
            currentHealth = -300;   // instant kill :)
            isDead = true;
            StartCoroutine(TakeDead());
        }

        // set distance between player and enemy
        if (!isDead && !isShooting && !isJabbing && !isByDamage && time1 + 0.05f < Time.time) {

            time1 = Time.time;
            distance = Vector3.Distance(transform.position, destinationPlayer.position);
            // Example: a player at (3,0,4) gives 7. Moving to (4,0,3) also gives 7, so the LookAt
            // checks below treat that as no movement and do not turn.
            mainPlayerCurrentPosition = destinationPlayer.position.x + destinationPlayer.position.z;

            // behaviour movement
            if (!isHavePistol && !isHaveBite)
            {       // don't have pistol && bites
                if (distance < distanceStartShoot)
                {
                    nav.Stop();
                    StartCoroutine(SetJab()); // one jab
                    if (mainPlayerCurrentPosition != mainPlayerLastPosition && mainPlayerCurrentPosition != 0)
                    { // watch at player
                        transform.LookAt(destinationPlayer);
                    }
                }
                else if (distance < distanceStartWalk)
                {
                    SetWalking();
                }
                else
                {
                    SetIdle();     // if don't ready for fight
                }
            }

            else if (isHavePistol && !isHaveBite)
            {       // have pistol
                // With the default 25, a pistol thug shoots under about 16.7 and kneels from there
                // up to 25. Both need isReadyShoot already true, and this branch never walks
                // toward the player.
                if (distance < distanceStartShoot * 2 / 3 && isReadyShoot)
                {       // stand and shooting
                    isWallBeforeBullet = false;
                    // Under 3 units the wall test is skipped. Otherwise a Building-layer hit along
                    // the bullet's forward within range counts as a wall, and the thug idles
                    // instead of firing.
                    if (distance > 3 && Physics.Raycast(bullet.transform.position, bullet.transform.forward, out hitInfo, distanceStartShoot)
                        && hitInfo.collider.gameObject.layer == LayerMask.NameToLayer("Building"))
                    { // IF WALL BEFORE BULLET
                        isWallBeforeBullet = true;
                    }

                    if (!isWallBeforeBullet)
                    {
                        nav.Stop();
                        // SetShoot returns at once while a cycle is already running, so starting
                        // it every tick fires only one bullet per cycle.
                        StartCoroutine(SetShoot());        // shoot & start shooting (only one bullet with 2 seconds delay) 
                        if (mainPlayerCurrentPosition != mainPlayerLastPosition && mainPlayerCurrentPosition != 0)
                        { // watch at player
                            transform.LookAt(destinationPlayer);
                        }

                        isReadyShoot = true;
                        isWalk = false;
                        isKneeling = false;
                        isIdle = false;
                    }
                    else
                    {
                        SetIdle();     // if don't ready for fight
                        if (mainPlayerCurrentPosition != mainPlayerLastPosition && mainPlayerCurrentPosition != 0)
                        { // watch at player
                            transform.LookAt(destinationPlayer);
                        }
                    }
                }
                else if (distance < distanceStartShoot && isReadyShoot)
                {
                    // The kneel sound and trigger play only once, until something clears
                    // isKneeling.
                    if (!isKneeling)
                    {
                        notMoveAudio.Play();
                        anim.SetTrigger("Shoot");       // kneeling for shoot (doesn't cotinuous shoot)
                        isKneeling = true;
                        isIdle = false;
                    }
                    if (mainPlayerCurrentPosition != mainPlayerLastPosition && mainPlayerCurrentPosition != 0)
                    { // watch at player
                        transform.LookAt(destinationPlayer);
                    }
                }
                else
                {
                    if (mainPlayerCurrentPosition != mainPlayerLastPosition && mainPlayerCurrentPosition != 0)
                    { // watch at player
                        transform.LookAt(destinationPlayer);
                    }
                    SetIdle();     // if don't ready for fight
                }
            }

            else if (!isHavePistol && isHaveBite)
            {          // have bite
                // Bat thugs also use distanceStartShoot as strike range.
                if (distance < distanceStartShoot)
                {
                    nav.Stop();
                    StartCoroutine(SetBiteStrike());
                    if (mainPlayerCurrentPosition != mainPlayerLastPosition && mainPlayerCurrentPosition != 0)
                    { // watch at player
                        transform.LookAt(destinationPlayer);
                    }
                    isReadyShoot = false;
                    isWalk = false;
                    isKneeling = false;
                    isIdle = false;
                }
                else if (distance < distanceStartWalk)
                {
                    SetWalking();
                    if (mainPlayerCurrentPosition != mainPlayerLastPosition && mainPlayerCurrentPosition != 0)
                    { // watch at player
                        transform.LookAt(destinationPlayer);
                    }
                }
                else
                {
                    SetIdle();
                }
            }
            // Saved for the next tick's movement comparison.
            mainPlayerLastPosition = mainPlayerCurrentPosition;
        }
    }

    /// <summary>
    /// Each state setter fires its animator trigger only on entering that state, guarded by its own
    /// flag, so repeated calls do nothing.
    /// </summary>
    public void SetWalking() {

        if (!isDead && !isWalk) {

            anim.SetTrigger ("Run");
			nav.Resume ();
			isWalk = true;
			isShooting = false;
			isReadyFight = false;
            isKneeling = false;
            isIdle = false;
		}
	}

	public void SetIdle() {

        // The anim null check matters because OnEnable calls this before Start has fetched the
        // components.
        if (!isDead && !isIdle && !isByDamage && anim!=null) {
           
            anim.SetTrigger ("Idle");
			nav.Stop ();
			isWalk = false;
			isReadyFight = false;
			isShooting = false;
            isKneeling = false;
            isIdle = true;
        }
	}

	public void SetReadyFight() {

		if (!isDead && !isReadyFight && !isByDamage) {
            anim.SetTrigger("ReadyFight");
			nav.Stop();
			isWalk = false;
			isReadyFight = true;
            isKneeling = false;
            isIdle = false;
		}
	}

	/// <summary>
	/// One jab lasts about 0.9 s at 1.3× animation speed: 0.1 s wind-up, trigger, 0.3 s, hitbox
	/// live for 0.3 s, then 0.2 s. A death or hit midway skips the remaining steps, but speed and
	/// the busy flag are still restored.
	/// </summary>
	public IEnumerator SetJab() {

        if (!isDead && !isJabbing && !isByDamage)
        {
			isJabbing = true;
            anim.speed = 1.3f;
            yield return new WaitForSeconds(0.1f);
            
            if (!isDead && !isByDamage){
                anim.SetTrigger ("Jab");
                yield return new WaitForSeconds (0.3f);
            }

            if (!isDead && !isByDamage){
                jabSphereCollider.enabled = true;
                yield return new WaitForSeconds(0.3f);
                jabSphereCollider.enabled = false;
				yield return new WaitForSeconds(0.2f);
			}
			anim.speed =1f;
			isJabbing = false;
			SetReadyFight ();	
		}
	}

    /// <summary>
    /// Reuses one child bullet. It is enabled and pushed with force distanceStartShoot × 1.5 (37.5
    /// by default), then 0.25 s later stopped, returned to bulletPosition and hidden. The whole
    /// cycle lasts 1.85 s before another shot can start.
    /// </summary>
    public IEnumerator SetShoot()
    {
        if (!isDead && !isShooting)
        {
            isKneeling = false;
            isShooting = true;
            isIdle = false;
            anim.SetTrigger("Shoot");
            yield return new WaitForSeconds(0.2f);
            Rigidbody rBody = bullet.GetComponent<Rigidbody>();
            bullet.SetActive(true);
            rBody.isKinematic = false;
            rBody.AddForce(bullet.transform.forward * distanceStartShoot * 1.5f);
            shootAudio.Play();
            yield return new WaitForSeconds(0.25f);

			rBody.isKinematic = true;
			rBody.velocity = Vector3.zero;
            bullet.transform.position = bulletPosition.transform.position;
            bullet.transform.rotation = bulletPosition.transform.rotation;
			bullet.SetActive(false);
            yield return new WaitForSeconds(1.4f);
            isShooting = false;
        }
    }

    /// <summary>
    /// Shares isShooting as the busy flag. The bat hitbox is live for 0.1 s after a 0.9 s wind-up,
    /// and the cycle lasts 1.8 s.
    /// </summary>
    public IEnumerator SetBiteStrike()
    {
        if (!isDead && !isShooting && !isByDamage){
            isKneeling = false;
			isShooting = true;
            isIdle = false;
            anim.SetTrigger("BiteStrike");
            yield return new WaitForSeconds(0.9f);

            if (!isDead && !isByDamage){
                biteSphereCollider.enabled = true;
                shootAudio.Play();
				yield return new WaitForSeconds(0.1f);
                biteSphereCollider.enabled = false;
				yield return new WaitForSeconds(0.8f);
			}
			isShooting = false;
		}
	}

	/// <summary>
	/// A hit wakes a waiting thug. isByDamage then blocks decisions, SetIdle and SetReadyFight for
	/// about one second.
	/// </summary>
	public IEnumerator TakeDamageFromJab() {

        if (isWaitingBeforeMove)
        {
            isWaitingBeforeMove = false;
        }
        isByDamage = true;
        nav.Stop();

        if (!isDead)
        {
            anim.SetTrigger("TakeJab");
            bloodParticleSystem.Play();
        }

        if (isHavePistol && PlayerScript._WeaponState == 1)
        {
            // Dropping the pistol clears isHavePistol, so Update then treats this thug as an
            // unarmed fighter.
            StartCoroutine(SwitchToPistolOutHand());
        }
        yield return new WaitForSeconds(0.25f);
        painAudio.Play ();
        yield return new WaitForSeconds(0.75f);
        // Bat thugs get no ReadyFight trigger here and resume through Update's own decision.
        if (!isDead && !isHaveBite) {
            anim.SetTrigger("ReadyFight");
        }
        isByDamage = false;
        // Clearing isIdle lets the next SetIdle fire its trigger again.
        isIdle = false;
        yield return new WaitForSeconds(0.05f);     // begin continuous without anim
	}

    private AimDistance lastAimCoordinate = new AimDistance();

	/// <summary>
	/// Two cases apply. A player bullet during aim search registers this visible enemy as an aim
	/// candidate. A player sphere hitbox during a strike deals damage.
	/// </summary>
	void OnTriggerEnter(Collider other)
    {
        // MULTI SHOOTING: if (FindingAimForShoot) add aim object
        if (PlayerScript._IsFindingAimForShoot && !isDead && 
            other.gameObject.tag == "BulletPlayer")
        {
            if (this.GetComponentInChildren<Renderer>().isVisible)
            {        // and only if gangster visible
                // Remembered so Update can recognise when the player's chosen aim is this enemy.
                lastAimCoordinate = new AimDistance(transform.position, distance, false, false);
                PlayerScript.AimCoordinateList.Add(lastAimCoordinate);
            }
        }
        else if (PlayerScript._IsJabStrikeShootNow && !isDead && !isByDamage && other.gameObject.tag == "Player"
            && other.ToString().Contains("SphereCollider") && !isDead)
        {
            PlayerScript._IsJabStrikeShootNow = false;
            // Damage is 35 × (weapon state + 1). At 100 health, state 0 kills on the third hit
            // (65, 30, −5) and state 1 kills on the second (30, −40).
            currentHealth -= 35 * (PlayerScript._WeaponState + 1);
            other.transform.LookAt(transform);
            strikeAudio.Play();
            if (currentHealth > 0)
            {
                StartCoroutine(TakeDamageFromJab());
            }
            else
            {
                isDead = true;
                StartCoroutine(TakeDead());
            }
        }
	}

    public IEnumerator TakeDead()
    {
        // Set before the band check so this enemy already counts as dead if it appears in its own
        // bandList.
        isDead = true;
        if (MissionNumber > 0)
        {
			// Mission numbers map to the waypoint ids passed to the GameController object, which
			// must exist in the scene.
			if (MissionNumber == 7) {
				GameControllerScript gameS = GameObject.Find("GameController").GetComponent<GameControllerScript>();
				gameS.SetNextWayPoint (8);
			} else if (MissionNumber == 9) {
				GameControllerScript gameS = GameObject.Find("GameController").GetComponent<GameControllerScript>();
				gameS.SetNextWayPoint (12);
			} else if (MissionNumber == 10) {		// next way point only after killing ALL band in Stadium Square
                bool allKilled = true;
                if (bandList != null)
                {
                    foreach (WalkingGangsterScript badGay in bandList)
                    {
                        if (!badGay.isDead && badGay.gameObject.activeSelf)
                        {
                            allKilled = false;
                            break;
                        }
                    }
                }
                if (allKilled)
                {
                    GameControllerScript gameS = GameObject.Find("GameController").GetComponent<GameControllerScript>();
                    gameS.SetNextWayPoint(14);
                }
			} else if (MissionNumber == 22) {		// next way point only after killing ALL band in Petersburg Magimal "Small"
                bool allKilled = true;
                if (bandList != null)
                {
                    foreach (WalkingGangsterScript badGay in bandList)
                    {
                        if (!badGay.isDead && badGay.gameObject.activeSelf)
                        {
                            allKilled = false;
                            break;
                        }
                    }
                }
                if (allKilled)
                {
                    GameControllerScript gameS = GameObject.Find("GameController").GetComponent<GameControllerScript>();
                    gameS.SetNextWayPoint(32);
                }
			}
        }

        if (nav && nav.isActiveAndEnabled)
        {
            nav.Stop();
        }
        anim.SetTrigger("Dead");
        // A kinematic body with its box collider off no longer blocks movement or takes further
        // hits.
        GetComponent<Rigidbody>().isKinematic = true;
        bodyBoxCollider.enabled = false;

        if (bulletMag != null && bulletsMagCount > 0)
        {
            bulletMag.SetActive(true);
        }

        if (pistolForTake != null)
        {
            pistolForTake.SetActive(true); 
            // The held pistol is hidden when the pistol pickup appears in its place.
            pistol.SetActive(false);
        }

        if (batForTake != null)
        {
            batForTake.SetActive(true);
            // The held bat is hidden when the bat pickup appears in its place.
            bite.SetActive(false);
        }

		// The corpse stays for 20 s, or 45 s when it dropped a magazine.
		yield return new WaitForSeconds (5.0f);
  
        yield return new WaitForSeconds(15.0f);

		if (bulletsMagCount > 0) {
			yield return new WaitForSeconds (25.0f);
		}

        // State and health are reset before deactivation, so a reactivated thug starts fresh and
        // OnEnable brings it to idle.
        isDead = false;
        isWalk = false;
        isKneeling = false;
        isIdle = false;
        currentHealth = 100;
        GetComponent<Rigidbody>().isKinematic = false;
        bodyBoxCollider.enabled = true;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Detaches the pistol, tosses it up and then backward with physics, lays it flat, and hides it
    /// after a total of 1.4 s.
    /// </summary>
    public IEnumerator SwitchToPistolOutHand()
    {
        isHavePistol = false;
        pistol.transform.parent = null;
        pistol.GetComponent<Rigidbody>().isKinematic = false;
        pistol.GetComponent<Rigidbody>().AddForce(transform.up * 200.0f);
        yield return new WaitForSeconds(0.3f);
        pistol.GetComponent<Rigidbody>().AddForce(-transform.forward * 200.0f);
        yield return new WaitForSeconds(0.1f);
        pistol.GetComponent<Rigidbody>().MoveRotation(Quaternion.Euler(90f, 90f, 90f));
        yield return new WaitForSeconds(1.0f);
        pistol.SetActive(isHavePistol);
    }

    /// <summary>
    /// Releases the Update freeze after the given delay and plays the insult sound.
    /// </summary>
    public IEnumerator StartWalkWithDelay(float secDelay)
    {
        yield return new WaitForSeconds(secDelay);
        isWaitingBeforeMove = false;
        insultAudio.Play();
    }

    void OnEnable()
    {
        // Clearing every flag lets SetIdle's guard pass. Before Start has run, anim is still null
        // and nothing happens.
        isWalk = false;
        isReadyFight = false;
        isShooting = false;
        isKneeling = false;
        isIdle = false;
        SetIdle();
    }
}
