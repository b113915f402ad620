/*
 * Controls a prisoner who waves at the player from behind a door and, once the player touches him,
 * opens the door and runs along a waypoint line until he vanishes at its end. Before release
 * Update measures the distance to the player every 0.2 s and waves when it is under 13 units.
 * After release it re-sends the agent destination every 0.1 s. Release also starts
 * StartShootForPoliceman, which raises the star level to 5, advances the game's waypoint and arms
 * every "Enemy" officer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PrisonFriendScript : MonoBehaviour {

    private Animator anim;
    public GameObject[] lineList;
    private NavMeshAgent nav;
    private Transform destinationPlayer;
    private Transform[] points;
    private int currentLine;
    /// <summary>
    /// Starts at 1 because index 0 of points is the line object's own transform.
    /// </summary>
    private int currentPoint = 1;
    private AudioSource heyAudio;
    private AudioSource thankAudio;
    private bool isFronGo = true;
    private bool isFree;
    public GameObject prisonDoor;
    /// <summary>
    /// Passed to gameScript.SetNextWayPoint on release when above zero.
    /// </summary>
    public int numberWayPoint;
    public GameControllerScript gameScript;
    private float time;
    private float time1;
    private float distance;
    private bool isWaveing;
    /// <summary>
    /// Point index held just before the latest route step; a waypoint trigger is ignored while
    /// currentPoint equals it.
    /// </summary>
    private int previosPoint;

    void Start () {
        anim = GetComponent<Animator>();
        nav = GetComponent<NavMeshAgent>();
        destinationPlayer = GameObject.Find("MainPlayer").transform;
        // The agent stays stopped until the player frees the prisoner.
        nav.Stop();
        if (lineList[currentLine])
        {
            points = lineList[currentLine].GetComponentsInChildren<Transform>();
        }
	}
    // Update is called once per frame
    void Update() {
        if (isFree  && (time + 0.1f < Time.time))
        {
            nav.enabled = true;
            nav.Resume();
            nav.destination = points[currentPoint].position;
            time = Time.time;
        }
        if (!isFree && (time1 + 0.2f < Time.time))
        {
            time1 = Time.time;
            distance = Vector3.Distance(transform.position, destinationPlayer.position);
            if (distance < 13f)
            {
                // isWaveing stays true until the player leaves the 13-unit range, so each approach
                // gives one wave.
                if (!isWaveing)
                {
                    StartCoroutine(SetWaveHand());
                }
            }
            else
            {
                isWaveing = false;
                SetIdle();
            }
        }
    }

    public void SetWalking()
    {
        anim.SetTrigger("Run");
        nav.Resume();
    }

    public void SetIdle()
    {
        anim.SetTrigger("Idle");
    }

    /// <summary>
    /// Plays one wave and holds for 1.5 s; it does not clear isWaveing, which only Update resets.
    /// </summary>
    public IEnumerator SetWaveHand()
    {
        isWaveing = true;
        if (!isFree)
        {
            anim.SetTrigger("WaveHand");
            yield return new WaitForSeconds(1.5f);
        }
        yield return new WaitForSeconds(0);

    }   
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "PeopleWayPoint")
        {
            if (currentPoint != previosPoint)
            {
                WayPointCarScript waypointFriend = other.gameObject.GetComponent<WayPointCarScript>();
                if (waypointFriend)
                {
                    if (waypointFriend.gameObject.transform.parent.gameObject.Equals(lineList[currentLine]))
                    {
                        previosPoint = currentPoint;
                        if (isFronGo)
                        {
                            currentPoint += 1;
                        }
                        else
                        {
                            // Walking backwards, reaching index 0 (the line object itself) turns
                            // him forward again at index 2.
                            currentPoint -= 1;
                            if (currentPoint <= 0)
                            {
                                isFronGo = true;
                                currentPoint = 2;
                            }
                        }
                        if (currentPoint >= points.GetLength(0))
                        {
                            // Past the last point of the line the prisoner is removed from the
                            // scene.
                            gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
        else 
        {
            // The first player contact frees him: the player turns toward him, the door object is
            // hidden and he starts running.
            if (!isFree && (other.gameObject.tag == "Player"))
            {
                other.transform.LookAt(transform);
                isFree = true;
                prisonDoor.SetActive(false);
                SetWalking();
                StartCoroutine(StartShootForPoliceman(other));
            }
        }        
    }

    /// <summary>
    /// Timeline: sound starts; after 1 s the star level is raised to 5 and the next game waypoint
    /// set; 3 s later every object tagged "Enemy" is armed, and each is expected to carry a
    /// PoliceWalkScript; 5 s later the sound stops.
    /// </summary>
    public IEnumerator StartShootForPoliceman(Collider other)
    {
        GetComponent<AudioSource>().Play();
        PlayerScript playerScript = other.gameObject.GetComponent<PlayerScript>();
        yield return new WaitForSeconds(1f);
        if (PlayerScript._CurrentStar < 5)
        {
            PlayerScript._CurrentStar = 5;
            playerScript.SetStars();
        }
        if (gameScript != null && numberWayPoint > 0)
        {
            gameScript.SetNextWayPoint(numberWayPoint);
        }
        yield return new WaitForSeconds(3f);
        GameObject[] _list = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject _current in _list)
        {
            _current.GetComponent<PoliceWalkScript>().SetReadyShoot();
        }
        yield return new WaitForSeconds(5f);
        GetComponent<AudioSource>().Stop();
        yield return new WaitForSeconds(1f);
    }
}
