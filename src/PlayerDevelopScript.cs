/*
 * Test setup: it switches from the legacy Animation to the Animator and fires the WalkPistol
 * trigger. It also disables the child PlayerScript so that player code doesn't drive the model.
 */
using UnityEngine;

public class PlayerDevelopScript : MonoBehaviour
{

    Animator animControll;
    Animation anim;
    // Use this for initialization
    void Start()
    {
        animControll = GetComponent<Animator>();
        animControll.enabled = true;

        anim = GetComponent<Animation>();
        anim.enabled = false;

        animControll.SetTrigger("WalkPistol");

        gameObject.GetComponentInChildren<PlayerScript>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
     
    }
}
