/*
 * Moves the player between the city and a house interior when they walk into a door's trigger, and
 * starts mission steps on the shared GameControllerScript. On an entrance door, the house is
 * activated and the player is moved to pointOut. The city is then hidden after short waits, while
 * a Talking coroutine chosen by doorNumberInGameMission runs alongside. An exit door does the
 * reverse in one call, advances waypoints and swaps music for some mission numbers, then shows an
 * Appodeal ad. While driving, only doors 11 and 27 respond, and only for a matching car
 * MissionNumber.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections;
using System.Collections.Generic;
using AppodealAds.Unity.Api;

public class DoorHouseInOutScript : MonoBehaviour {

    /// <summary>
    /// Only handed on to the Talking coroutines as a Transform; the player is always placed at
    /// pointOut, for entrance and exit doors alike.
    /// </summary>
    public Transform pointIn;
    public Transform pointOut;

    /// <summary>
    /// True for a door that leads from the city into the house, false for one that leads back out;
    /// it picks the branch in OnTriggerEnter and SitOutFromCarAndCameInHouse.
    /// </summary>
    public bool isIn;
    public GameControllerScript controlScript;
    public GameObject city;
    public GameObject house;
    /// <summary>
    /// Not used here; passed unchanged to every Talking coroutine.
    /// </summary>
    public Transform[] cameraPoints;

    /// <summary>
    /// A mission step number, not a house index: for example 5 starts Talking3 and 11 starts
    /// Talking7. On an entrance door, any number without a branch, 37 included, gets the move but
    /// no dialogue.
    /// </summary>
    public int doorNumberInGameMission = 1;

    void OnTriggerEnter(Collider other) {
        // The static car-control flag separates walking in, handled here, from arriving by car,
        // handled in the else-if branch below.
        if (other.gameObject.tag == "Player" && !PlayerScript._IsCarControll) {
            GetComponent<AudioSource>().Play();

            if (isIn) {
                // SetOffHouse and the Talking coroutine start in the same frame and run side by
                // side, so the dialogue begins while the scene swap is still waiting.
                StartCoroutine(SetOffHouse(other.gameObject));
                if (doorNumberInGameMission == 1) // house 1
                {
                    // Every branch passes the same arguments; only the Talking method differs,
                    // chosen by the mission number.
                    StartCoroutine(controlScript.Talking1(pointOut.position, pointOut.rotation, pointIn.transform, house, city, cameraPoints));

                } else if (doorNumberInGameMission == 2) // house 2
                {
                    StartCoroutine(controlScript.Talking2(pointOut.position, pointOut.rotation, pointIn.transform, house, city, cameraPoints));

                } else if (doorNumberInGameMission == 5) // house 3
                {
                    StartCoroutine(controlScript.Talking3(pointOut.position, pointOut.rotation, pointIn.transform, house, city, cameraPoints));

                } else if (doorNumberInGameMission == 6) // house 4
                {
                    StartCoroutine(controlScript.Talking4(pointOut.position, pointOut.rotation, pointIn.transform, house, city, cameraPoints));

                } else if (doorNumberInGameMission == 7) // house 5
                {
                    StartCoroutine(controlScript.Talking5(pointOut.position, pointOut.rotation, pointIn.transform, house, city, cameraPoints));

                } else if (doorNumberInGameMission == 9) // house 6
                {
                    StartCoroutine(controlScript.Talking6(pointOut.position, pointOut.rotation, pointIn.transform, house, city, cameraPoints));

                } else if (doorNumberInGameMission == 11) // house 7
                {
                    StartCoroutine(controlScript.Talking7(pointOut.position, pointOut.rotation, pointIn.transform, house, city, cameraPoints));

                } else if (doorNumberInGameMission == 13) // house 8
                {
                    StartCoroutine(controlScript.Talking8(pointOut.position, pointOut.rotation, pointIn.transform, house, city, cameraPoints));

                } else if (doorNumberInGameMission == 15) // house 9
                {
                    StartCoroutine(controlScript.Talking9(pointOut.position, pointOut.rotation, pointIn.transform, house, city, cameraPoints));

                } else if (doorNumberInGameMission == 16) // house 10
                {
                    StartCoroutine(controlScript.Talking10(pointOut.position, pointOut.rotation, pointIn.transform, house, city, cameraPoints));

                } else if (doorNumberInGameMission == 19) // house 11
                {
                    StartCoroutine(controlScript.Talking11(pointOut.position, pointOut.rotation, pointIn.transform, house, city, cameraPoints));

                } else if (doorNumberInGameMission == 20) // house 12
                {
                    StartCoroutine(controlScript.Talking12(pointOut.position, pointOut.rotation, pointIn.transform, house, city, cameraPoints));

                } else if (doorNumberInGameMission == 21) // house 13
                {
                    StartCoroutine(controlScript.Talking13(pointOut.position, pointOut.rotation, pointIn.transform, house, city, cameraPoints));

                } else if (doorNumberInGameMission == 22) // house 14
                {
                    StartCoroutine(controlScript.Talking14(pointOut.position, pointOut.rotation, pointIn.transform, house, city, cameraPoints));

                } else if (doorNumberInGameMission == 25) // house 15
                {
                    StartCoroutine(controlScript.Talking15(pointOut.position, pointOut.rotation, pointIn.transform, house, city, cameraPoints));

                } else if (doorNumberInGameMission == 27) // house 16
                {
                    StartCoroutine(controlScript.Talking16(pointOut.position, pointOut.rotation, pointIn.transform, house, city, cameraPoints));

                } else if (doorNumberInGameMission == 28) // house 17
                {
                    StartCoroutine(controlScript.Talking17(pointOut.position, pointOut.rotation, pointIn.transform, house, city, cameraPoints));

                } else if (doorNumberInGameMission == 31) // house 18
                {
                    StartCoroutine(controlScript.Talking18(pointOut.position, pointOut.rotation, pointIn.transform, house, city, cameraPoints));

                } else if (doorNumberInGameMission == 33) // house 19
                {
                    StartCoroutine(controlScript.Talking19(pointOut.position, pointOut.rotation, pointIn.transform, house, city, cameraPoints));

                } else if (doorNumberInGameMission == 34) // house 20
                {
                    StartCoroutine(controlScript.Talking20(pointOut.position, pointOut.rotation, pointIn.transform, house, city, cameraPoints));

                } else if (doorNumberInGameMission == 37)
                {

                }


            }
            else
            {
                // The city is turned on before the house is turned off, so one of the two scenes
                // is active during the move.
                city.SetActive(true);
                // The joystick is switched off before the teleport and back on at the end of this
                // branch, in the same call.
                other.gameObject.GetComponent<PlayerScript>().joystickScript.activated = false;
                other.gameObject.transform.position = pointOut.position;
                other.gameObject.transform.rotation = pointOut.rotation;
                house.SetActive(false);

                // Only mission numbers 4, 18, 24, 30 and 36 advance the waypoint and switch from
                // _backTalk1 to _backAction; other exit doors just move the player.
                if (doorNumberInGameMission == 4) {
                    controlScript.SetNextWayPoint(4);
                  
                    controlScript._backTalk1.Stop();
                    controlScript._backAction.Play();

                } else if (doorNumberInGameMission == 18) {
                    controlScript.SetNextWayPoint(18);
                    controlScript._backTalk1.Stop();
                    controlScript._backAction.Play();

                } else if (doorNumberInGameMission == 24) {
                    controlScript.SetNextWayPoint(24);
                    controlScript._backTalk1.Stop();
                    controlScript._backAction.Play();

                } else if (doorNumberInGameMission == 30) {
                    controlScript.SetNextWayPoint(30);
                    controlScript._backTalk1.Stop();
                    controlScript._backAction.Play();

                } else if (doorNumberInGameMission == 36) {
                    controlScript.SetNextWayPoint(36);
                    controlScript._backTalk1.Stop();
                    controlScript._backAction.Play();
                }
                other.gameObject.GetComponent<PlayerScript>().joystickScript.activated = true;
                // Every exit on foot shows an ad: type 128 if it has loaded, otherwise type 1.
                if (Appodeal.isLoaded (128)) {
                    Appodeal.show (128);
                } else {
                    Appodeal.show (1);
                }
            }

            // Disables this door's collider after one use; the check skips the step when there is
            // no BoxCollider.
            if (GetComponent<BoxCollider>()) {
                GetComponent<BoxCollider>().enabled = false;
            }

        } else if (other.gameObject.tag == "Player" && PlayerScript._IsCarControll) {

            // Door 11 reacts to a car on mission 8, and door 27 to one on mission 18; a missing
            // CarPlayerScript or any other mission leaves the trigger enabled.
            if (doorNumberInGameMission == 11) {
                if (other.gameObject.GetComponentInChildren<CarPlayerScript>() && other.gameObject.GetComponentInChildren<CarPlayerScript>().MissionNumber == 8) {
                    StartCoroutine(SitOutFromCarAndCameInHouse(other.gameObject));
                    GetComponent<BoxCollider>().enabled = false;
                }
            } else if (doorNumberInGameMission == 27) {
                if (other.gameObject.GetComponentInChildren<CarPlayerScript>() && other.gameObject.GetComponentInChildren<CarPlayerScript>().MissionNumber == 18) {
                    StartCoroutine(SitOutFromCarAndCameInHouse(other.gameObject));
                    GetComponent<BoxCollider>().enabled = false;
                }

            }
        }
    }


    /// <summary>
    /// Waits 0.15 s after showing the house before moving the player, then 0.1 s more before hiding
    /// the city, so the city goes away about 0.25 s after the house appears.
    /// </summary>
    public IEnumerator SetOffHouse(GameObject player) {
        house.SetActive(true);
        yield return new WaitForSeconds(0.15f);

        player.transform.position = pointOut.position;
        player.transform.rotation = pointOut.rotation;

        yield return new WaitForSeconds(0.1f);
        city.SetActive(false);

    }



    /// <summary>
    /// Gets the player out of the car, then runs the same entrance sequence as walking in, but only
    /// for door numbers 11 and 27.
    /// </summary>
    public IEnumerator SitOutFromCarAndCameInHouse(GameObject carPlayer) {

        bool isMissionCompleted = false;

        // Looks up the on-foot player by the object name "MainPlayer"; the carPlayer argument is
        // not used.
        PlayerScript playerS = GameObject.Find("MainPlayer").GetComponent<PlayerScript>();

        // Resets the static mission car health to 100 before the player leaves the car.
        CarPlayerScript.MissionCarHealth = 100;

        playerS.SitInCar();

        yield return new WaitForSeconds(0.7f);
        // Set to true before either check below, so both the Talking7 and Talking16 calls run
        // whenever their door number matches.
        isMissionCompleted = true;
        GetComponent<AudioSource>().Play();

        // On a door with isIn false, this coroutine only plays the door sound.
        if (isIn) {
            house.SetActive(true);

            yield return new WaitForSeconds(0.1f);
            playerS.gameObject.transform.position = pointOut.position;
            playerS.gameObject.transform.rotation = pointOut.rotation;

            if (doorNumberInGameMission == 11) {
                if (isMissionCompleted) {
                    StartCoroutine(controlScript.Talking7(pointOut.position, pointOut.rotation, pointIn.transform, house, city, cameraPoints));
                }
            }else  if (doorNumberInGameMission == 27) {
                if(isMissionCompleted) {
                    StartCoroutine(controlScript.Talking16(pointOut.position, pointOut.rotation, pointIn.transform, house, city, cameraPoints));
                }
            }
            // Hides the city about 0.3 s after the house was shown: 0.1 s before the move, plus
            // this 0.2 s.
            yield return new WaitForSeconds(0.2f);
            city.SetActive(false);

        }


    }
}
