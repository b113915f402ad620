using UnityEngine;

/// <summary>
/// A car wheel, as the traction control handler passes it.
/// </summary>
public class Wheel : MonoBehaviour {
}
