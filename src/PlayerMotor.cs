/*
 * Drives a third-person shooter character through a CharacterController. Update turns move keys
 * into motion relative to the camera pivot, sets Animator flags for moving, aiming and running,
 * fires or starts a weapon swap, and moves the body. LateUpdate then places the detached camera
 * pivot, either orbiting the player or following an aim point. The Animator's isAiming and
 * isRunning bools are the shared state read by movement, shooting, the camera and the look-at IK.
 * Damage lowers hp and, at zero or below, removes the player and its pivots.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(CapsuleCollider))]
public class PlayerMotor : MonoBehaviour 
{


	Animator Anim;

	CharacterController CC;

	float gravity;
	/// <summary>
	/// Read when building the move vector before Update reassigns it, so each frame moves at the
	/// walk or sprint speed chosen on the previous frame.
	/// </summary>
	float Speed;
	/// <summary>
	/// Orbit angles accumulate mouse input while not aiming; orbitYRot is clamped, orbitXRot is
	/// not.
	/// </summary>
	float orbitXRot = 0.0f;
	float orbitYRot = 0.0f;
	/// <summary>
	/// Aim offsets in degrees from the body's facing, reset to zero when aiming starts and clamped
	/// to the aimX/aimY ranges.
	/// </summary>
	float aimXRot = 0.0f;
	float aimYRot = 0.0f;

	public float hp = 100;
	public float camSpeed = 7.5f;
	public float gravityForce = 5.0f;
	public float walkSpeed = 3.0f;
	public float sprintSpeed = 6.0f;
	
	public float bodyRotSpeed = 10f;
	public float rotYSensitivity = 50f;
	public float rotXSensitivity = 50f;

	public float orbitYMax = 40f;
	public float orbitYMin = 0f;

	public float aimXMin = -15f;
	public float aimXMax = 15f;
	public float aimYMin = -20f;
	public float aimYMax = 18f;

	public Vector3 camOrbitPos = Vector3.zero;
	public Vector3 camAimPos = Vector3.zero;
	Vector3 input = Vector3.zero;

	public Transform camPivot;
	public Transform gunPivot;
	public Transform deadBody;

	public AudioClip playerDamaged;

	public float pushPower = 100f;
	public float weight = 10.0f;

	
	

	/// <summary>
	/// Index into Guns of the weapon in hand; only that gun's model is kept active.
	/// </summary>
	public int actualGun;

	public WeaponClass[] Guns;

	LineRenderer laserRenderer;

	Transform aimingPivot;

	AudioSource SNDSource;

	/// <summary>
	/// True for the whole swap coroutine, blocking shooting and further swaps.
	/// </summary>
	bool isSwaping = false;

	// Use this for initialization
	void Start () 
	{
		// Get components
		Anim = GetComponent<Animator> ();
		CC = GetComponent<CharacterController> ();
		laserRenderer = gunPivot.GetComponent<LineRenderer> ();
		SNDSource = GetComponent<AudioSource> ();

		// First peronson camera pivot goes separately from player, to avoid jittering when instantiating player object in scene
		laserRenderer.enabled = false;
		camPivot.parent = null;
		
		
		// Hidden helper object whose position marks the aim target for the camera LookAt and the
		// IK look-at.
		aimingPivot = new GameObject ().transform;
		aimingPivot.name = "Aiming Pivot(Player)";
		aimingPivot.gameObject.SetActive (false);

		for (int i = 0; i < Guns.Length; i++) 
		{
			if (i == actualGun) 
			{
				Guns[i].gunModel.SetActive (true);
			} 
			else 
			{
				Guns[i].gunModel.SetActive (false);
			}
		}
		
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Define movement
		var xMov = Input.GetAxis ("Horizontal");
		var zMov = Input.GetAxis ("Vertical");
		input = new Vector3 (xMov * Speed * Time.deltaTime, 0, zMov * Speed * Time.deltaTime);
		// Turning into the pivot's space makes forward follow the camera; any vertical part from
		// the pivot's pitch is discarded when y is overwritten below.
		input = camPivot.TransformDirection(input);
		//Gravity down
		gravity = gravityForce;

		// Pulls down by gravityForce on the Move vector.
		input.y = -gravity;
		Speed = walkSpeed;

		// The animations parts
		if (Input.GetAxis("Horizontal")!= 0 || Input.GetAxis("Vertical")!= 0) 
		{
			Anim.SetBool ("isMoving", true);

			if (Anim.GetBool("isAiming"))
			{
				Anim.SetFloat("xSpeed", xMov);
				Anim.SetFloat("ySpeed", zMov);
			}
			else
			{
				Anim.SetFloat("xSpeed", 0);
				Anim.SetFloat("ySpeed", 1f);
				
				Vector3 tempInput = input;
				tempInput.y = 0;
				// Y is flattened so the body only yaws; a Slerp fraction of 10 × 0.016 = 0.16
				// closes about 16% of the remaining turn per frame.
				Quaternion targetRot = Quaternion.LookRotation(tempInput, Vector3.up);
				transform.rotation = Quaternion.Slerp(transform.rotation, targetRot, bodyRotSpeed * Time.deltaTime);
			}
		}
		else if (Input.GetAxis ("Horizontal") == 0 && Input.GetAxis ("Vertical") == 0) 
		{
			Anim.SetBool("isMoving",false);
			
			// Idle blend values fall by 2 per second, and the clamp floors them at 0, so a strafe
			// value of -1 jumps straight to 0.
			Anim.SetFloat("xSpeed",Mathf.Clamp(Anim.GetFloat("xSpeed") - 2 * Time.deltaTime, 0 , 100));
			Anim.SetFloat("ySpeed",Mathf.Clamp(Anim.GetFloat("ySpeed") - 2 * Time.deltaTime, 0 , 100));
		}

		// If the player pressed the right Mouse Button enable aiming
		if (Input.GetButtonDown ("Fire2")) 
		{
			Anim.SetBool("isAiming",true);
			// Offsets restart at zero on each press, so aiming begins straight ahead of the body.
			aimXRot = 0;
			aimYRot = 0;
			laserRenderer.enabled = true;
		}
		else if (Input.GetButtonUp ("Fire2")) 
		{
			Anim.SetBool("isAiming",false);
			laserRenderer.enabled = false;
		}

		// Sprinting
		if (Anim.GetBool("isMoving") && !Anim.GetBool("isAiming") && Input.GetKey(KeyCode.LeftShift))
		{
			Anim.SetBool("isRunning",true);
			Speed = sprintSpeed;
		}
		else 
		{
			Anim.SetBool("isRunning",false);
			Speed = walkSpeed;
		}

		// Shooting
		if(!isSwaping)
		{
			// Semi-automatic guns fire on the press frame, automatic ones every held frame; firing
			// also needs aiming, not running, and animator layer 1 outside the gun's shoot state
			// and transitions, which paces automatic fire.
			if (!Guns [actualGun].automatic && (Input.GetButtonDown ("Fire1")) || (Guns [actualGun].automatic && Input.GetButton ("Fire1"))) 
			{
				if (Anim.GetBool ("isAiming") && !Anim.GetBool ("isRunning")) 
				{
					if (!Anim.GetCurrentAnimatorStateInfo (1).IsName (Guns [actualGun].gunShootState) && !Anim.IsInTransition (1)) 
					{
						Shoot ();
					}
				}
			}

			if (Input.GetKeyDown (KeyCode.Q) && !Anim.IsInTransition (1)) 
			{
				StartCoroutine (SwapGuns ());
			}
		}

		//apply all movement
		CC.Move (input);
	}

	/// <summary>
	/// Runs after Update has moved the body, so the camera follows this frame's position.
	/// </summary>
	void LateUpdate ()
	{
		// Define Mouse Input 
		var xMouse = Input.GetAxis ("Mouse X"); 
		var yMouse = Input.GetAxis ("Mouse Y");
		
		//if the player is aiming
		if(Anim.GetBool("isAiming"))
		{
			//Gizmos to paint more visible the "Laser"
			RaycastHit hit;
			Vector3 endPos = Vector3.zero;
			Vector3 pos = Guns[actualGun].muzzlePoint.position;
			Vector3 dir = Guns[actualGun].muzzlePoint.forward;
			laserRenderer.SetPosition (0, pos);
			

			// The laser runs 20 units forward from the muzzle and stops at the first collider hit.
			if (Physics.Linecast (pos, pos  + dir * 20, out hit)) 
			{
				
				endPos = hit.point;
			}
			else 
			{
				endPos = Guns[actualGun].muzzlePoint.position + dir * 20;
			}
			laserRenderer.SetPosition (1, endPos);
			
			

			// Aiming
			aimYRot += yMouse * rotXSensitivity * Time.deltaTime;
			aimYRot = ClampAngle (aimYRot, aimYMin, aimYMax);
			
			aimXRot += xMouse * rotYSensitivity * Time.deltaTime;
			aimXRot = ClampAngle (aimXRot, aimXMin, aimXMax);

			//To know where BOSS is looking
			Quaternion pivotRot = Quaternion.Euler (-aimYRot, transform.eulerAngles.y+aimXRot, 0);
			// The aim point sits 10 units ahead at camAimPos height, turned by the body's yaw plus
			// the aim offsets, then shifted by the gun's aimAdjust.
			aimingPivot.position = pivotRot * new Vector3 (0, camAimPos.y, 10) + Guns[actualGun].aimAdjust + transform.position ;


			// Body rotation goes slower when the camera limits aiming are reached
			if(aimXRot == aimXMax && xMouse > 0)
			{
				transform.Rotate (Vector3.up, rotYSensitivity * xMouse  * Time.deltaTime);
			}
			else if (aimXRot == aimXMin && xMouse < 0) 
			{
				transform.Rotate (Vector3.up, rotYSensitivity * xMouse  * Time.deltaTime);
			}

			// Follow the player
			camPivot.position = Vector3.Lerp (camPivot.position, transform.TransformPoint (camAimPos), camSpeed * Time.deltaTime);
			camPivot.LookAt (aimingPivot.position);
		}
		else 
		{
			// Orbiting
			orbitYRot -= yMouse * rotXSensitivity * 0.02f;
			orbitXRot += xMouse * rotYSensitivity * 0.02f;

			// Clamping camera movement
			orbitYRot = ClampAngle (orbitYRot, -orbitYMax, orbitYMin);

			Quaternion pivotRot = Quaternion.Euler(new Vector3(-orbitYRot, orbitXRot, 0));
			Vector3 finalPos = pivotRot * camOrbitPos + transform.position;
			
			// Each frame closes camSpeed × deltaTime of the gap, e.g. 7.5 × 0.016 = 0.12, giving a
			// lagging follow.
			camPivot.rotation = Quaternion.Slerp (camPivot.rotation, pivotRot, camSpeed * Time.deltaTime);
			camPivot.position = Vector3.Slerp (camPivot.position, finalPos, camSpeed * Time.deltaTime);
		}
	}

	void OnAnimatorIK ()
	{
		// Head and body will rotate automatically in aimingPivot axis
		if(Anim.GetBool("isAiming"))
		{
			// Full weight on body, head and eyes with no clamp turns them toward the aim point.
			Anim.SetLookAtWeight (1, 1, 1 , 1 , 0);
			Anim.SetLookAtPosition (aimingPivot.position);
		}
		else 
		{
			Anim.SetLookAtWeight(0,0,0,0,0);
		}
	}

	void OnControllerColliderHit (ControllerColliderHit hit) 
	{
		// Detects if the bosss do collides with physics objects, algorithm came to push them with a force depending on how strongly and different directions
		Rigidbody body = hit.collider.attachedRigidbody;
		Vector3 force = Vector3.zero;
		
		// no rigidbody or kinematic
		if (body == null || body.isKinematic) { return; }
		
		// We dont want to push objects below us
		if (hit.moveDirection.y < -0.3f) 
		{
			force = new Vector3 (0, -0.5f, 0) * gravity * weight;
		}
		
		else
		{
			force = hit.controller.velocity * pushPower;
		}

		body.AddForceAtPosition (force, hit.point);
	}

	void Shoot () 
	{
		Anim.SetTrigger ("Shoot");

		Vector3 pos = Guns [actualGun].muzzlePoint.position;
		Vector3 dir = Guns [actualGun].muzzlePoint.forward;
		Vector3 endPos = pos + dir * 20;
		
		// Flash and bullet face from gunPivot toward a point 20 units along the muzzle, not along
		// the muzzle's own facing.
		Quaternion rotation = Quaternion.LookRotation (endPos - gunPivot.position);

		//Bullet and fire efect
		Instantiate (Guns[actualGun].muzzleFlare, pos + dir * 0.25f, rotation);
		Instantiate (Guns [actualGun].bullet, pos, rotation);
		playSound (Guns [actualGun].shootSound);
	}

	/// <summary>
	/// checkSameClip skips an assigned clip that is stopped and isPlayingCheck skips one already
	/// playing; otherwise the clip is assigned and restarted, from a random point if randomStart is
	/// set.
	/// </summary>
	void playSound (AudioClip sound, bool loop = false, bool randomStart = false, bool checkSameClip = false, bool isPlayingCheck = false) 
	{
		if (checkSameClip && SNDSource.clip == sound && !SNDSource.isPlaying) 
		{
			return;
		}

		if (isPlayingCheck && SNDSource.clip == sound && SNDSource.isPlaying) 
		{
			return;
		}

		SNDSource.clip = sound;
		SNDSource.loop = loop;

		if (randomStart) 
		{
			SNDSource.time = Random.Range (0.0f, sound.length);
		}

		SNDSource.Play ();
	}

	IEnumerator SwapGuns () 
	{
		if(!isSwaping)
		{
			isSwaping = true;
			// Waits the outgoing gun's holsterTime, switches index and model, then waits the
			// incoming gun's pullTime.
			float waitTime = Guns[actualGun].holsterTime;

			float newWaitTime = 0;
			int newGun = actualGun;
			// Cycles forward and wraps, e.g. with three guns index 2 becomes 0.
			if(newGun + 1 != Guns.Length)
				newGun ++ ;
			else 
				newGun = 0;
			newWaitTime = Guns[newGun].pullTime;

			Anim.SetTrigger ("Swapgun");
			yield return new WaitForSeconds (waitTime);

			actualGun = newGun;
			Anim.SetInteger ("Gun", actualGun);

			for (int i = 0; i < Guns.Length; i++) 
			{
				if (i == actualGun) 
				{
					Guns[i].gunModel.SetActive (true);
				} 
				else 
				{
					Guns[i].gunModel.SetActive (false);
				}
			}
			yield return new WaitForSeconds (newWaitTime);

			isSwaping = false;
		}
	}

	void Damage(float dmg)
	{
		hp -= dmg;
		playSound (playerDamaged);
		if (hp < 0 || hp == 0)
		{
			// The camera and aim pivots are not children of the player, so they are destroyed
			// separately.
			Instantiate(deadBody, transform.position + transform.up, transform.rotation);

			Destroy(camPivot.gameObject);
			Destroy(aimingPivot.gameObject);
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Wraps once by 360 before clamping, e.g. -370 becomes -10, then the clamp picks the result.
	/// </summary>
	float ClampAngle (float angle, float min, float max) 
	{
		if (angle < -360) { angle += 360; }
		if (angle > 360) { angle -= 360; }
		
		return Mathf.Clamp (angle, min, max);
	}
}
