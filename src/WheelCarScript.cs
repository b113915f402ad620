/*
 * Spins a wheel around its local X axis every frame and sets its steering angle on request.
 */
using UnityEngine;
using System.Collections;

public class WheelCarScript : MonoBehaviour {

    public bool _IsFrontWheel;
    public float _Speed = 1000.0f;

	// Update is called once per frame
	void Update () {
        // With the default speed, this spins 1000 degrees per second.
        transform.Rotate(_Speed * Time.deltaTime, 0, 0);
    }

    /// <summary>
    /// 1 steers to −25°, 2 to +25°, and 0 straightens after 0.5 s. Any other value leaves the wheel
    /// unchanged.
    /// </summary>
    public void TurnLeftRightWheel(int direction)
    {
        if (direction == 0)
        {
            StartCoroutine(TurnWheels());
        }
        else if (direction == 1)
        {
            transform.localRotation = Quaternion.Euler(0, -25.0f, 0);
        }
        else if (direction == 2)
        {
            transform.localRotation = Quaternion.Euler(0, 25.0f, 0);
        }
	}

    public IEnumerator TurnWheels()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localRotation = Quaternion.Euler(0, 0, 0);
    }
}
