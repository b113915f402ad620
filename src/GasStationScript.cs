/*
 * When the player drives into this trigger, it opens the fuel station yes/no menu and moves the
 * car to outPoint. A cooldown, timed from each visit and each exit, keeps the menu from reopening
 * straight away.
 */
using UnityEngine;

public class GasStationScript : MonoBehaviour
{
    public Transform outPoint;
    public GameControllerScript gameScript;

    float lastTimeVisit;
    bool canVisit = true; //ругулируем вход в заправочную станцию (не спамим)

    void OnTriggerEnter(Collider other)
    {
        if (PlayerScript._IsCarControll && other.gameObject.tag == "Player")
        {
            // Reads as (canVisit and 15 s since the last visit or exit) or 30 s regardless; e.g.
            // an exit at 100 s allows re-entry after 115 s.
            if (canVisit && (lastTimeVisit + 15f) < Time.time || (lastTimeVisit + 30f) < Time.time)  
            {
                gameScript.SwitchToMenuGasStationYesNo();
                other.gameObject.transform.position = outPoint.position;
                other.gameObject.transform.rotation = outPoint.rotation;
                canVisit = false;
                lastTimeVisit = Time.time;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (!canVisit && PlayerScript._IsCarControll && other.gameObject.tag == "Player")
        {
            canVisit = true;
            lastTimeVisit = Time.time;
        }
    }
}
