/*
 * Holds a Rigidbody frozen from Start on, kinematic, with collisions off and all constraints set,
 * until ActivateR turns all three back to normal physics.
 */
using UnityEngine;

public class RigidbodyManagerScript : MonoBehaviour {
    public Rigidbody rigidBody;

    void Start()
    {
        rigidBody.isKinematic = true;
        rigidBody.detectCollisions = false;
        rigidBody.constraints = RigidbodyConstraints.FreezeAll;
    }
    void ActivateR()
    {
        rigidBody.isKinematic = false;
        rigidBody.detectCollisions = true;
        rigidBody.constraints = RigidbodyConstraints.None;
    }
}
