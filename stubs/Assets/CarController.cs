// Stand-in for the car asset's controller (UnityStandardAssets.Vehicles.Car.CarController): it reports the speed
// of its car from the car's Rigidbody velocity (km/h) and keeps the driven car's speed and the fuel switch.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
	public class CarController : MonoBehaviour
	{
		/// <summary>The driven car's speed, kept by its Update.</summary>
		public static float CurrentCarSpeed;
		/// <summary>True until the fuel runs out.</summary>
		public static bool _CanDriveFuel = true;
		public float CurrentSpeed { get { var rb = GetComponent<Rigidbody>(); return rb == null ? 0 : rb.velocity.magnitude * 3.6f; } }
		void Update() { CurrentCarSpeed = CurrentSpeed; }
	}
}
