/*
 * Opens the pizza yes/no menu when the player on foot enters this trigger, then moves them to
 * outPoint. Only a collider whose type name contains "Box" counts.
 */
using UnityEngine;

public class PizzaScript : MonoBehaviour
{
    public Transform outPoint;
    public GameControllerScript gameScript;

    void OnTriggerEnter(Collider other) 
    {
        if (!PlayerScript._IsCarControll && other.gameObject.tag == "Player" && other.ToString().Contains("Box")) 
        {
            gameScript.SwitchToMenuPizzaYesNo();
            other.gameObject.transform.position = outPoint.position;
            other.gameObject.transform.rotation = outPoint.rotation;
        }
    }
}
