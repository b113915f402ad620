/*
 * Inspector-editable per-gun data that PlayerMotor reads for models, firing, sound, aim offset and
 * swap timing.
 */
using UnityEngine;

[System.Serializable]
public class WeaponClass 
{
	public GameObject gunModel;
	public Transform muzzlePoint;
	public Transform bullet;
	public Transform muzzleFlare;
	public bool automatic;
	public AudioClip shootSound;
	public Vector3 aimAdjust = Vector3.zero;
	public string gunShootState = "GunShoot";
	public float holsterTime = 1f;
	public float pullTime = 1f;
}
