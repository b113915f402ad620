/*
 * Holds per-waypoint settings for car routes, set in the inspector.
 */
using UnityEngine;

public class WayPointCarScript : MonoBehaviour {

    public int numberInWay;
    public bool _IsLowSpeedBeforeAction;
    public bool _IsUpSpeed;
    public int _TurnDirection;      // 0=not, 1=left, 2=right
    public bool _IsOnCross;
    public bool _IsEscapePoint;

}
