/*
 * Blinks an arrow image while a door renderer is on screen, and leaves the arrow as it was while
 * the door is off screen.
 */
using UnityEngine;

public class ArrowDoorScript : MonoBehaviour
{
    public Renderer targetFunalDoor;
    public Renderer targetArrowImage;
    private bool isVisible = true;

	void Update ()
    {
        if (targetFunalDoor.isVisible)
        {
            // The arrow is hidden for the first 0.2 s of each 0.5 s cycle.
            if (Time.fixedTime % 0.5 < 0.2)
            {
                targetArrowImage.enabled = false;
            }
            else
            {
                targetArrowImage.enabled = true;
            }
        }
    }
}
