/*
 * Builds the zombie demo scene in code, then plays it as a script through the Host. Build creates
 * the prefabs, the scene manager with its wander points, a wall and the player, and fills their
 * fields. Play loads the scene only if it is not already built, then drives the player by setting
 * axes, buttons and keys on the Host and stepping frames. Run is the one stepping loop: Face, Aim
 * and Fire set input and then call it, and each step it updates the static sets of seen zombies
 * and bullets and the hit count that Play prints at the end. AnimatorControllerAsset plays the
 * state changes for both the zombie and the player animators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static SceneKit;

/// <summary>
/// The zombie demo scene: a scene manager spawning zombies at wandering points, a third-person
/// player with a pistol and a rifle, a building wall. Prefabs sit under an inactive "Prefabs" root
/// so that only their copies live.
/// </summary>
public static class ZombieDemoScene
{
	/// <summary>
	/// Play passes this to Host.LoadScene, which looks up the builder by this index, so Build must
	/// be registered under the same number.
	/// </summary>
	public const int BuildIndex = 2;

	public static void Build()
	{
		// Layer numbers are used both as GameObject.layer and as bit positions in the masks built
		// below as 1 | (1 << layer), where bit 0 is the Default layer.
		int zombieLayer = Layer("Zombie"), playerLayer = Layer("Player"), buildingLayer = Layer("Building");
		int ignoreRaycast = Layer("Ignore Raycast");
		Transform prefabs = Obj("Prefabs", null).transform;
		// The root is switched off before any component is added, so the Host never wakes or
		// updates the prefab behaviours. A copy of one of its children has no parent, so the copy
		// is active.
		prefabs.gameObject.SetActive(false);

		// Effects and the bullet.
		GameObject hitEffect = Obj("HitEffect", prefabs, Vector3.zero, typeof(ParticleSystem));
		Add<autoKill>(hitEffect).lifeTime = 0.5f;
		GameObject flare = Obj("MuzzleFlare", prefabs, Vector3.zero, typeof(ParticleSystem));
		Add<autoKill>(flare).lifeTime = 0.1f;

		GameObject bullet = Tagged(Obj("Bullet", prefabs, Vector3.zero), "Bullet");
		bullet.layer = ignoreRaycast;
		Sphere(bullet, 0.1f, true);
		bulletScript bs = Add<bulletScript>(bullet);
		bs.Speed = 40f; bs.time = 3f; bs.damage = 30.25f;
		bs.hitEffect = hitEffect.transform;
		// Default and Zombie: walls are left to BulletScript's trigger, which hides the bullet.
		bs.layers = 1 | (1 << zombieLayer);
		Add<BulletScript>(bullet);

		GameObject deadPlayer = Tagged(Obj("DeadPlayer", prefabs, Vector3.zero, typeof(Animator)), "DeadPlayer");
		Capsule(deadPlayer, 0.4f, 1.8f, new Vector3(0, 0.9f, 0));

		// Zombie prefab: the animator asset's transitions are played by AnimatorControllerAsset.
		GameObject zombie = Tagged(Obj("Zombie", prefabs, Vector3.zero), "Zombie");
		zombie.layer = zombieLayer;
		Capsule(zombie, 0.35f, 1.8f, new Vector3(0, 0.9f, 0));
		zombie.AddComponent<NavMeshAgent>().stoppingDistance = 1f;
		zombie.AddComponent<Animator>();
		AnimatorControllerAsset zAsset = Add<AnimatorControllerAsset>(zombie);
		zAsset.entry = "Spawn";
		// Trace: a zombie starts in Spawn and goes to Idle once Spawn's normalizedTime reaches 1.
		// When the animator is in the doAttack state, LateUpdate plays Attack, which also returns
		// to Idle when it ends.
		zAsset.triggers = new[] { "doAttack" };
		zAsset.states = new[] { "Attack" };
		zAsset.clips = new[] { "Spawn", "Attack" };
		GameObject head = Obj("Head", zombie.transform, new Vector3(0, 1.6f, 0.1f), typeof(AudioSource));
		GameObject hips = Obj("Hips", zombie.transform, new Vector3(0, 1f, 0), typeof(Rigidbody));
		GameObject spine = Obj("Spine", hips.transform, new Vector3(0, 0.4f, 0), typeof(Rigidbody));
		foreach (string arm in new[] { "ArmL", "ArmR" }) {
			GameObject a = Obj(arm, spine.transform, new Vector3(arm == "ArmL" ? -0.3f : 0.3f, 0.3f, 0), typeof(Rigidbody));
			Add<RigidbodyManagerScript>(a).rigidBody = a.GetComponent<Rigidbody>();
		}
		// Only the hips and spine bodies are listed here; each arm body goes to its own
		// RigidbodyManagerScript in the loop above.
		Add<RigidbodyManager>(zombie).Items = new[] { hips.GetComponent<Rigidbody>(), spine.GetComponent<Rigidbody>() };
		ZombieInstance zi = Add<ZombieInstance>(zombie);
		zi.zombieHead = head.transform;
		// Bit 0 (Default) plus the player layer.
		zi.checkLayers = 1 | (1 << playerLayer);
		zi.eatBodies = true;
		zi.audioClips = new[] { Clip("ZombieIdle", 2f), Clip("ZombieDetect", 1f), Clip("ZombieWander", 3f), Clip("ZombieEating", 4f) };

		// The scene manager is also the wander manager the zombies look for by tag.
		GameObject manager = Tagged(Obj("ZombieDemoSceneManager", null), "wanderManager");
		WanderingManager wm = Add<WanderingManager>(manager);
		Vector3[] points = { new Vector3(-5, 0, 14), new Vector3(5, 0, 14), new Vector3(0, 0, 20), new Vector3(-3, 0, 24) };
		// Each point becomes a child named WanderPoint1 to WanderPoint4 under the manager, and the
		// array keeps the order of the points.
		wm.wanderingPoints = points.Select((p, i) => Obj("WanderPoint" + (i + 1), manager.transform, p).transform).ToArray();
		ZombieDemoSceneManager sm = Add<ZombieDemoSceneManager>(manager);
		sm.ZombiePrefabs = new[] { zombie };
		sm.maxZombies = 4;
		sm.spawnInterval = 3f;
		sm.parentForAllZombies = Obj("Zombies", null);

		// Play's first shot faces the point at x -8 and the player's own z, which is straight
		// across at this wall.
		GameObject wall = Obj("Building", null, new Vector3(-8, 1.5f, -5));
		wall.layer = buildingLayer;
		Box(wall, new Vector3(2, 3, 30));

		// Player: the guns hang on the gun pivot, the camera pivot is unparented by PlayerMotor.Start.
		GameObject player = Tagged(Obj("Player", null), "Player");
		player.layer = playerLayer;
		CharacterController cc = player.AddComponent<CharacterController>();
		cc.radius = 0.4f; cc.height = 1.8f; cc.center = new Vector3(0, 0.9f, 0);
		player.AddComponent<AudioSource>();
		// The shoot clip lasts a quarter second.
		player.AddComponent<Animator>().speed = 4f;
		Capsule(player, 0.4f, 1.8f, new Vector3(0, 0.9f, 0));
		AnimatorControllerAsset pAsset = Add<AnimatorControllerAsset>(player);
		pAsset.triggers = new[] { "Shoot" };
		pAsset.states = new[] { "GunShoot" };
		pAsset.clips = new[] { "GunShoot" };

		// Play reads this LineRenderer as the aiming laser and prints its two end positions.
		GameObject gunPivot = Obj("GunPivot", player.transform, new Vector3(0.3f, 1.4f, 0.3f), typeof(LineRenderer));
		WeaponClass pistol = Gun("Pistol", gunPivot.transform, false, bullet, flare, 0.5f);
		// Guns is set below as pistol then rifle, so index 0 is the semi-automatic pistol and
		// index 1 the automatic rifle.
		WeaponClass rifle = Gun("Rifle", gunPivot.transform, true, bullet, flare, 0.7f);
		GameObject camPivot = Obj("CameraPivot", player.transform, new Vector3(0, 2f, -4f));
		Tagged(Obj("Main Camera", camPivot.transform, Vector3.zero, typeof(Camera)), "MainCamera");

		PlayerMotor pm = Add<PlayerMotor>(player);
		pm.camPivot = camPivot.transform;
		pm.gunPivot = gunPivot.transform;
		pm.deadBody = deadPlayer.transform;
		pm.camOrbitPos = new Vector3(0, 2f, -4f);
		pm.camAimPos = new Vector3(0.6f, 1.6f, -1.5f);
		// The stand-in's CharacterController has no ground to stop on, so no pull down.
		pm.gravityForce = 0f;
		pm.playerDamaged = Clip("PlayerHurt", 0.5f);
		pm.Guns = new[] { pistol, rifle };
	}

	/// <summary>
	/// Makes the gun model under the pivot, with a Muzzle child placed length units ahead along
	/// local z. Both guns share the one bullet prefab and the one flare prefab. The shot clip is
	/// named after the gun, for example PistolShot.
	/// </summary>
	static WeaponClass Gun(string name, Transform pivot, bool automatic, GameObject bullet, GameObject flare, float length)
	{
		GameObject model = Obj(name, pivot, Vector3.zero, typeof(MeshRenderer));
		return new WeaponClass {
			gunModel = model,
			muzzlePoint = Obj("Muzzle", model.transform, new Vector3(0, 0, length)).transform,
			bullet = bullet.transform,
			muzzleFlare = flare.transform,
			automatic = automatic,
			shootSound = Clip(name + "Shot", 0.3f),
			holsterTime = 0.5f,
			pullTime = 0.5f
		};
	}

	/// <summary>
	/// Builds a clip from just a name and a length in seconds.
	/// </summary>
	static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

	// ---- play ----

	static GameObject player;
	static PlayerMotor motor;
	/// <summary>
	/// Every GameObject ever seen with the Zombie or Bullet tag, filled by Run. Entries stay after
	/// death, so Play's swap check treats a null entry as a dead zombie.
	/// </summary>
	static readonly HashSet<GameObject> seenZombies = new HashSet<GameObject>(), seenBullets = new HashSet<GameObject>();
	/// <summary>
	/// Bullets in the order they were first seen, so Last() is the newest shot.
	/// </summary>
	static readonly List<GameObject> bullets = new List<GameObject>();
	/// <summary>
	/// Counts each zombie whose hp changed over one step, once per step.
	/// </summary>
	static int hits;

	public static void Play()
	{
		// These fields are static, so they are cleared here so Play can run more than once.
		seenZombies.Clear(); seenBullets.Clear(); bullets.Clear();
		hits = 0;
		// The scene loads only when its manager is missing, so Play also works on a scene that is
		// already built.
		if (GameObject.Find("ZombieDemoSceneManager") == null) Host.LoadScene(BuildIndex);
		player = GameObject.FindWithTag("Player");
		motor = player.GetComponent<PlayerMotor>();
		float start = Time.time;
		// Elapsed seconds padded to five characters: 2.5 seconds gives "2.50", padded to " 2.50",
		// then printed as " 2.50s ".
		Func<string> t = () => (Time.time - start).ToString("F2").PadLeft(5) + "s ";

		Run(2f, t);
		// This needs at least one zombie to have spawned within the first two seconds; First
		// throws when the set is empty.
		GameObject first = seenZombies.First();
		Console.WriteLine(t() + "zombie 1 at " + first.transform.position + " walking to " + first.GetComponent<NavMeshAgent>().destination
			+ "; camera at " + Camera.main.transform.position + ", player hp " + motor.hp);

		// Back away, then sprint.
		Host.SetAxis("Vertical", -1f);
		Run(1f, t);
		Console.WriteLine(t() + "walked back to " + player.transform.position);
		Host.SetKey(KeyCode.LeftShift, true);
		Run(1f, t);
		Host.SetKey(KeyCode.LeftShift, false);
		Host.SetAxis("Vertical", 0f);
		Console.WriteLine(t() + "sprinted to " + player.transform.position + ", running " + player.GetComponent<Animator>().GetBool("isRunning"));
		Run(0.1f, t);

		// One shot at the building: the bullet is hidden by BulletScript.
		Face(new Vector3(-8, 0, player.transform.position.z), t);
		Aim(true, t);
		Fire(t);
		Run(0.4f, t);
		LineRenderer laser = motor.gunPivot.GetComponent<LineRenderer>();
		Console.WriteLine(t() + "laser " + laser.enabled + " from " + laser.GetPosition(0) + " to " + laser.GetPosition(1)
			+ "; bullet at the building " + (bullets.Last().activeSelf ? "still flying" : "hidden"));
		Aim(false, t);

		// Hunt the zombies: pistol first, rifle (Q) once the first is down.
		bool swapped = false;
		// Stops once the player object is gone or 19 seconds have passed since Play began.
		while (player != null && Time.time - start < 19f) {
			GameObject target = Nearest();
			// Nearest is null while no zombie exists or every zombie is still in Spawn, so the
			// loop waits half a second and looks again.
			if (target == null) { Run(0.5f, t); continue; }
			Face(target.transform.position, t);
			Aim(true, t);
			ZombieInstance z = target.GetComponent<ZombieInstance>();
			// Up to four volleys per target, stopping early once the target is gone or its
			// ZombieInstance is switched off, which Run reports as dead.
			for (int i = 0; i < 4 && target != null && z.enabled; i++) {
				// An automatic gun is held on Fire1 for 0.3 s and then released; a semi-automatic
				// gun gets one press every 0.25 s.
				if (motor.Guns[motor.actualGun].automatic) {
					Host.SetButton("Fire1", true);
					Run(0.3f, t);
					Host.SetButton("Fire1", false);
					Run(0.05f, t);
				} else {
					Fire(t);
					Run(0.25f, t);
				}
			}
			Aim(false, t);
			// Swaps only once, after the first zombie is found dead or null.
			if (!swapped && seenZombies.Any(g => g == null || !g.GetComponent<ZombieInstance>().enabled)) {
				swapped = true;
				Host.SetKey(KeyCode.Q, true);
				Run(0.02f, t);
				Host.SetKey(KeyCode.Q, false);
				// Q is held for a single 0.02 s step. The 1.1 s that follows covers the
				// holsterTime of 0.5 plus the pullTime of 0.5 set in Gun.
				Run(1.1f, t);
				Console.WriteLine(t() + "swapped to gun " + motor.actualGun + " (" + motor.Guns[motor.actualGun].gunModel.name + ")");
			}
		}
		Run(1f, t);

		Console.WriteLine(t() + "player hp " + motor.hp + " at " + player.transform.position + ", facing " + player.transform.eulerAngles.y.ToString("F0")
			+ ", camera at " + Camera.main.transform.position);
		// Bodies left counts the children of the Zombies parent, which the manager was given as
		// parentForAllZombies.
		Console.WriteLine(t() + "shots " + seenBullets.Count + ", zombie hits " + hits + ", zombies spawned " + seenZombies.Count
			+ ", alive " + GameObject.FindGameObjectsWithTag("Zombie").Length + ", bodies left " + GameObject.Find("Zombies").transform.childCount);
	}

	/// <summary>Steps the frames, printing new zombies, shots that hit, deaths and woken bodies.</summary>
	static void Run(float seconds, Func<string> t)
	{
		// The 0.01 s margin absorbs float drift, so with the Host's 0.02 s step Run(0.02) is
		// exactly one step and Run(1) is about 50 steps.
		float end = Time.time + seconds - 0.01f;
		while (Time.time < end) {
			// Records hp before the step. Any change after it, from any cause, counts as a hit.
			Dictionary<ZombieInstance, float> hp = GameObject.FindGameObjectsWithTag("Zombie").Select(g => g.GetComponent<ZombieInstance>()).ToDictionary(z => z, z => z.hp);
			Host.Step();
			// HashSet.Add is true only the first time an object is seen, so only new zombies are
			// printed and each new bullet is appended once.
			foreach (GameObject g in GameObject.FindGameObjectsWithTag("Zombie").Where(g => seenZombies.Add(g)))
				Console.WriteLine(t() + "zombie spawned at " + g.transform.position + " (" + seenZombies.Count + " so far)");
			foreach (GameObject g in GameObject.FindGameObjectsWithTag("Bullet").Where(g => seenBullets.Add(g)))
				bullets.Add(g);
			// Zombies destroyed during the step are skipped. A zombie with its ZombieInstance
			// switched off is reported with its tag, agent and body state instead of chasing.
			foreach (KeyValuePair<ZombieInstance, float> kv in hp.Where(kv => kv.Key != null && kv.Key.hp != kv.Value)) {
				hits++;
				ZombieInstance z = kv.Key;
				Console.WriteLine(t() + "hit " + z.name + " at " + z.transform.position + ": hp " + z.hp.ToString("F2")
					+ (z.enabled ? ", chasing " + z.GetComponent<Animator>().GetBool("isChasing")
						: ", dead: tag " + z.tag + ", agent " + z.GetComponent<NavMeshAgent>().enabled
						+ ", bodies kinematic " + string.Join("/", z.GetComponentsInChildren<Rigidbody>().Select(r => r.isKinematic))));
			}
			// Leaves early once the player is gone, so callers stop stepping too.
			if (player == null) break;
		}
	}

	/// <summary>Turns the player with a light push of the stick (not aiming) so the gun's muzzle line meets target.</summary>
	static void Face(Vector3 target, Func<string> t)
	{
		// 35 steps of 0.02 s give 0.7 s of small stick pushes, and the direction is recomputed
		// every step as the player turns.
		for (int i = 0; i < 35; i++) {
			Vector3 d = target - player.transform.position;
			d.y = 0;
			float dist = d.magnitude;
			// The gun pivot sits 0.3 to the right of the player, so the heading is turned left by
			// asin(0.3 / dist). For example, at 10 m that is asin(0.03), about 1.7 degrees, which
			// makes the pivot's forward line pass through the target. Min(1, ...) keeps asin
			// defined closer than 0.3 m.
			float yaw = (float)(Math.Atan2(d.x, d.z) - Math.Asin(Math.Min(1, 0.3 / dist)));
			Vector3 w = new Vector3((float)Math.Sin(yaw), 0, (float)Math.Cos(yaw));
			// Stick (h, v) moves along h * cam right + v * cam forward, flattened.
			Vector3 a = motor.camPivot.right, b = motor.camPivot.forward;
			a.y = 0; b.y = 0;
			float det = a.x * b.z - a.z * b.x;
			// Cramer's rule solves h * a + v * b = w for the flattened camera right (a) and
			// forward (b).
			float h = (w.x * b.z - w.z * b.x) / det, v = (a.x * w.z - a.z * w.x) / det;
			// Dividing by n scales the stick to length 0.05, so the player turns toward w while
			// barely moving.
			float n = (float)Math.Sqrt(h * h + v * v) * 20;
			Host.SetAxis("Horizontal", h / n);
			Host.SetAxis("Vertical", v / n);
			Run(0.02f, t);
		}
		// Releasing the stick and stepping once leaves no input behind for the caller.
		Host.SetAxis("Horizontal", 0);
		Host.SetAxis("Vertical", 0);
		Run(0.02f, t);
	}

	static void Aim(bool on, Func<string> t)
	{
		// Fire2 is held to aim, then two 0.02 s steps let the motor see the change.
		Host.SetButton("Fire2", on);
		Run(0.04f, t);
	}

	static void Fire(Func<string> t)
	{
		// One step pressed and one released gives a single press and release of Fire1.
		Host.SetButton("Fire1", true);
		Run(0.02f, t);
		Host.SetButton("Fire1", false);
		Run(0.02f, t);
	}

	/// <summary>
	/// Zombies still in the Spawn state are skipped, and the closest of the rest is returned, or
	/// null when none is left.
	/// </summary>
	static GameObject Nearest() => GameObject.FindGameObjectsWithTag("Zombie")
		.Where(g => !g.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Spawn"))
		.OrderBy(g => Vector3.Distance(g.transform.position, player.transform.position)).FirstOrDefault();
}

/// <summary>
/// Plays the transitions of the animator controller asset, which is not here: it starts in entry,
/// a trigger's state goes on to its state (triggers[i] to states[i]), and a clip state returns to
/// "Idle" when its clip ends (normalizedTime 1).
/// </summary>
public class AnimatorControllerAsset : MonoBehaviour
{
	public string entry = "Idle";
	public string[] triggers;
	public string[] states;
	public string[] clips;
	Animator anim;

	void Start ()
	{
		anim = GetComponent<Animator> ();
		// Starts in entry, which is Idle unless set, as Spawn is for the zombie.
		anim.Play (entry);
	}

	void LateUpdate ()
	{
		// A switched-off animator is left in its current state.
		if (!anim.enabled) {
			return;
		}
		AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo (0);
		// triggers[i] maps to states[i], so states needs at least as many entries as triggers. The
		// first match wins, and return skips the clip check for that frame.
		for (int i = 0; i < triggers.Length; i++) {
			if (info.IsName (triggers [i])) {
				anim.Play (states [i]);
				return;
			}
		}
		// Idle is not in clips, so once reached it stays until something else plays.
		if (clips.Any (c => info.IsName (c)) && info.normalizedTime >= 1f) {
			anim.Play ("Idle");
		}
	}
}
