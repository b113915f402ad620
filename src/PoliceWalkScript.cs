/*
 * Drives a police officer who walks a chain of waypoint lines, then chases and shoots at the
 * object named "MainPlayer" once armed, and who takes damage or dies from the player's jab hits
 * and from car accidents. Update re-steers the NavMeshAgent along the current line every 0.1 s.
 * Every 0.15 s it measures the distance to the player and picks shooting, chasing, walking or
 * idling. OnTriggerEnter advances the route index and handles player bullets and jabs. The
 * coroutines time the animations and set isShooting, isByDamage and isDead, which gate every other
 * branch, while star level and jab state are shared as static fields on PlayerScript.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class PoliceWalkScript : MonoBehaviour
{
    private Animator anim;
    /// <summary>
    /// When true the officer carries the pistol and chases the player to shoot; when false he only
    /// walks his route, until Update arms him at star level 3.
    /// </summary>
    public bool isReadyShoot = true;
    private NavMeshAgent nav;
    private Transform destinationPlayer;
    private bool isWalk;
    private bool isShooting;
    private BoxCollider bodyBoxCollider;
    private ParticleSystem bloodParticleSystem;
    public bool isDead;
    public GameObject pistol;
    public GameObject bullet;
    public GameObject bulletPosition;
    /// <summary>
    /// Shared by every officer; TakeDead sets it to true whenever any officer dies.
    /// </summary>
    public static bool _IsStartShootingTrigger = false;
    /// <summary>
    /// A jab removes 35 * (weapon state + 1). At weapon state 0 two jabs kill (50 -&gt; 15 -&gt;
    /// -20); at weapon state 1 a single 70-point jab kills.
    /// </summary>
    private int currentHealth = 50;
    public float distanceStartShoot = 25f;
    /// <summary>
    /// Index into points, starting at 1 because GetComponentsInChildren also returns the line
    /// object's own transform at index 0.
    /// </summary>
    public int currentPoint = 1;
    public static bool _IsStartCatch;
    /// <summary>
    /// Entry this officer last added to PlayerScript.AimCoordinateList; Update compares its
    /// position with PlayerScript.AimCoordinate to tell that a jab strike picked this officer.
    /// </summary>
    private AimDistance lastAimCoordinate = new AimDistance();
    /// <summary>
    /// Direction along the line: true steps to higher point indices, false to lower ones.
    /// </summary>
    private bool isFronGo = true;
    public static bool _IsPoliceLaunchedFromCar;
    private AudioSource shootAudio;
    /// <summary>
    /// Above zero, bulletMag is hidden at start and dropped in the world on death.
    /// </summary>
    public int bulletsMagCount;
    public GameObject bulletMag;
    public GameObject[] lineList;
    private Transform[] points;
    public int currentLine;
    /// <summary>
    /// Set only when Start finds a valid entry of lineList at currentLine; without it the route
    /// code in Update and OnTriggerEnter never runs.
    /// </summary>
    private bool isCanWalkByPoints;
    /// <summary>
    /// Timestamp throttling route steering to every 0.1 s; time1 throttles the distance check to
    /// every 0.15 s.
    /// </summary>
    private float time;
    private float time1;
    private float distance;
    private RaycastHit hitInfo;
    private bool isWallBeforeBullet;
    /// <summary>
    /// The player's x + z sum from the previous distance check; the officer turns toward the player
    /// only when the sum has changed and is nonzero.
    /// </summary>
    private float mainPlayerLastPosition;
    private float mainPlayerCurrentPosition;
    /// <summary>
    /// Hash of the last waypoint trigger handled, so staying in or re-entering the same trigger
    /// does not advance the route twice.
    /// </summary>
    private int hashCollider;
    /// <summary>
    /// True while a jab or car-accident reaction plays; it blocks walking, idling and shooting.
    /// </summary>
    private bool isByDamage;
    private bool isSwitchedToPostol;

    // Use this for initialization
    void Start()
    {
        pistol.SetActive(true);
        anim = GetComponent<Animator>();
        destinationPlayer = GameObject.Find("MainPlayer").transform;
        nav = GetComponent<NavMeshAgent>();
        if (bulletMag != null && bulletsMagCount > 0)
        {
            bulletMag.SetActive(false);
        }
        // The first ParticleSystem on this object or its children is the blood effect, kept
        // stopped until a jab lands.
        bloodParticleSystem = GetComponentsInChildren<ParticleSystem>()[0];
        bloodParticleSystem.Stop();
        bodyBoxCollider = GetComponent<BoxCollider>();
        bodyBoxCollider.enabled = true;
        bullet.SetActive(false);
        shootAudio = GetComponents<AudioSource>()[0];
        // Runs before the route check, so the walk animation starts and isWalk becomes true even
        // when no route is loaded.
        SetWalking();
        if (currentLine < lineList.GetLength(0) && lineList[currentLine] != null)
        {
            points = lineList[currentLine].GetComponentsInChildren<Transform>();
            isCanWalkByPoints = true;
        }
    }

    void OnEnable()
    {
        // On the first enable Start has not run and anim is unassigned, but isWalk is still false
        // then, so the trigger is skipped.
        if (isWalk)
        {
            anim.SetTrigger("Walk");
        }        
    }

    // Update is called once per frame
    void Update()
    {
        // Once the player is dead every officer disables its agent and skips all further logic.
        if (PlayerScript._IsDead)
        {
            nav.enabled = false;
            return;
        }
        if (isDead)
        {
            // Re-sends the Dead trigger each frame until the animator has reached the "Dead"
            // state.
            if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Dead"))
            {
                anim.SetTrigger("Dead");
            }
        }
        if (!isReadyShoot && PlayerScript._CurrentStar >= 3)
        {
            SetReadyShoot();
        }
        // Only unarmed officers follow the route here; armed ones are steered by the distance
        // check below.
        if (!isDead && isWalk && !isReadyShoot && isCanWalkByPoints && (time + 0.1f < Time.time))
        {
            nav.enabled = true;
            nav.destination = points[currentPoint].position;
            time = Time.time;
        }
            
        // Jab-strike kill: at weapon state above 1, when the aim the player chose matches this
        // officer's reported position with a positive distance, he dies at once. Clearing the flag
        // first lets only one officer take the strike.
        if (!isDead && (time1 + 0.15f < Time.time) && PlayerScript._WeaponState > 1 && PlayerScript._IsJabStrikeShootNow && (PlayerScript.AimCoordinate.position3d == lastAimCoordinate.position3d) && (PlayerScript.AimCoordinate.distance > 0))
        {
            PlayerScript._IsJabStrikeShootNow = false;
            currentHealth = -300;
            isDead = true;
            StartCoroutine(TakeDead());
        }
            
        // Skipped while dead, hit or in the middle of a shot, so a running SetShoot keeps the
        // officer in place.
        if (!isDead && !isByDamage && !isShooting && (time1 + 0.15f < Time.time))
        {
            time1 = Time.time;
            distance = Vector3.Distance(transform.position, destinationPlayer.position);
            mainPlayerCurrentPosition = destinationPlayer.position.x + destinationPlayer.position.z;
            // Example with the default range of 25: a player 18 units away lets an armed officer
            // try to shoot.
            if (isReadyShoot && distance < distanceStartShoot)
            {
                isWallBeforeBullet = false;
                // Within 2 units no wall test is done and the officer always fires.
                if (distance > 2f)
                {
                    // The ray starts at the muzzle and follows the bullet's forward direction up
                    // to the shooting range; a hit on the "Building" layer counts as a wall.
                    if (Physics.Raycast(bulletPosition.transform.position, bullet.transform.forward, out hitInfo, distanceStartShoot))
                    {
                        if (hitInfo.collider.gameObject.layer == LayerMask.NameToLayer("Building"))
                        {
                            isWallBeforeBullet = true;
                        }
                    }
                }
                if (!isWallBeforeBullet)
                {
                    nav.Stop();
                    // SetShoot sets isShooting, which stops further distance checks until the shot
                    // cycle ends.
                    StartCoroutine(SetShoot());
                    if (mainPlayerCurrentPosition != mainPlayerLastPosition && mainPlayerCurrentPosition != 0f)
                    {
                        transform.LookAt(destinationPlayer);
                    }
                    // Cleared so the next SetWalking passes its guard and sends the walk trigger
                    // again.
                    isWalk = false;
                }
                else
                {
                    // With a wall in the way he keeps closing in instead of firing.
                    nav.destination = destinationPlayer.position;
                    SetWalking();
                }
            }
            else if (isReadyShoot)
            {
                nav.destination = destinationPlayer.position;
                // Between the range and 5 units beyond it (25 to 30 by default) the player is
                // flagged as surrounded.
                if (distance < distanceStartShoot + 5f)
                {
                    PlayerScript._IsPoliceSuround = true;
                }
                SetWalking();
            }
            else
            {
                // Unarmed officers stop and face the player within 3.5 units, otherwise keep
                // walking.
                if (distance < 3.5f)
                {
                    SetIdle();
                    if (mainPlayerCurrentPosition != mainPlayerLastPosition && mainPlayerCurrentPosition != 0f)
                    {
                        transform.LookAt(destinationPlayer);
                    }

                }
                else
                {
                    SetWalking();
                }
            }
            mainPlayerLastPosition = mainPlayerCurrentPosition;
        }


    }

    public void SetWalking()
    {
        // The isWalk guard sends a trigger only on a change into walking; the armed form shows the
        // pistol, the unarmed form hides it.
        if (!isDead && !isWalk && !isByDamage)
        {
            if (isReadyShoot)
            {
                anim.SetTrigger("PistolWalk");
                pistol.SetActive(true);
            }
            else
            {
                anim.SetTrigger("Walk");
                pistol.SetActive(false);
            }
            nav.Resume();
            isWalk = true;
            isShooting = false;
        }

    }

    public void SetIdle()
    {   
        // The isWalk guard makes repeated calls harmless; the agent is stopped along with the
        // animation.
        if (!isDead && isWalk && !isByDamage)
        {
            anim.SetTrigger("Idle");
            nav.Stop();
            isWalk = false;
            isShooting = false;
        }

    }

    /// <summary>
    /// One shot cycle of about 2.75 s: 1.5 s aim delay, turn to the player, Shoot trigger, 0.25 s,
    /// release the bullet for 0.2 s, then a 0.8 s cooldown.
    /// </summary>
    public IEnumerator SetShoot()
    {

        if (!isDead && !isShooting && !isByDamage)
        {
            // Set before the first wait so any further start during the cycle fails the guard and
            // ends at once.
            isShooting = true;
            yield return new WaitForSeconds(1.5f);
            transform.LookAt(destinationPlayer);

            // A hit or death during a wait cancels the firing, but the cooldown still runs before
            // isShooting clears.
            if (!isByDamage && !isDead)
            {
                anim.SetTrigger("Shoot");
                yield return new WaitForSeconds(0.25f);
                if (!isByDamage && !isDead)
                {
                    Rigidbody rBody = bullet.GetComponent<Rigidbody>();
                    bullet.SetActive(true);
                    rBody.isKinematic = false;
                    // Force is the bullet's forward times range times 4, which is 100 at the
                    // default range of 25.
                    rBody.AddForce(bullet.transform.forward * distanceStartShoot * 4);
                    shootAudio.Play();
                    yield return new WaitForSeconds(0.2f);
                    // The bullet is frozen, zeroed and returned to the muzzle so the same object
                    // is reused for the next shot.
                    rBody.isKinematic = true;
                    rBody.velocity = Vector3.zero;
                    bullet.transform.position = bulletPosition.transform.position;
                    bullet.transform.rotation = bulletPosition.transform.rotation;
                    bullet.SetActive(false);
                }
            }
            yield return new WaitForSeconds(0.8f);
            isShooting = false;
        }


    }

    void OnTriggerEnter(Collider other)
    {
        // Waypoint triggers are only used while a route is loaded; any other trigger falls to the
        // combat branch.
        if (isCanWalkByPoints && (other.gameObject.tag == "PeopleWayPoint"))
        {
            if (other.GetHashCode() != hashCollider)
            {
                hashCollider = other.GetHashCode();
                WayPointCarScript wayPoint = other.gameObject.GetComponent<WayPointCarScript>();
                if (wayPoint)
                {
                    // Only waypoints whose parent is the current line advance the route.
                    if (wayPoint.gameObject.transform.parent.gameObject.Equals(lineList[currentLine]))
                    {
                        if (isFronGo)
                        {
                            currentPoint += 1;
                        }
                        else
                        {
                            // Walking backwards, reaching index 0 (the line object itself) turns
                            // the officer forward again at index 2.
                            currentPoint -= 1;
                            if (currentPoint <= 0)
                            {
                                isFronGo = true;
                                currentPoint = 2;
                            }
                        }
                        if (currentPoint >= points.GetLength(0))
                        {
                            currentPoint = 1;
                            currentLine += 1;
                            if (currentLine >= lineList.GetLength(0))
                            {
                                currentLine = 0;
                                if (lineList.GetLength(0) == 1)
                                {
                                    isFronGo = false;
                                    currentPoint = points.GetLength(0) - 2;
                                }
                            }
                            // Points are reloaded for whichever line is now current.
                            points = lineList[currentLine].GetComponentsInChildren<Transform>();
                        }
                    }
                }
            }
        }
        else
        {
            if ((PlayerScript._IsFindingAimForShoot || PlayerScript._IsJabStrikeShootNow) && !isDead && (other.gameObject.tag == "BulletPlayer"))
            {
                // While the player searches for a target, each visible officer a player bullet
                // touches reports its position and last measured distance.
                if (PlayerScript._IsFindingAimForShoot)
                {
                    if (GetComponentInChildren<Renderer>().isVisible)
                    {
                        lastAimCoordinate = new AimDistance(transform.position, distance, false, true);
                        PlayerScript.AimCoordinateList.Add(lastAimCoordinate);
                    }
                }
            }
            else if (PlayerScript._IsJabStrikeShootNow && !isDead && !isByDamage && (other.gameObject.tag == "Player") && other.ToString().Contains("SphereCollider"))
            {
                PlayerScript._IsJabStrikeShootNow = false;
                currentHealth -= 35 * (PlayerScript._WeaponState + 1);
                // The player is turned to face the officer who was hit.
                other.transform.LookAt(transform);
                if (currentHealth > 0)
                {
                    StartCoroutine(TakeDamageFromJab());
                }
                else
                {
                    StartCoroutine(TakeDead());
                }
                // A jab at weapon state 1 raises the star level to at least 2 and records the time
                // before the player refreshes the star display.
                if ((PlayerScript._WeaponState == 1) && (PlayerScript._CurrentStar < 2))
                {
                    PlayerScript._CurrentStar = 2;
                    PlayerScript._Star2LastTimeSet = Time.time;
                    destinationPlayer.gameObject.GetComponent<PlayerScript>().SetStars();
                }                            
            }
        }
    }

    /// <summary>
    /// Arms the officer, stops him, plays blood and the TakeJab animation, and blocks other actions
    /// for 1 s in total.
    /// </summary>
    public IEnumerator TakeDamageFromJab()
    {
        isByDamage = true;
        SetReadyShoot();

        nav.Stop();
        bloodParticleSystem.Play();

        anim.SetTrigger("TakeJab");

        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(0.5f);
        isByDamage = false;
    }

    /// <summary>
    /// Marks the officer dead, stops the agent when it is active, turns off physics and the body
    /// collider, drops the magazine, then deactivates the officer after 10 s, or 15 s when stars
    /// are raised first.
    /// </summary>
    public IEnumerator TakeDead()
    {
        isDead = true;
        if (nav && nav.isActiveAndEnabled)
        {
            nav.Stop();
        }
        if (!anim)
        {
            // Fetches the Animator here when Start has not assigned it yet.
            anim = GetComponent<Animator>();
        }
        anim.SetTrigger("Dead");
        GetComponent<Rigidbody>().isKinematic = true;
        if (bodyBoxCollider)
        {
            bodyBoxCollider.enabled = false;
        }
        if (bulletsMagCount > 0)
        {
            bulletMag.SetActive(true);
            // Detached so the magazine stays in the world after the officer is deactivated.
            bulletMag.transform.parent = null;
        }
        _IsStartShootingTrigger = true;
        // Below star level 5, the level is set to 5 after a 5 s delay.
        if(PlayerScript._CurrentStar < 5)
        {
            yield return new WaitForSeconds(5f);
            PlayerScript._CurrentStar = 5;
        }
        
        yield return new WaitForSeconds(10f);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets the star level to 5 after 5 s when it is lower; at 5 or above it only waits one frame.
    /// </summary>
    public IEnumerator Switch5Star()
    {
        if (PlayerScript._CurrentStar < 5)
        {
            yield return new WaitForSeconds(5f);
            PlayerScript._CurrentStar = 5;
        }
        yield return new WaitForSeconds(0);
    }

    public void SetReadyShoot()
    {
        // Dead officers are never re-armed; called from Update, TakeDamageFromJab and from outside
        // this class.
        if (!isDead)
        {
            isReadyShoot = true;
            pistol.SetActive(true);
        }
    }

    /// <summary>
    /// Health is reduced at once, but death is only decided after the recovery coroutine ends.
    /// </summary>
    public void AccidentByCar(int damage)
    {
        currentHealth -= damage;
        StartCoroutine(RestartAfterAccidentByCar());
    }

    /// <summary>
    /// Slip animation for 3.5 s with the body collider off, then 0.5 s more; the collider returns
    /// only if he is still alive.
    /// </summary>
    public IEnumerator RestartAfterAccidentByCar()
    {
        isByDamage = true;
        nav.Stop();
        GetComponent<BoxCollider>().enabled = false;
        anim.SetTrigger("Slip");
        yield return new WaitForSeconds(3.5f);
        SetIdle();
        yield return new WaitForSeconds(0.5f);
        GetComponent<BoxCollider>().enabled = !isDead;
        isByDamage = false;
        // A car that drained health raises the star level to 5 and records the time before the
        // death sequence.
        if (currentHealth <= 0 && !isDead)
        {
            if (PlayerScript._CurrentStar <= 5)
            {
                PlayerScript._CurrentStar = 5;
                PlayerScript._Star2LastTimeSet = Time.time;
            }
            StartCoroutine(TakeDead());
        }
    }

    
}
