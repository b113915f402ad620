// Stand-in for the car asset's controller (UnityStandardAssets.Vehicles.Car.CarController), about a dozen lines of
// driving: in Update the car the player is in (the only one whose controller is on) takes the Vertical axis as
// throttle along its forward while _CanDriveFuel, the Horizontal axis as steering, keeps to its heading, slows by its
// Rigidbody's drag and moves by its velocity. It reports the car's speed from that velocity (km/h) and keeps the
// driven car's speed and the fuel switch. No wheels, gears or collisions.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
	public class CarController : MonoBehaviour
	{
		const float Acceleration = 6, SteerDegrees = 60; // m/s per second at full throttle, degrees a second at full lock
		/// <summary>The driven car's speed, kept by its Update.</summary>
		public static float CurrentCarSpeed;
		/// <summary>True until the fuel runs out.</summary>
		public static bool _CanDriveFuel = true;
		public float CurrentSpeed { get { var rb = GetComponent<Rigidbody>(); return rb == null ? 0 : rb.velocity.magnitude * 3.6f; } }
		void Update()
		{
			var rb = GetComponent<Rigidbody>();
			if (rb != null)
			{
				float dt = Time.deltaTime, ahead = Vector3.Dot(rb.velocity, transform.forward);
				if (_CanDriveFuel) ahead += Input.GetAxis("Vertical") * Acceleration * dt;
				transform.Rotate(0, Input.GetAxis("Horizontal") * SteerDegrees * dt * Mathf.Clamp(ahead / 5, -1, 1), 0);
				rb.velocity = transform.forward * ahead * Mathf.Clamp01(1 - rb.drag * dt); // the tyres keep it on its heading
				transform.position += rb.velocity * dt;
			}
			CurrentCarSpeed = CurrentSpeed;
		}
	}
}
