/*
 * Copies position and rotation from the static tokenTransform every frame, and does nothing while
 * it is unset.
 */
using UnityEngine;

public class CameraCarTokenScript : MonoBehaviour
{
    public static Transform tokenTransform = null;

	void Update ()
    {
        if (tokenTransform)
        {
            transform.position = tokenTransform.position;
            transform.rotation = tokenTransform.rotation;
        }
    }
}
