/*
 * xUnit tests that drive the game frame by frame through Host and check its two zombie setups: the
 * city in zombie mode, loaded by NewRun, and the standalone zombie demo scene, loaded by
 * Host.LoadScene. City tests share the static gc and ps fields, which only LoadZombieCity sets, so
 * each city test must call it before touching them. Demo tests find their objects by tag or name
 * after loading. Every wait is either a fixed Host.Run span or a Host.Step loop with an iteration
 * cap, so a missing event ends as a failed assertion rather than a hang.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The zombie mode of the city (scene index 1) and the zombie demo scene.</summary>
public class ZombieTests
{
	/// <summary>
	/// Static and overwritten by every LoadZombieCity call; no test may rely on values left over
	/// from another test.
	/// </summary>
	static GameControllerScript gc;
	static PlayerScript ps;
	/// <summary>
	/// A point inside the zombie zone: putting the player here is what wakes the zombies, which
	/// stay inactive until then.
	/// </summary>
	static readonly Vector3 InZone = new Vector3(-45, 0, -25);

	/// <summary>
	/// Includes inactive children (the true argument), because every zombie starts switched off and
	/// would otherwise be missed.
	/// </summary>
	static ZombieScript[] LoadZombieCity()
	{
		NewRun.Reset();
		NewRun.Play(Scenes.ZombieCity);
		gc = NewRun.gc; ps = NewRun.ps;
		return gc._zomb.GetComponentsInChildren<ZombieScript>(true);
	}

	/// <summary>
	/// Distance from a zombie to the player, used as the OrderBy key that picks the nearest zombie.
	/// </summary>
	static float Distance(Component z) => Vector3.Distance(z.transform.position, gc.player.transform.position);

	[Fact]
	public void ZombieZoneWakesItsZombiesThatAttackDieToShotsAreCountedAndComeBack()
	{
		ZombieScript[] zombies = LoadZombieCity();
		TestScript counter = gc.canvasGame.GetComponentInChildren<TestScript>();
		// Zombie mode starts with all four weapons, 150 machine-gun rounds, every zombie off and a
		// zombie count of 0.
		Assert.True(GameControllerScript._IsZombieGame);
		Assert.True(PlayerScript._IsGotBat && PlayerScript._IsGotPistol && PlayerScript._IsGotRifle && PlayerScript._IsGotMachinGan);
		Assert.Equal(150, PlayerScript.currentBulletsMachineGan);
		Assert.All(zombies, z => Assert.False(z.gameObject.activeSelf));
		Assert.Equal("0", counter.textZomnCount.text);

		gc.player.transform.position = InZone;
		// 0.04 s in the zone is enough to switch all zombies on; the count text then reads 4.
		Host.Run(0.04f);
		Assert.All(zombies, z => Assert.True(z.gameObject.activeSelf));
		Assert.Equal("4", counter.textZomnCount.text);

		while (PlayerScript._WeaponState != 4) ps.SetWeaponState(true);
		// The loop above presses weapon switch until state 4 is reached; the target is the zombie
		// nearest the player.
		ZombieScript first = zombies.OrderBy(Distance).First();
		// Waits while the zombie walks in, capped at 500 frames; the InRange check below shows it
		// was caught between 9 and 10 m, not after it passed.
		for (int i = 0; i < 500 && Distance(first) > 10; i++) Host.Step();
		Assert.InRange(Distance(first), 9, 10);
		Vector3 at = first.transform.position;
		// The target is flattened to y = 0 so the player turns only about the vertical axis.
		gc.player.transform.LookAt(new Vector3(at.x, 0, at.z));
		ps.ShootMachineGun();
		Host.Run(0.2f);
		// One burst costs one round (150 to 149), kills exactly one zombie and moves the killed
		// count to 1.
		ZombieScript shot = Assert.Single(zombies, z => z.isDead);
		Assert.Equal(149, PlayerScript.currentBulletsMachineGan);
		Assert.Equal("1", counter.textZomnKilledCount.text);

		int health = PlayerScript.currentHealth;
		// Waits, up to 300 frames, for the next zombie hit; each hit takes exactly 5 health.
		for (int i = 0; i < 300 && PlayerScript.currentHealth == health; i++) Host.Step();
		Assert.Equal(health - 5, PlayerScript.currentHealth);
		for (int i = 0; i < 300 && shot.isDead; i++) Host.Step();
		Assert.False(shot.isDead);
		// The killed zombie comes back at full health 100, placed 15 to 40 m from the player, and
		// the count returns to 4.
		Assert.Equal(100, shot.currentHealth);
		Assert.InRange(Distance(shot), 15, 40);
		Assert.Equal("4", counter.textZomnCount.text);

		// Facing south-west the shot volume turns with him: the zombie 23 m ahead dies, not the one 9 m to the side
		// (inside the volume's axis-aligned box). The aim search's volume is off first, so the shot enters anew.
		for (int i = 0; i < 10 && ps.bullet.activeSelf; i++) Host.Step();
		Transform player = gc.player.transform;
		player.position = InZone;
		player.rotation = Quaternion.LookRotation(new Vector3(-1, 0, -1));
		// Zombie 0 is 12 m ahead and 9 m to the right, zombie 1 is 23 m straight ahead, and
		// zombies 2 and 3 are 5 m behind.
		zombies[0].transform.position = player.position + player.forward * 12 + player.right * 9;
		zombies[1].transform.position = player.position + player.forward * 23;
		zombies[2].transform.position = zombies[3].transform.position = player.position - player.forward * 5;
		ps.ShootMachineGun();
		Host.Run(0.2f);
		Assert.Same(zombies[1], Assert.Single(zombies, z => z.isDead));
	}

	[Fact]
	public void BatStrikeTakesSeventyAndTheSecondOneKills()
	{
		ZombieScript[] zombies = LoadZombieCity();
		gc.player.transform.position = new Vector3(-50, 0, -45);
		// One switch from the start gives state 1, the bat, so ShootPistol below acts as a bat
		// strike.
		ps.SetWeaponState(true);
		Assert.Equal(1, PlayerScript._WeaponState);
		ZombieScript z = zombies.OrderBy(Distance).First();
		for (int i = 0; i < 400 && Distance(z) > 0.5f; i++) Host.Step();
		ps.ShootPistol();
		Host.Run(0.3f);
		// One strike takes 70: 100 - 70 = 30; the second strike takes 30 below zero and kills.
		Assert.Equal(30, z.currentHealth);
		Host.Run(1.6f);
		ps.ShootPistol();
		Host.Run(0.3f);
		Assert.True(z.isDead);
		Assert.Equal("1", gc.canvasGame.GetComponentInChildren<TestScript>().textZomnKilledCount.text);
	}

	[Fact]
	public void CarHitsHurtZombiesBySpeedAndKillOnlyBelowZero()
	{
		ZombieScript[] zombies = LoadZombieCity();
		TestScript counter = gc.canvasGame.GetComponentInChildren<TestScript>();
		gc.player.transform.position = InZone;
		Host.Run(1);
		ZombieScript z = zombies.OrderBy(Distance).First();
		// Searches inactive cars too, because the taxi must be switched on before it is used.
		GameObject car = ps.cars.GetComponentsInChildren<CarPlayerScript>(true).First(c => c.name == "CarDriveTaxi").gameObject;
		car.SetActive(true);
		// Puts the car 10 m north of the zombie for one frame, then moves it onto the zombie with
		// a southward velocity and steps once, so the contact happens at the chosen speed.
		void Hit(float metresPerSecond)
		{
			car.transform.position = z.transform.position + new Vector3(0, 0, 10);
			Host.Step();
			car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -metresPerSecond);
			car.transform.position = z.transform.position;
			Host.Step();
		}

		Hit(1); // 5 on the shown scale: no harm
		Assert.Equal(100, z.currentHealth);
		Host.Run(0.5f);
		Hit(20); // above 70: 100
		Assert.Equal(0, z.currentHealth);
		Host.Run(4.1f);
		// A hit that leaves health at exactly 0 is not a kill: 4.1 s later the zombie is still
		// alive.
		Assert.False(z.isDead);
		z.CanBeRelaunched = false;
		Hit(10); // above 50: 70
		Host.Run(4.1f);
		// With CanBeRelaunched turned off, the 10 m/s hit (70 damage) kills it and the killed
		// count becomes 1.
		Assert.True(z.isDead);
		Assert.Equal("1", counter.textZomnKilledCount.text);
		Host.Run(5.5f);
		Assert.False(z.gameObject.activeSelf);
		// 5.5 s after death the body is switched off and the count drops from 4 to 3.
		Assert.Equal("3", counter.textZomnCount.text);
	}

	[Fact]
	public void LeavingTheZoneSwitchesZombiesOffAndComingBackLaterRelaunchesTheMovedOnes()
	{
		ZombieScript[] zombies = LoadZombieCity();
		gc.player.transform.position = InZone;
		Host.Run(2);
		AudioSource sound = gc._zomb.GetComponentInChildren<ZombieZoneScript>().GetComponent<AudioSource>();
		zombies[0].transform.position = new Vector3(-85, 0, -25); // a zombie leaves the zone, the player stays
		Host.Step();
		// The zone sound keeps playing while the player stays inside, even after a zombie has
		// walked out.
		Assert.True(sound.isPlaying);
		// Moving the player to the origin takes him out of the zone: within 0.5 s the sound stops
		// and every zombie is switched off.
		gc.player.transform.position = Vector3.zero;
		Host.Run(0.5f);
		Assert.False(sound.isPlaying);
		Assert.All(zombies, z => Assert.False(z.gameObject.activeSelf));

		Host.Run(10);
		gc.player.transform.position = InZone;
		Host.Step();
		// After 10 s away and one frame back in the zone, every zombie is active and stands at one
		// of these two points.
		Vector3[] inRange = { new Vector3(-40, 0, -60), new Vector3(-80, 0, -20) };
		Assert.All(zombies, z => {
			Assert.True(z.gameObject.activeSelf);
			Assert.Contains(z.transform.position, inRange);
		});
	}

	// ---------------- the zombie demo scene ----------------

	static GameObject LoadDemo()
	{
		// Resets the host, registers the scenes and loads the demo, then steps one frame before
		// looking up the Player-tagged object.
		Host.Reset();
		Scenes.RegisterAll();
		Host.LoadScene(Scenes.ZombieDemo);
		Host.Step();
		return GameObject.FindWithTag("Player");
	}

	/// <summary>
	/// The wandering points' positions, used to check where zombies spawn and where they head.
	/// </summary>
	static Vector3[] WanderPoints() =>
		GameObject.FindWithTag("wanderManager").GetComponent<WanderingManager>().wanderingPoints.Select(p => p.position).ToArray();

	[Fact]
	public void DemoSpawnsUpToMaxZombiesAtWanderPointsAndReloadsTenSecondsAfterThePlayerIsGone()
	{
		GameObject player = LoadDemo();
		ZombieDemoSceneManager manager = GameObject.Find("ZombieDemoSceneManager").GetComponent<ZombieDemoSceneManager>();
		Transform zombies = manager.parentForAllZombies.transform;
		Assert.Equal(1, zombies.childCount);
		// The first zombie exists at load, standing on a wander point.
		Assert.Contains(zombies.GetChild(0).position, WanderPoints());
		Host.Run(2.9f);
		Assert.Equal(1, zombies.childCount);
		Host.Run(0.2f);
		// The second zombie appears between 2.9 and 3.1 s; by 15.1 s there are only 4, so spawning
		// stops at that cap.
		Assert.Equal(2, zombies.childCount);
		Host.Run(12);
		Assert.Equal(4, zombies.childCount);
		Object.Destroy(zombies.GetChild(0).gameObject);
		Host.Run(3.1f);
		// A destroyed zombie is replaced within 3.1 s, bringing the count back to 4.
		Assert.Equal(4, zombies.childCount);

		// 100 damage kills the player; the scene is reloaded between 9.9 and 10.1 s later, which
		// Unity's equality shows as the old manager reading null.
		player.SendMessage("Damage", 100f);
		Host.Run(9.9f);
		Assert.True(manager != null);
		Host.Run(0.2f);
		Assert.True(manager == null);
		Assert.NotNull(GameObject.FindWithTag("Player"));
		Assert.Equal(Scenes.ZombieDemo, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void DemoZombieWandersChasesTheSeenPlayerBitesHimToDeathAndEatsTheBody()
	{
		GameObject player = LoadDemo();
		PlayerMotor motor = player.GetComponent<PlayerMotor>();
		Host.Run(1.5f);
		GameObject z = GameObject.FindWithTag("Zombie");
		NavMeshAgent agent = z.GetComponent<NavMeshAgent>();
		Animator anim = z.GetComponent<Animator>();
		// After 1.5 s the zombie is walking toward a wander point.
		Assert.Contains(agent.destination, WanderPoints());

		for (int i = 0; i < 55 && agent.destination != player.transform.position; i++)
		{
			// Each frame, for up to 55 frames, the player is put 4.5 m in front of the zombie
			// until the zombie's destination is the player's position.
			player.transform.position = z.transform.position + z.transform.forward * 4.5f; // walks into its view
			Host.Step();
		}
		Assert.Equal(player.transform.position, agent.destination);

		for (int i = 0; i < 200 && motor.hp == 100; i++) Host.Step();
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Attack"));
		// The first bite takes 20.25, leaving 79.75 of 100, and it lands while the Attack state
		// plays.
		Assert.Equal(100 - 20.25f, motor.hp);
		Host.Run(0.2f);
		Assert.True(player == null);
		// The dead player leaves a body tagged DeadPlayer; 2 s later the zombie is eating within 2
		// m of it.
		GameObject body = GameObject.FindWithTag("DeadPlayer");
		Assert.NotNull(body);
		Host.Run(2);
		Assert.True(anim.GetBool("isEating"));
		Assert.True(Vector3.Distance(z.transform.position, body.transform.position) < 2);
	}

	[Fact]
	public void DemoZombieDiesAtZeroHpWakesItsBodyPartsAndTheBodyIsRemovedLater()
	{
		LoadDemo();
		Host.Run(1.5f);
		GameObject z = GameObject.FindWithTag("Zombie");
		ZombieInstance zombie = z.GetComponent<ZombieInstance>();
		Rigidbody[] parts = z.GetComponentsInChildren<Rigidbody>();
		Assert.Equal(4, parts.Length);
		// While alive, all four body parts are kinematic, detect no collisions and are fully
		// frozen.
		Assert.All(parts, r => Assert.True(r.isKinematic && !r.detectCollisions && r.constraints == RigidbodyConstraints.FreezeAll));

		z.SendMessage("Damage", 60f);
		// 60 damage leaves 40 hp and starts the chase, with the zombie still enabled.
		Assert.Equal(40, zombie.hp);
		Assert.True(zombie.enabled);
		Assert.True(z.GetComponent<Animator>().GetBool("isChasing"));
		z.SendMessage("Damage", 40f);
		Assert.Equal("Untagged", z.tag);
		// At 0 hp the zombie loses its tag and its script, agent, animator and collider are
		// switched off, while its parts become free rigidbodies.
		Assert.False(zombie.enabled || z.GetComponent<NavMeshAgent>().enabled || z.GetComponent<Animator>().enabled || z.GetComponent<Collider>().enabled);
		Assert.All(parts, r => Assert.True(!r.isKinematic && r.detectCollisions && r.constraints == RigidbodyConstraints.None));
		Host.Run(9.9f);
		Assert.True(z != null);
		Host.Run(0.2f);
		// The body is removed between 9.9 and 10.1 s after death.
		Assert.True(z == null);
	}

	/// <summary>Steps the frames, returning where each new bullet was first seen.</summary>
	static List<Vector3> Shots(float seconds)
	{
		// Keyed by bullet object so that TryAdd keeps only the first position seen for each
		// bullet.
		Dictionary<GameObject, Vector3> seen = new Dictionary<GameObject, Vector3>();
		// Stops 0.01 s short of the requested span.
		float end = Time.time + seconds - 0.01f;
		while (Time.time < end)
		{
			Host.Step();
			foreach (GameObject b in GameObject.FindGameObjectsWithTag("Bullet")) seen.TryAdd(b, b.transform.position);
		}
		return seen.Values.ToList();
	}

	[Fact]
	public void DemoPlayerWalksSprintsAimsShootsSwapsGunsAndDiesIntoABody()
	{
		GameObject player = LoadDemo();
		PlayerMotor motor = player.GetComponent<PlayerMotor>();
		motor.gravityForce = 5; // the default pulls him down, not up
		Host.Step();
		// A positive gravityForce moves the player down: 5 gives y = -5 after one step.
		Assert.Equal(-5, player.transform.position.y);
		motor.gravityForce = 0;
		Host.SetAxis("Vertical", 1);
		Host.Run(1);
		float walked = player.transform.position.z;
		// Walking covers about 3 m per second, and sprinting with LeftShift covers about 6 m.
		Assert.InRange(walked, 2.9f, 3.01f);
		Host.SetKey(KeyCode.LeftShift, true);
		Host.Run(1);
		Assert.InRange(player.transform.position.z - walked, 5.9f, 6.01f);
		Assert.True(player.GetComponent<Animator>().GetBool("isRunning"));
		Host.SetKey(KeyCode.LeftShift, false);
		Host.SetAxis("Vertical", 0);

		Host.SetButton("Fire1", true);
		// Fire1 alone shoots nothing; Fire2 (aim) must be held, and it turns on the laser from the
		// muzzle.
		Assert.Empty(Shots(0.5f)); // not aiming
		Host.SetButton("Fire1", false);
		Host.SetButton("Fire2", true);
		Host.Step();
		LineRenderer laser = motor.gunPivot.GetComponent<LineRenderer>();
		Assert.True(laser.enabled);
		Assert.Equal(motor.Guns[0].muzzlePoint.position, laser.GetPosition(0));
		Host.SetButton("Fire1", true);
		Vector3 bullet = Assert.Single(Shots(1)); // the pistol fires once per press
		Assert.Equal(motor.Guns[0].muzzlePoint.position, bullet);
		Host.SetButton("Fire1", false);

		Host.SetKey(KeyCode.Q, true);
		Host.Step();
		Host.SetKey(KeyCode.Q, false);
		// The swap with Q takes between 0.45 and 0.55 s, after which only the rifle's model shows.
		Host.Run(0.45f);
		Assert.Equal(0, motor.actualGun);
		Host.Run(0.1f);
		Assert.Equal(1, motor.actualGun);
		Assert.True(motor.Guns[1].gunModel.activeSelf && !motor.Guns[0].gunModel.activeSelf);
		Host.Run(0.5f);
		Host.SetButton("Fire1", true);
		Assert.True(Shots(1).Count >= 3); // the rifle fires while held

		Transform camPivot = motor.camPivot;
		player.SendMessage("Damage", 30f);
		// 30 damage leaves 70; the next 70 destroys the player and camera pivot and leaves a
		// DeadPlayer body.
		Assert.Equal(70, motor.hp);
		player.SendMessage("Damage", 70f);
		Host.Step();
		Assert.True(player == null && camPivot == null);
		Assert.NotNull(GameObject.FindWithTag("DeadPlayer"));
	}

	[Fact]
	public void BulletHurtsTheZombieItHitsLeavesAShortEffectAndHidesAtABuilding()
	{
		GameObject player = LoadDemo();
		Transform prefab = player.GetComponent<PlayerMotor>().Guns[0].bullet;
		Host.Run(1.5f);
		ZombieInstance zombie = GameObject.FindWithTag("Zombie").GetComponent<ZombieInstance>();
		Vector3 at = zombie.transform.position + Vector3.up;
		// Facing +z from 1.5 m behind the zombie's chest point, the bullet hits within 0.2 s and
		// takes 30.25: 100 - 30.25 = 69.75.
		GameObject shot = Object.Instantiate(prefab, at - Vector3.forward * 1.5f, Quaternion.identity).gameObject; // one step short of him as he walks
		Host.Run(0.2f);
		Assert.Equal(100 - 30.25f, zombie.hp);
		Assert.True(shot == null);
		GameObject effect = GameObject.Find("HitEffect(Clone)");
		Assert.True(Vector3.Distance(effect.transform.position, at) < 1);
		Host.Run(0.5f);
		// The hit effect appears within 1 m of the hit point and is gone 0.5 s later.
		Assert.True(effect == null);

		// Fired west from (-4, 1, 0), this bullet is switched off without a hit effect and
		// destroyed within 3 s.
		shot = Object.Instantiate(prefab, new Vector3(-4, 1, 0), Quaternion.LookRotation(new Vector3(-1, 0, 0))).gameObject;
		Host.Run(0.2f);
		Assert.False(shot.activeSelf);
		Assert.Null(GameObject.Find("HitEffect(Clone)"));
		Host.Run(3);
		Assert.True(shot == null);
	}
}
