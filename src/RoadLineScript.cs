/*
 * Pure data component marking a road line as main road and storing a movement direction value.
 */
using UnityEngine;

public class RoadLineScript : MonoBehaviour {

    public bool _IsMainRoad;
    public int _DirectionMoving;
}
