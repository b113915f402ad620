/*
 * Plays a driver's Animator state on Awake, then DragFronCar pulls the driver out and throws the
 * body sideways after 0.7 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DriverScript : MonoBehaviour {

    private Animator anim;

    void Awake()
    {
        anim = GetComponent<Animator>();
        if(anim)
        {
            anim.SetTrigger("Drive");
        }
    }

    public void DragFronCar()
    {
        anim.SetTrigger("PullOutCar");
        StartCoroutine(flyFromDoor());
    }

    public IEnumerator flyFromDoor()
    {
        yield return new WaitForSeconds(0.7f);
        // The force points along the local left axis, with a size of 700, applied as a single
        // impulse.
        GetComponent<Rigidbody>().AddForce(transform.right*-700, ForceMode.Impulse);
        yield return null;
    }
}
