/*
 * When the player on foot walks into the hospital trigger, it opens the hospital yes/no menu and
 * moves the player to outPoint.
 */
using UnityEngine;

public class HospitalScript : MonoBehaviour
{
    public Transform outPoint;
    public GameControllerScript gameScript;

    void OnTriggerEnter(Collider other) //Если мы входим в триггерную зону ( в данном случае - больницы )
    {
        // Collider.ToString includes the collider type, so only the player's BoxCollider opens the
        // menu, not its other colliders.
        if (!PlayerScript._IsCarControll && other.gameObject.tag == "Player" && other.ToString().Contains("Box")) 
        {
            gameScript.SwitchToMenuHospitalYesNo();
            other.gameObject.transform.position = outPoint.position;
            other.gameObject.transform.rotation = outPoint.rotation;
        }
    }

}
