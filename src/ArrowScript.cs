/*
 * Turns a UI arrow to point from the screen centre toward an active target, refreshing at most ten
 * times a second. The player's child camera projects the target into screen space, and the arrow's
 * angle comes from atan2 of the offset from the screen centre. Updates stop once the static
 * currentWayPoint reaches the number of targets.
 */
using UnityEngine;


public class ArrowScript : MonoBehaviour
{
    public GameObject arrow;
    public GameObject[] target;
	public GameObject player;
    public static int currentWayPoint = 0;

	private Vector3 dir ;
	private float angle ;
	private float angleRot;

	private Vector3 targetPos;
	private Vector3 screenMiddle;

	private float time = 0.0f;
    private int currentTarget = 0;
   
    void Update()
    {
        if (target == null || player == null || arrow == null)
        {
            return;
        }
        if (time + 0.1f < Time.time)
		{
            if (currentWayPoint < target.Length)
            {
                // If the current target is inactive, the lowest-index active target is used
                // instead; if none is active, the old index stays.
                if (target[currentTarget].activeSelf == false)
                {
                    for (int i = 0; i < target.Length; i++)
                    {
                        if (target[i].activeSelf == true)
                        {
                            currentTarget = i;
                            break;
                        }
                    }
                }
                targetPos = player.GetComponentInChildren<Camera>().WorldToScreenPoint(target[currentTarget].transform.position);

				screenMiddle = new Vector3(Screen.width/2,Screen.height/2, 0.0f);


                if (targetPos.z >= 0)
                {
                    // Atan2(x, y) measures clockwise from screen up; a target straight to the
                    // right gives 90, so the z rotation becomes -90.
                    angleRot = Mathf.Atan2((targetPos.x - screenMiddle.x), (targetPos.y - screenMiddle.y)) * 180 / Mathf.PI;

                }
                else
                {
                    // For points behind the camera the projection is mirrored, so the offset is
                    // negated.
                    angleRot = Mathf.Atan2((-targetPos.x + screenMiddle.x), (-targetPos.y + screenMiddle.y)) * 180 / Mathf.PI ;
                }
                
				arrow.transform.eulerAngles = new Vector3(0, 0, -angleRot);

                time = Time.time;
            }
		}
        
	}
}
