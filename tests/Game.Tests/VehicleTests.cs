/*
 * These tests play the city scene and drive its car, traffic, police and pedestrian scripts from
 * outside. They place objects, press the game's buttons through PlayerScript calls, push the
 * Vertical axis and step frames. LoadCity fills the shared statics that every helper reads, so it
 * must run first in each test. TakeMissionCar, TakeTaxi and SitIn get the player into a car;
 * DriveInto launches the driven car into a point at a chosen speed; FuelTick measures one fuel
 * decrement. Many checks read static state on PlayerScript, CarPlayerScript, CarController and
 * GameControllerScript rather than on the objects themselves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

/// <summary>The player's car, traffic, car parts, in the example's city scene.</summary>
public class VehicleTests
{
	/// <summary>
	/// These are set by LoadCity and read by every helper. They hold the previous test's objects
	/// until LoadCity runs again.
	/// </summary>
	static GameControllerScript gc;
	static PlayerScript ps;
	static GameObject player;

	static void LoadCity()
	{
		NewRun.Reset();
		NewRun.Play(Scenes.City);
		gc = NewRun.gc; ps = NewRun.ps; player = gc.player;
	}

	/// <summary>A car switched on by its mission (pair), touched on foot and taken with the car button.</summary>
	static CarPlayerScript TakeMissionCar(GameObject pair)
	{
		// The car object only exists in the scene once its mission pair is active. One step lets
		// its scripts start before the player is placed 2 m along +z from the car's CarScript.
		pair.SetActive(true);
		Host.Step();
		player.transform.position = pair.GetComponentInChildren<CarScript>().transform.position + new Vector3(0, 0, 2);
		Host.Step();
		ps.SitInCar();
		// A mission car is taken after a single frame, with no wait loop. TakeTaxi has to wait for
		// the driver to be pulled out through SitIn.
		Host.Step();
		return ps._CarGangedForDrive.GetComponent<CarPlayerScript>();
	}

	/// <summary>Presses the car button and waits while the driver is pulled out.</summary>
	static void SitIn()
	{
		ps.SitInCar();
		// Polls for at most 1000 frames, then asserts, so a car that never hands over control
		// fails here rather than later.
		for (int i = 0; i < 1000 && !PlayerScript._IsCarControll; i++) Host.Step();
		Assert.True(PlayerScript._IsCarControll);
	}

	/// <summary>Stands beside the traffic car until it stops for the player, then takes it.</summary>
	static CarPlayerScript TakeTaxi(CarScript taxi)
	{
		player.transform.position = taxi.transform.position - taxi.transform.right * 1.2f;
		// Waits at most 50 frames for the taxi to stop beside the player. There is no assert here;
		// SitIn's own check catches a taxi that never became ready.
		for (int i = 0; i < 50 && !taxi._IsReadyForGanged; i++) Host.Step();
		SitIn();
		return ps._CarGangedForDrive.GetComponent<CarPlayerScript>();
	}

	static float FuelTick(CarPlayerScript car)
	{
		// FuelTick has no frame limit, so the car's fuel must change at some step; the result is
		// the size of that one drop.
		float before = car._fuelQuantity;
		while (car._fuelQuantity == before) Host.Step();
		return before - car._fuelQuantity;
	}

	static float Speed(CarPlayerScript car) => car.GetComponent<CarController>().CurrentSpeed;

	/// <summary>
	/// Stands the driven car short of a spot facing +z (room to reach the speed at 4 m/s²), presses the pedal, holds the
	/// stick forward up to a speed (m/s) and rolls on into the spot.
	/// </summary>
	static void DriveInto(CarPlayerScript car, Vector3 at, float speed, System.Action eachFrame = null)
	{
		// The car is started 3 + v²/8 m short of the spot. At 4 m/s², v²/(2·4) is the run-up
		// needed to reach v, and 3 m is spare. Example: for 20 m/s that is 3 + 400/8 = 53 m back
		// on −z.
		car.transform.position = at - new Vector3(0, 0, 3 + speed * speed / 8);
		car.transform.rotation = Quaternion.identity;
		car.GetComponent<Rigidbody>().velocity = Vector3.zero;
		ps.StartDrive(true);
		Host.SetAxis("Vertical", 1);
		// The loop stops 2 m short of the spot, when the car is deactivated (for example after
		// burning), or after 1000 frames.
		for (int i = 0; i < 1000 && car.gameObject.activeInHierarchy && car.transform.position.z < at.z - 2; i++)
		{
			// The target in m/s is compared with CurrentSpeed in km/h, so it is multiplied by 3.6.
			// The stick is released once and never pressed again, so the car coasts the rest of
			// the way.
			if (Speed(car) >= speed * 3.6f) Host.SetAxis("Vertical", 0);
			eachFrame?.Invoke();
			Host.Step();
		}
		// The axis is left at zero so the next drive or test starts with the stick released.
		Host.SetAxis("Vertical", 0);
	}

	[Fact]
	public void DrivingBurnsFuelBySpeedShowsTheSpeedWarnsWhenLowAndStopsWhenEmpty()
	{
		LoadCity();
		CarPlayerScript car = TakeTaxi(GameObject.Find("CarNavTaxi").GetComponent<CarScript>());
		Slider slider = ps._CarFuelSlider.GetComponentInChildren<Slider>();
		Text speed = ps.carSppedText.GetComponent<Text>();

		// Idling burns 0.0005 per tick.
		Assert.Equal(0.0005f, FuelTick(car), 5);
		Vector3 start = car.transform.position;
		Host.SetAxis("Vertical", 1); // the stick forward up to 36 km/h, then let go
		for (int i = 0; i < 500 && Speed(car) < 36; i++) Host.Step();
		Host.SetAxis("Vertical", 0);
		// Travel is measured along the car's own forward axis, so the car's heading does not
		// matter.
		Assert.InRange(Vector3.Dot(car.transform.position - start, car.transform.forward), 8, 12);
		float kmh = Speed(car);
		// Fuel burn per tick is 0.0005 + 0.0003 × km/h × 0.5. At 36 km/h that is 0.0005 + 0.0054 =
		// 0.0059.
		Assert.Equal(0.0005f + 0.0003f * kmh * 0.5f, FuelTick(car), 5);
		// The shown speed is CurrentSpeed truncated and multiplied by 3/2 in integer arithmetic:
		// 36 becomes 54.
		Assert.Equal((int)kmh * 3 / 2 + " km/h", speed.text); // 54 on the shown scale
		// The slider shows the value before the last tick, that is current fuel plus one tick's
		// burn.
		Assert.Equal(car._fuelQuantity + 0.0005f + 0.0003f * kmh * 0.5f, slider.value, 4);

		// 0.0004 is less than one idle tick, so the next tick leaves exactly 0 and clears the
		// static fuel flag.
		car._fuelQuantity = 0.0004f; // empty: the stick does nothing, the brake drag stops the car
		FuelTick(car);
		Assert.Equal(0, car._fuelQuantity);
		Assert.False(CarController._CanDriveFuel);
		ps.StopDrive();
		// StopDrive sets the body's drag to 5. With no fuel the stick gives no thrust, so within 2
		// s the car is at rest.
		Assert.Equal(5, car.GetComponent<Rigidbody>().drag);
		Host.SetAxis("Vertical", 1);
		Host.Run(2);
		Host.SetAxis("Vertical", 0);
		Assert.InRange(Speed(car), 0, 0.1f);

		car._fuelQuantity = 0.2f;
		Host.Run(20);
		// After 20 s with 0.2 fuel, the help message shows the first low-gas text and driving is
		// allowed again.
		Assert.True(ps.textImageMessageHelp.activeSelf);
		Assert.Equal(TalkigsScript.GasLowMessage[0], ps.textImageMessageHelp.GetComponentInChildren<Text>().text);
		Assert.True(CarController._CanDriveFuel);
	}

	[Fact]
	public void MissionCarsSetTheirWaypointAndHealthOnceWhenTaken()
	{
		LoadCity();
		// The first mission collider switches carMission1 on when the player stands at (100, 0,
		// −72).
		gc.missionCarCollider1.SetActive(true);
		player.transform.position = new Vector3(100, 0, -72);
		Host.Step();
		Assert.True(gc.carMission1.activeSelf);
		// Taking a mission car sets the waypoint (10 for the first, 26 for the second) and resets
		// mission health to 100.
		TakeMissionCar(gc.carMission1);
		Assert.Equal(10, GameControllerScript._currentWayPoint);
		Assert.Equal(100, CarPlayerScript.MissionCarHealth);

		// Getting out and back in leaves the 60 in place, so health is set only on the first take.
		CarPlayerScript.MissionCarHealth = 60;
		ps.SitInCar();
		Host.Step();
		ps.SitInCar();
		Host.Step();
		Assert.True(PlayerScript._IsCarControll);
		Assert.Equal(60, CarPlayerScript.MissionCarHealth);
		ps.SitInCar();
		Host.Step();
		Host.Run(2); // on foot: the police run started on getting in hands out nothing
		// After the player has been out for 2 s, the taxi tracks the player's transform as its
		// positionPlayer.
		Assert.Same(player.transform, GameObject.Find("CarNavTaxi").GetComponent<CarScript>().positionPlayer);

		TakeMissionCar(gc.carMission2);
		Assert.Equal(26, GameControllerScript._currentWayPoint);
		Assert.Equal(100, CarPlayerScript.MissionCarHealth);
	}

	[Fact]
	public void CrashesDamageTheCarBySpeedBandUntilItBurnsAndThrowsThePlayerOut()
	{
		LoadCity();
		CarPlayerScript car = TakeMissionCar(gc.carMission1);
		CarScript nav = car.carNavScript;
		Text speed = ps.carSppedText.GetComponent<Text>();
		Transform needle = car.speedoMeterNeedle_texture;
		Vector3 tree = GameObject.Find("Tree1").transform.position;
		// Expected damage is listed per crash in order. Health traces 100 → 80 → 70 → 65 → 55.
		int[] expected = { 20, 10, 5, 10 };
		// Shown values are m/s × 3.6 × 1.5, truncated. For example, 5 m/s is 18 km/h and shows as
		// 27.
		float[] speeds = { 20, 10, 8, 5 }; // 108, 54, 43, 27 on the shown scale
		int health = 100;
		for (int i = 0; i < 4; i++)
		{
			DriveInto(car, tree, speeds[i]);
			health -= expected[i];
			Assert.Equal(health, nav.currentCarHealth);
			Assert.Equal(health, CarPlayerScript.MissionCarHealth);
		}
		// The mission car's readout is the number alone.
		Assert.Equal("27", speed.text); // a needle speedometer shows no unit
		// The needle turns 170 degrees per 100 shown, measured back from 360. For 27 that is 360 −
		// 45.9 = 314.1.
		Assert.Equal(360 - 27 / 100f * 170, needle.GetComponent<Image>().rectTransform.rotation.eulerAngles.z, 2);
		// At 55 health the first damage meshes are shown on both the traffic and the driven copy,
		// and the undamaged traffic mesh is hidden.
		Assert.True(nav.carMesh1Nav.activeSelf && nav.carMesh1Drive.activeSelf && !nav.carMeshNav.activeSelf);

		// The car is backed 6 m and returned at once, a second contact with the tree well inside
		// 0.4 s.
		car.transform.position += new Vector3(0, 0, -6);
		Host.Step();
		car.transform.position += new Vector3(0, 0, 6);
		Host.Step(); // within 0.4 s of the last hit: not counted
		Assert.Equal(health, nav.currentCarHealth);

		DriveInto(car, tree, 20);
		DriveInto(car, tree, 20);
		// Two 20 m/s crashes take 20 each, 55 → 15, which swaps to the second damage mesh.
		Assert.Equal(15, nav.currentCarHealth);
		Assert.True(nav.carMesh2Nav.activeSelf && !nav.carMesh1Nav.activeSelf);
		// One more hit sets both fire objects on and puts the player out at the car's exit point.
		DriveInto(car, tree, 20);
		Assert.True(nav.carFireNav.activeSelf && nav.carFireDrive.activeSelf);
		Assert.False(PlayerScript._IsCarControll);
		Assert.Equal(nav._PointExitCar.position, player.transform.position);
	}

	[Fact]
	public void ShotsDamageATrafficCarThroughItsMeshesUntilItBurnsAndItRecoversAfterTwentySeconds()
	{
		LoadCity();
		CarScript taxi = GameObject.Find("CarNavTaxi").GetComponent<CarScript>();
		// Standing 1.2 m beside the taxi makes it stop. The player then backs off 8 m, so the
		// shots hit a stationary car from outside.
		player.transform.position = taxi.transform.position - taxi.transform.right * 1.2f;
		for (int i = 0; i < 50 && !taxi._IsReadyForGanged; i++) Host.Step();
		player.transform.position = taxi.transform.position - taxi.transform.right * 8;
		player.transform.LookAt(taxi.transform);
		// A pistol and 20 bullets are granted directly. The loop below cycles the weapon state
		// until it reads 2.
		PlayerScript._IsGotPistol = true;
		PlayerScript.currentBullets = 20;
		while (PlayerScript._WeaponState != 2) ps.SetWeaponState(true);
		// Each shot gets 0.5 s before and 0.7 s after it, so 1.2 s of game time per call.
		void Shoot() { Host.Run(0.5f); ps.ShootPistol(); Host.Run(0.7f); }

		// Each shot takes 15: 100 → 85, 70 after two shots (first damage mesh), 25 after five
		// (second mesh).
		Shoot();
		Assert.Equal(85, taxi.currentCarHealth);
		Assert.True(taxi.carMeshNav.activeSelf);
		Shoot();
		Assert.True(taxi.carMesh1Nav.activeSelf && taxi.carMesh1Drive.activeSelf && !taxi.carMeshNav.activeSelf);
		for (int i = 0; i < 3; i++) Shoot();
		Assert.Equal(25, taxi.currentCarHealth);
		Assert.True(taxi.carMesh2Nav.activeSelf && !taxi.carMesh1Nav.activeSelf);
		Shoot();
		Shoot();
		// Two more shots take it below zero and set it on fire.
		Assert.True(taxi.carFireNav.activeSelf && taxi.carFireDrive.activeSelf);
		ps.SitInCar();
		Host.Step();
		Assert.False(PlayerScript._IsCarControll); // a burning car cannot be taken

		// Counting the 0.7 s after the last shot, the fire is still on 19.2 s after it. By 20.2 s
		// the car is back at full health with its clean mesh.
		Host.Run(18.5f);
		Assert.True(taxi.carFireNav.activeSelf);
		Host.Run(1);
		Assert.Equal(100, taxi.currentCarHealth);
		Assert.True(taxi.carMeshNav.activeSelf && !taxi.carMesh2Nav.activeSelf && !taxi.carFireNav.activeSelf);
	}

	[Fact]
	public void HittingAPedestrianHurtsAndPushesHimBySpeedBand()
	{
		LoadCity();
		CarPlayerScript car = TakeMissionCar(gc.carMission1);
		WalkinPersonScript walker = GameObject.Find("Walker1").GetComponent<WalkinPersonScript>();
		// With agent speed 0 the walker stays put. The per-frame callback below also pins him to
		// his spot.
		walker.GetComponent<NavMeshAgent>().speed = 0;
		void Hit(float speed)
		{
			Vector3 at = walker.transform.position;
			// After each run-up the pedal is switched to the brake, so the car rolls through him
			// and stops.
			DriveInto(car, at, speed, () => walker.transform.position = at); // he stands still
			ps.StartDrive(false); // the brake: the car rolls on through him and stops
		}
		// At 3 m/s he loses 15 and is pushed at 50 m/s along +z.
		Hit(3); // 16 on the shown scale
		Assert.Equal(85, walker.currentHealth);
		Assert.Equal(50, walker.GetComponent<Rigidbody>().velocity.z, 3);
		Hit(7);
		// The second hit comes while he is still down, so it changes nothing.
		Assert.Equal(85, walker.currentHealth); // down: not hit again until he is up after 4 s
		Host.Run(4);
		// At 7 m/s he takes 35 (85 → 50); at 11 m/s he takes 70 (50 → −20).
		Hit(7); // 38
		Assert.Equal(50, walker.currentHealth);
		Host.Run(4);
		Hit(11); // 59
		Assert.Equal(-20, walker.currentHealth);
		Host.Run(4);
		Assert.True(walker.isDead);
		// Four seconds after the fatal hit he is dead and the wanted level reads 2 stars.
		Assert.Equal(2, PlayerScript._CurrentStar);
	}

	[Fact]
	public void TrafficFollowsItsLineSlowsAndTurnsAtTheCornerAndStopsForThePlayerToBeTaken()
	{
		LoadCity();
		CarScript taxi = GameObject.Find("CarNavTaxi").GetComponent<CarScript>();
		NavMeshAgent agent = taxi.GetComponent<NavMeshAgent>();
		WheelCarScript[] wheels = taxi.GetComponentsInChildren<WheelCarScript>();
		// Steer returns the wheel's yaw in degrees from its local right vector. For a yaw θ about
		// y that vector is (cos θ, 0, −sin θ), so atan2(sin θ, cos θ) gives θ.
		float Steer(WheelCarScript w) { Vector3 r = w.transform.localRotation * Vector3.right; return (float)(System.Math.Atan2(-r.z, r.x) * 180 / System.Math.PI); }
		void RunUntilPoint(int p) { for (int i = 0; i < 2000 && taxi.currentPoint != p; i++) Host.Step(); }

		// The taxi starts heading to point 2. By the time it heads to point 4 it is within 4 m of
		// (20, 0, 20) and slowed to 8/1.4 ≈ 5.714.
		Assert.Equal(2, taxi.currentPoint);
		RunUntilPoint(4);
		Assert.True(Vector3.Distance(taxi.transform.position, new Vector3(20, 0, 20)) < 4);
		Assert.Equal(8 / 1.4f, agent.speed, 3);
		Assert.Equal(0, Steer(wheels[0]), 1);
		RunUntilPoint(1);
		// While heading to point 1, the first two wheels are at −25 degrees and the third is
		// straight.
		Assert.Equal(-25, Steer(wheels[0]), 1);
		Assert.Equal(-25, Steer(wheels[1]), 1);
		Assert.Equal(0, Steer(wheels[2]), 1);
		RunUntilPoint(2);
		// Heading to point 2 again it is back at speed 8, and 0.6 s later the first wheel is
		// straight.
		Assert.Equal(8, agent.speed);
		Host.Run(0.6f);
		Assert.Equal(0, Steer(wheels[0]), 1);

		// The player stands 6 m ahead of the taxi. Within 1 s it stops, flags itself ready and
		// registers as the player's traffic car.
		Vector3 ahead = taxi.transform.position + taxi.transform.forward * 6;
		player.transform.position = ahead;
		Host.Run(1);
		Assert.Equal(0, agent.speed);
		Assert.True(taxi._IsReadyForGanged);
		Assert.Same(taxi.gameObject, ps._CarGangedNav);
		Vector3 stopped = taxi.transform.position;
		Host.Run(2);
		Assert.Equal(stopped, taxi.transform.position);
		SitIn();
		// Getting in hides the traffic taxi and shows the drivable copy at the stopped spot, 0.1 m
		// lower.
		Assert.False(taxi.gameObject.activeSelf);
		Assert.True(ps._CarGangedForDrive.activeSelf);
		Assert.Equal(stopped + new Vector3(0, -0.1f, 0), ps._CarGangedForDrive.transform.position);

		// The button is pressed again and the player moves far away to (0, 0, −60).
		ps.SitInCar();
		player.transform.position = new Vector3(0, 0, -60);
		Host.Run(1);
		Assert.True(taxi.gameObject.activeSelf);
		Assert.False(taxi._IsReadyForGanged);
		Assert.Equal(8, agent.speed);
		// After 1 s the taxi is visible again, no longer ready, at speed 8 and moving.
		Assert.NotEqual(stopped, taxi.transform.position);
	}

	[Fact]
	public void TrafficStopsForAnotherCarAndBacksOffAfterSevenSeconds()
	{
		LoadCity();
		CarScript taxi = GameObject.Find("CarNavTaxi").GetComponent<CarScript>();
		// The first mission car is used as an obstacle. Its CarScript is disabled so it stays
		// where it is placed, at (10, 0, −20).
		gc.carMission1.SetActive(true);
		Host.Step();
		CarScript parked = gc.carMission1.GetComponentInChildren<CarScript>();
		parked.enabled = false;
		parked.transform.position = new Vector3(10, 0, -20);
		// Waits at most 500 frames for the taxi's agent speed to reach 0. The check that follows
		// requires it to stop short of x = 9.
		for (int i = 0; i < 500 && taxi.GetComponent<NavMeshAgent>().speed > 0; i++) Host.Step();
		Vector3 stopped = taxi.transform.position;
		Assert.True(stopped.x < 9);
		// The taxi holds still for 6.5 s. By 7.1 s it is back at speed 8 and more than 2 m back
		// along −x.
		Host.Run(6.5f);
		Assert.Equal(stopped, taxi.transform.position);
		Host.Run(0.6f);
		Assert.Equal(8, taxi.GetComponent<NavMeshAgent>().speed);
		Assert.True(taxi.transform.position.x < stopped.x - 2);
	}

	[Fact]
	public void PoliceCarsStopAndLaunchTheirOfficersAtTwoStarsAndChaseAtThree()
	{
		LoadCity();
		CarScript patrol = GameObject.Find("PoliceCarPatrol").GetComponent<CarScript>();
		NavMeshAgent agent = patrol.GetComponent<NavMeshAgent>();
		GameObject[] officers = patrol.policeManInCar;
		// The player at (0, 0, 92) is the target. Setting the star-2 time to now counts as a fresh
		// two-star level.
		player.transform.position = new Vector3(0, 0, 92);
		PlayerScript._CurrentStar = 2;
		PlayerScript._Star2LastTimeSet = Time.time;
		// Agent disabled is taken as the car having stopped. Waits at most 1000 frames.
		for (int i = 0; i < 1000 && agent.enabled; i++) Host.Step();
		// At two stars the car stops 8 to 15 m from the player. The first officer is out by 1.1 s
		// and the second by 1.8 s.
		Assert.InRange(Vector3.Distance(patrol.transform.position, player.transform.position), 8, 15);
		Host.Run(1.1f);
		Assert.True(officers[0].activeSelf);
		Assert.False(officers[1].activeSelf);
		Host.Run(0.7f);
		Assert.True(officers[1].activeSelf);

		// Moving the player to (0, 0, −20) puts both officers back inside within 0.3 s and
		// restarts the agent at speed 12.
		player.transform.position = new Vector3(0, 0, -20);
		Host.Run(0.3f);
		Assert.False(officers[0].activeSelf || officers[1].activeSelf);
		Assert.True(agent.enabled);
		Assert.Equal(12, agent.speed);

		// At three stars the car stops farther off, 30 to 35 m, and both officers are out within
		// 1.8 s.
		PlayerScript._CurrentStar = 3;
		for (int i = 0; i < 1000 && agent.enabled; i++) Host.Step();
		Assert.InRange(Vector3.Distance(patrol.transform.position, player.transform.position), 30, 35);
		Host.Run(1.8f);
		Assert.True(officers[0].activeSelf && officers[1].activeSelf);
	}

	[Fact]
	public void PoliceCarsChaseThePlayersCarFromTwoStarsAndOneSentToShootRamsIt()
	{
		LoadCity();
		CarScript patrol = GameObject.Find("PoliceCarPatrol").GetComponent<CarScript>();
		CarPlayerScript car = TakeMissionCar(gc.carMission1);
		// From two stars the patrol follows the driven car, closing 12 m/s × 2 s = 24 m.
		PlayerScript._CurrentStar = 2;
		PlayerScript._Star2LastTimeSet = Time.time;
		Host.Run(0.5f);
		NavMeshAgent agent = patrol.GetComponent<NavMeshAgent>();
		Assert.Equal(12, agent.speed);
		float before = Vector3.Distance(patrol.transform.position, player.transform.position);
		Host.Run(2);
		Assert.Equal(before - 24, Vector3.Distance(patrol.transform.position, player.transform.position), 1);

		// Waits at most 1500 frames for the first damage to the driven car.
		PlayerScript._CurrentStar = 3; // the extra police car comes, sent to shoot
		for (int i = 0; i < 1500 && car.carNavScript.currentCarHealth == 100; i++) Host.Step();
		Assert.Equal(70, car.carNavScript.currentCarHealth);
		// The ram takes 30 health and leaves the car moving at 50000/1200 ≈ 41.67 m/s.
		Assert.Equal(50000 / 1200f, car.GetComponent<Rigidbody>().velocity.magnitude, 2);
		// At the impact the joystick camera's follow distance is 9 and its wall detection is off.
		Assert.Equal(9, ps.joystickCarScript.followDistance, 3);
		Assert.False(ps.joystickCarScript.enableWallDetection);
		// After 0.6 s the distance is 6 and wall detection is on again.
		Host.Run(0.6f);
		Assert.Equal(6, ps.joystickCarScript.followDistance, 3);
		Assert.True(ps.joystickCarScript.enableWallDetection); // on again after the impact
	}

	[Fact]
	public void WheelsSpinAndSteerTheDriverIsPulledOutAndThrownAndTheCameraTokenFollowsTheDrivenCar()
	{
		LoadCity();
		CarScript taxi = GameObject.Find("CarNavTaxi").GetComponent<CarScript>();
		WheelCarScript[] wheels = taxi.GetComponentsInChildren<WheelCarScript>();
		// One frame turns the third wheel 20 degrees. At 1000 degrees a second that is a 0.02 s
		// frame.
		Quaternion spun = wheels[2].transform.localRotation;
		Host.Step();
		Assert.Equal(20, Quaternion.Angle(spun, wheels[2].transform.localRotation), 1); // 1000 degrees a second
		WheelCarScript wheel = wheels[0];
		// The wheel script is disabled so its own updates do not override the direct calls below.
		wheel.enabled = false;
		// Argument 2 turns the wheel to 25 degrees of yaw; argument 3 leaves it there.
		wheel.TurnLeftRightWheel(2);
		Assert.Equal(Quaternion.Euler(0, 25, 0), wheel.transform.localRotation);
		wheel.TurnLeftRightWheel(3);
		Assert.Equal(Quaternion.Euler(0, 25, 0), wheel.transform.localRotation);
		// Argument 0 holds the 25 degrees for 0.4 s, and by 0.6 s the wheel is straight.
		wheel.TurnLeftRightWheel(0);
		Host.Run(0.4f);
		Assert.Equal(Quaternion.Euler(0, 25, 0), wheel.transform.localRotation);
		Host.Run(0.2f);
		Assert.Equal(Quaternion.identity, wheel.transform.localRotation);

		// While the player is on foot the camera token stays still from frame to frame.
		Transform token = GameObject.Find("CameraCarToken").transform;
		Vector3 still = token.position;
		Host.Step();
		Assert.Equal(still, token.position);
		// Taking the taxi plays the driver's PullOutCar state and throws the driver at 700 m/s
		// along his left.
		CarPlayerScript car = TakeTaxi(taxi);
		DriverScript driver = car.GetComponentsInChildren<DriverScript>(true)[0];
		Assert.True(driver.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("PullOutCar"));
		Assert.Equal(driver.transform.right * -700, driver.GetComponent<Rigidbody>().velocity);

		// One step after the driven car is moved and turned, the token matches its position and
		// rotation exactly.
		car.transform.position += new Vector3(5, 0, 3);
		car.transform.rotation = Quaternion.Euler(0, 90, 0);
		Host.Step();
		Assert.Equal(car.transform.position, token.position);
		Assert.Equal(car.transform.rotation, token.rotation);
	}
}
