/*
 * Checks the player's own controls and state in the city scene: movement and running energy,
 * strikes and weapon switching, aiming and ammo, pickups, getting in and out of cars, damage from
 * each source, death and restart, wanted stars and help messages. Play rebuilds the scene,
 * refreshes the shared static fields gc, ps and player, and can mark every weapon as owned.
 * Strike, Touch and ShotByPolice set up a blow on someone or on the player by holding positions
 * frame by frame. Much of the state lives in static fields on PlayerScript and other scripts, so
 * each test sets those statics itself.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

/// <summary>The player (PlayerScript) in the example's city scene.</summary>
public class PlayerTests
{
	/// <summary>
	/// Reassigned by each Play call and shared by every test in the class.
	/// </summary>
	static GameControllerScript gc;
	static PlayerScript ps;
	static GameObject player;

	/// <summary>Starts the city and presses Play; armed: every weapon owned, as a zombie game gives them.</summary>
	static void Play(bool armed = false)
	{
		NewRun.Reset();
		NewRun.Play(Scenes.City);
		gc = NewRun.gc; ps = NewRun.ps; player = gc.player;
		// Set after Play so the weapon flags are on when the test starts.
		if (armed) PlayerScript._IsGotBat = PlayerScript._IsGotPistol = PlayerScript._IsGotRifle = PlayerScript._IsGotMachinGan = true;
	}

	static bool State(Animator a, string name) => a.GetCurrentAnimatorStateInfo(0).IsName(name);
	static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
	/// <summary>
	/// The bat gangster is reached through the mission trigger's start list, since it is inactive
	/// until switched on and GameObject.Find would not see it.
	/// </summary>
	static WalkingGangsterScript BatGangster() => gc.missionBiteCollider.GetComponent<ColliderScript>().objectListStart[0].GetComponent<WalkingGangsterScript>();

	[Fact]
	public void StickWalksBelowAndRunsAboveTheTiltRunningTiresRestsAndStopsNearAPedestrianInTheFightStance()
	{
		Play();
		Animator anim = ps.animControll;
		// A 0.4 tilt walks at 4.2; a 0.8 tilt runs at 6.
		ps.MovingByJoyStick(new Vector2(0, 0.4f));
		Assert.True(State(anim, "Walk"));
		Assert.Equal(4.2f, ps.joystickScript.tmSpeed, 3);
		ps.MovingByJoyStick(new Vector2(0, 0.8f));
		Assert.True(State(anim, "Run"));
		Assert.Equal(6f, ps.joystickScript.tmSpeed, 3);
		Host.Run(1.04f); // a tick every 0.26 s
		// Four ticks of 0.26 s give 0.06, which is 0.015 per tick.
		Assert.Equal(0.06f, ps.currentRunEnergy, 3);
		Assert.Equal(0.045f, ps.sliderRun.fillAmount, 3);

		// With 0.99, one more tick of 0.015 passes 1 and he stops to rest.
		ps.currentRunEnergy = 0.99f;
		Host.Run(0.26f);
		Assert.True(State(anim, "Stop"));
		ps.MovingByJoyStick(new Vector2(0, 0.8f)); // resting: no move
		// While resting the stick does not move him.
		Assert.Equal(0, ps.joystickScript.tmSpeed);
		Host.Run(1.8f);
		ps.MovingByJoyStick(new Vector2(0, 0.8f));
		Assert.True(State(anim, "Walk"));
		// After 1.8 s he can move again but only walks, at 2, even at full tilt.
		Assert.Equal(2f, ps.joystickScript.tmSpeed, 3);
		Host.Run(7);
		ps.MovingByJoyStick(new Vector2(0, 0.8f));
		Assert.True(State(anim, "Run"));
		// After 7 more seconds running at full speed is possible again.
		Assert.Equal(6f, ps.joystickScript.tmSpeed, 3);
		// About 1.04 + 0.26 + 1.8 + 7 = 10.1 s of play shows as 00:10.
		Assert.Equal("00:10", ps.currentTimeText.text);

		player.transform.position = GameObject.Find("Walker1").transform.position + new Vector3(2, 0, 0);
		Host.Run(0.3f);
		ps.StartStopAnimation();
		Assert.True(State(anim, "ReadyFight"));
		// Walker1 is 2 m away on +x, so the stance also turns him to face -x.
		Assert.True(player.transform.forward.x < -0.9f);
	}

	/// <summary>Presses a strike button and holds the player 1 m behind the target, facing it, through the wind-up.</summary>
	static void Strike(Component target, System.Action press)
	{
		press();
		// The target is re-placed every frame for 14 frames because it may move during the
		// wind-up.
		for (int i = 0; i < 14; i++)
		{
			player.transform.position = target.transform.position + new Vector3(0, 0, -1);
			// Identity rotation faces +z, towards the target standing 1 m ahead.
			player.transform.rotation = Quaternion.identity;
			Host.Step();
		}
	}

	[Fact]
	public void JabKickAndBatHurtOrKillWhoeverIsInsideTheStrikeSphere()
	{
		Play(true);
		WalkinPersonScript walker = Find<WalkinPersonScript>("Walker1");
		Strike(walker, ps.StartJabAnimation);
		// 100 minus one 35-point jab.
		Assert.Equal(65, walker.currentHealth);
		Host.Run(1);
		// From 65, a 105-point kick kills.
		Strike(walker, ps.StartKickAnimation); // 35 x 3
		Assert.True(walker.isDead);
		Host.Run(1);

		WalkingGangsterScript gangster = BatGangster();
		gangster.gameObject.SetActive(true);
		Host.Step();
		ps.SetWeaponState(true);
		WalkinPersonScript walker2 = Find<WalkinPersonScript>("Walker2");
		// 100 minus 70 from the bat.
		Strike(walker2, ps.ShootPistol); // the bat after a kick: 35 x 2, not x 3 again
		Assert.Equal(30, walker2.currentHealth);
		Host.Run(1.5f);
		Strike(gangster, ps.ShootPistol); // the bat: 35 x 2
		Assert.Equal(30, gangster.currentHealth);
		Host.Run(1.5f);
		PoliceWalkScript officer = Find<PoliceWalkScript>("PoliceOfficer1");
		Strike(officer, ps.ShootPistol);
		// The officer's 50 health is below one bat blow.
		Assert.True(officer.isDead);
		Host.Run(1.5f);

		// aimed at the gangster with the pistol, then fists: a kick into the air 30 m away kills no one
		ps.SetWeaponState(true);
		// One more press moves from the bat to the pistol.
		Assert.Equal(2, PlayerScript._WeaponState);
		player.transform.position = gangster.transform.position + new Vector3(0, 0, -8);
		player.transform.rotation = Quaternion.identity;
		Host.Run(0.6f);
		// The aim search settles on the gangster 8 m ahead within 0.6 s.
		Assert.InRange(Vector3.Distance(PlayerScript.AimCoordinate.position3d, gangster.transform.position), 0, 0.5f);
		// Three presses go pistol, rifle, machine gun, then back to fists at state 0.
		for (int i = 0; i < 3; i++) ps.SetWeaponState(true);
		Assert.Equal(0, PlayerScript._WeaponState);
		player.transform.position = gangster.transform.position + new Vector3(0, 0, -30);
		ps.StartKickAnimation();
		Host.Run(1);
		// 30 m away the kick reaches no one.
		Assert.False(gangster.isDead);
	}

	[Fact]
	public void AimSearchPicksTheNearestVisibleTargetAndAShotKillsItAndLowersAmmo()
	{
		Play(true);
		WalkinPersonScript near = Find<WalkinPersonScript>("Walker1"), far = Find<WalkinPersonScript>("Walker2");
		player.transform.position = near.transform.position + new Vector3(0, 0, -8);
		player.transform.rotation = Quaternion.identity;
		far.transform.position = near.transform.position + new Vector3(0, 0, 6);
		int[] seen = new int[5];
		// With all weapons owned, the switch cycles 1 to 4 and wraps to 0.
		for (int i = 0; i < 5; i++) { ps.SetWeaponState(true); seen[i] = PlayerScript._WeaponState; }
		Assert.Equal(new[] { 1, 2, 3, 4, 0 }, seen);
		PlayerScript._IsGotBat = PlayerScript._IsGotRifle = false;
		// From 0 without bat or rifle: the first press skips 1 and lands on 2, the second skips 3
		// and lands on 4.
		ps.SetWeaponState(true);
		ps.SetWeaponState(true);
		Assert.Equal(4, PlayerScript._WeaponState);
		// From 4 the next press wraps to 0, then back to 2, the pistol.
		ps.SetWeaponState(true);
		ps.SetWeaponState(true);
		Assert.True(ps.pistol.activeSelf && ps.pistolAim.activeSelf && ps.bulletText.enabled);
		// The move joystick is off while the pistol is out.
		Assert.False(ps.bat.activeSelf || ps.iconHand.activeSelf || ps.joystickScript.enabled);

		Host.Run(0.6f);
		// Walker1 is 8 m ahead and Walker2 6 m behind him; the nearer one is picked.
		Assert.InRange(Vector3.Distance(PlayerScript.AimCoordinate.position3d, near.transform.position), 0, 0.5f);
		Assert.NotEqual(Vector2.zero, ps.pistolAim.GetComponent<RectTransform>().anchoredPosition);
		ps.ShootPistol();
		Assert.True(ps.pistolMuzzle.activeSelf);
		// One round is spent as soon as the shot is fired.
		Assert.Equal(7, PlayerScript.currentBullets);
		Host.Run(0.7f);
		Assert.True(near.isDead);
		Assert.False(far.isDead);
		Assert.Equal("7", ps.bulletText.text);

		// a gangster walking up: the shot's volume does not move his aim point, so it kills him
		WalkingGangsterScript gangster = BatGangster();
		gangster.gameObject.SetActive(true);
		player.transform.position = gangster.transform.position + new Vector3(0, 0, -15);
		Host.Run(0.6f);
		// The aim point lies near the moving gangster but not exactly on him (at least 0.01 m
		// off).
		Assert.InRange(Vector3.Distance(PlayerScript.AimCoordinate.position3d, gangster.transform.position), 0.01f, 1);
		Host.Step(); // he walks on
		ps.ShootPistol();
		Host.Run(0.7f);
		Assert.True(gangster.isDead);

		// nobody in sight: the crosshair leaves the screen once and stays there
		RectTransform crosshair = ps.pistolAim.GetComponent<RectTransform>();
		player.transform.position = new Vector3(0, 0, -300);
		Host.Run(1);
		Vector2 away = crosshair.anchoredPosition;
		// Off screen means beyond 640 in x or 360 in y from the anchor.
		Assert.True(System.Math.Abs(away.x) > 640 || System.Math.Abs(away.y) > 360);
		Host.Run(5);
		Assert.Equal(away, crosshair.anchoredPosition);
	}

	[Fact]
	public void EmptyGunsClickAndPickupsAddAmmoAndWeapons()
	{
		Play(true);
		// The fourth AudioSource on the player is the one that plays on an empty gun.
		AudioSource empty = player.GetComponents<AudioSource>()[3];
		PlayerScript.currentBullets = 0;
		ps.SetWeaponState(true);
		ps.SetWeaponState(true);
		ps.ShootPistol();
		Assert.True(empty.isPlaying);
		// With no rounds no shot starts, so the shooting flag stays off.
		Assert.False(PlayerScript._IsJabStrikeShootNow);
		empty.Stop();
		// The machine gun is not selected yet, so pressing it does nothing, not even the click.
		ps.ShootMachineGun(); // not the gun in hand
		Assert.False(empty.isPlaying);
		ps.SetWeaponState(true);
		// Two more presses go from pistol to state 4, the machine gun.
		ps.SetWeaponState(true);
		PlayerScript.currentBulletsMachineGan = 1;
		ps.ShootMachineGun();
		// The single round is used up.
		Assert.Equal(0, PlayerScript.currentBulletsMachineGan);
		// 0.2 s is waited so the second press is not cut short by the previous shot.
		Host.Run(0.2f);
		ps.ShootMachineGun();
		Assert.True(empty.isPlaying);

		WalkinPersonScript w1 = Find<WalkinPersonScript>("Walker1"), w2 = Find<WalkinPersonScript>("Walker2");
		// All weapons cleared, so what each pickup gives can be seen alone.
		PlayerScript._IsGotBat = PlayerScript._IsGotPistol = PlayerScript._IsGotRifle = PlayerScript._IsGotMachinGan = false;
		// Switches the pickup on, stands on it for a frame and checks it was picked up.
		void Take(GameObject item)
		{
			item.SetActive(true);
			player.transform.position = item.transform.position;
			Host.Step();
			Assert.False(item.activeSelf);
		}
		Take(w1.bulletMag);
		Assert.Equal(0, PlayerScript.currentBullets); // no gun: the mag is wasted
		Take(w2.pistolForTake);
		Assert.True(PlayerScript._IsGotPistol);
		// Picking up the pistol sets pistol rounds to 20 and machine gun rounds to 150.
		Assert.Equal((20, 150), (PlayerScript.currentBullets, PlayerScript.currentBulletsMachineGan));
		Assert.False(w2.isHavePistol);
		Take(w1.batForTake);
		Assert.True(PlayerScript._IsGotBat);
	}

	[Fact]
	public void CarButtonNearAStoppedCarPullsTheDriverOutAndDrivesAndAgainGetsOutAtTheExitPoint()
	{
		Play();
		ps._CarFuelSlider = null; // a scene without the fuel slider
		CarScript taxi = Find<CarScript>("CarNavTaxi");
		// The drivable copy of the taxi sits under the same parent and is found with inactive
		// objects included.
		GameObject drive = taxi.transform.parent.GetComponentsInChildren<CarPlayerScript>(true)[0].gameObject;
		DriverScript driver = drive.GetComponentsInChildren<DriverScript>(true)[0];
		player.transform.position = new Vector3(0, 0, -20); // on its road, ahead of it
		// Up to 500 frames waiting for the taxi to stop in front of the player.
		for (int i = 0; i < 500 && !taxi._IsReadyForGanged; i++) Host.Step();
		Assert.Same(drive, ps._CarGangedForDrive);

		// Swaps the cars at once; control is handed over later, after the driver is pulled out.
		ps.SitInCar();
		Assert.True(drive.activeSelf);
		Assert.False(taxi.gameObject.activeSelf);
		float start = Time.time;
		while (!PlayerScript._IsCarControll && Time.time < start + 15) Host.Step();
		// Handover took between 2.9 and 13 s.
		Assert.InRange(Time.time - start, 2.9f, 13);
		Assert.True(State(driver.GetComponent<Animator>(), "PullOutCar"));
		Assert.NotEqual(Vector3.zero, driver.GetComponent<Rigidbody>().velocity);
		Assert.False(driver.gameObject.activeSelf); // nobody left at the wheel of either car
		Assert.False(taxi.GetComponentsInChildren<DriverScript>(true)[0].gameObject.activeSelf);
		Assert.True(ps.joystickCarScript.enabled && ps.carSppedText.activeSelf);
		// Only images tagged CarControl stay enabled on the control canvas.
		Assert.All(ps.canvasControl.GetComponentsInChildren<Image>(), i => Assert.Equal(i.gameObject.tag == "CarControl", i.enabled));

		Rigidbody body = drive.GetComponent<Rigidbody>();
		CarController.CurrentCarSpeed = 10;
		// Drag changes with input: 0.001 with the throttle pressed, 1 without.
		ps.StartDrive(true);
		Assert.Equal(0.001f, body.drag);
		ps.StartDrive(false);
		Assert.Equal(1f, body.drag);
		ps.StopDrive();
		Assert.Equal(0.2f, body.drag);
		CarController._CanDriveFuel = false;
		ps.StopDrive();
		// Without fuel, stopping brakes harder: drag 5 instead of 0.2.
		Assert.Equal(5f, body.drag);

		drive.transform.position = new Vector3(10, 0, -40);
		Host.Run(0.3f);
		// While driving, the player object follows the car exactly.
		Assert.Equal(drive.transform.position, player.transform.position);
		ps.SitInCar();
		Assert.False(PlayerScript._IsCarControll || drive.activeSelf);
		Assert.True(taxi.gameObject.activeSelf && ps.joystickScript.enabled && player.GetComponent<BoxCollider>().enabled);
		// Getting out swaps back to the taxi and puts the player at the taxi's exit point.
		Assert.Equal(taxi._PointExitCar.position, player.transform.position);
		Assert.All(ps.canvasControl.GetComponentsInChildren<Image>(), i => Assert.Equal(i.gameObject.tag != "CarControl", i.enabled));
		Host.Step();
		// A frame later the same button gets back in at once, since no driver is left to pull out.
		ps.SitInCar(); // the same taxi again, its driver gone
		Assert.True(PlayerScript._IsCarControll && drive.activeSelf && ps.joystickScript.activated);
		ps.SwithCars();
		Assert.False(ps.cars.activeSelf);
	}

	/// <summary>Puts the player's body on someone's hit box and runs a frame.</summary>
	static void Touch(Collider hit)
	{
		hit.enabled = true;
		// Placed on the ground at the collider's centre in x and z so the body overlaps it.
		player.transform.position = new Vector3(hit.bounds.center.x, 0, hit.bounds.center.z);
		Host.Step();
	}

	/// <summary>Stands 8 m before the patrol officer, made ready to shoot, until his shot lands; then walks off.</summary>
	static PoliceWalkScript ShotByPolice()
	{
		PoliceWalkScript officer = Find<PoliceWalkScript>("PoliceOfficer1");
		officer.SetReadyShoot();
		int health = PlayerScript.currentHealth;
		// Up to 200 frames, held 8 m ahead on +z, until the health changes.
		for (int i = 0; i < 200 && PlayerScript.currentHealth == health; i++)
		{
			player.transform.position = officer.transform.position + new Vector3(0, 0, 8);
			Host.Step();
		}
		// Moved away after the hit so no more shots land.
		player.transform.position = Vector3.zero;
		return officer;
	}

	[Fact]
	public void BulletsBitesJabsCarsAndTheHelicopterTakeHealthAndLowHealthHintsTheHospital()
	{
		Play();
		// The bullet is switched off once it has hit.
		Assert.False(ShotByPolice().bullet.activeSelf);
		Assert.Equal(80, PlayerScript.currentHealth);
		// The health slider shows health as a fraction: 80 of 100 is 0.8.
		Assert.Equal(0.8f, ps.healthSlider.value, 3);

		WalkingGangsterScript gangster = BatGangster();
		gangster.gameObject.SetActive(true);
		Host.Step();
		Touch(gangster.bite.GetComponent<SphereCollider>());
		Host.Run(0.12f);
		// 80 minus 10 for the bite; the joystick is locked while reeling.
		Assert.Equal(70, PlayerScript.currentHealth);
		Assert.False(ps.joystickScript.activated);
		gangster.gameObject.SetActive(false);
		Host.Run(1.2f);
		Assert.True(ps.joystickScript.activated);

		// Walker1's SphereCollider is used as his jab hit box.
		SphereCollider jab = Find<SphereCollider>("Walker1");
		Touch(jab);
		Host.Run(0.12f);
		// 70 minus a 5-point jab.
		Assert.Equal(65, PlayerScript.currentHealth);
		jab.enabled = false;
		player.transform.position = Vector3.zero;
		Host.Run(0.7f);

		ps.AccidentByCar();
		// 65 minus 10 from a car.
		Assert.Equal(55, PlayerScript.currentHealth);
		Assert.True(State(ps.animControll, "Slip"));
		Assert.False(ps.joystickScript.enabled);
		Host.Run(0.52f);
		// Control returns 0.52 s after being hit by the car.
		Assert.True(ps.joystickScript.enabled);

		ps.StartCoroutine(ps.TakeBulletFromHelicopter(ps.helicopter.transform));
		Host.Run(0.12f);
		// 55 minus 25 from a helicopter shot; at 30 no hint yet.
		Assert.Equal(30, PlayerScript.currentHealth);
		Assert.False(ps.textImageMessageHelp.activeSelf);
		Host.Run(0.7f);
		ps.AccidentByCar();
		// Another car hit takes health to 20 and shows the hospital hint.
		Assert.True(ps.textImageMessageHelp.activeSelf);
		Assert.Equal(TalkigsScript.HospitalMessage[0], ps.textImageMessageHelp.GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void DeathShowsGameOverResetsTheSavedGameAndReloadsSceneZero()
	{
		Play();
		PlayerScript.currentMoney = 500;
		GameControllerScript._currentWayPoint = 3;
		PlayerScript.currentHealth = 5;
		// From 5 health, a 10-point car hit kills.
		ps.AccidentByCar();
		Assert.True(PlayerScript._IsDead && State(ps.animControll, "Dead"));
		Assert.False(ps.joystickScript.transform.parent.gameObject.activeSelf);
		Character saved = Assert.Single(SaveLoad.savedGames); // written to the file
		// Dying overwrites the one saved game with a fresh start: level 0, no money, full health.
		Assert.Equal((0, 0, 100), (saved._levelNumber, saved._moneyCount, saved._health));
		Host.Run(7.4f);
		Assert.False(gc.canvasGameOver.activeSelf);
		Host.Run(0.2f);
		// The game over screen appears between 7.4 and 7.6 s after death.
		Assert.True(gc.canvasGameOver.activeSelf);

		Host.Run(5.6f);
		GameControllerScript reloaded = Find<GameControllerScript>("GameController");
		// About 13.2 s after death scene zero is loaded again with a new controller.
		Assert.NotSame(gc, reloaded);
		Host.Step();
		Assert.True(reloaded.canvasMenu.activeSelf);
		Assert.False(PlayerScript._IsDead);
		// The statics are back to a new game.
		Assert.Equal((0, 0), (PlayerScript.currentMoney, GameControllerScript._currentWayPoint));
	}

	[Fact]
	public void OnlyABulletKillsAtZeroHealthOthersNeedLessAndHitsWhileReelingAreIgnored()
	{
		Play();
		PlayerScript.currentHealth = 10;
		ps.AccidentByCar();
		Host.Run(0.6f);
		// A car hit clamps health at 0 without killing.
		Assert.Equal(0, PlayerScript.currentHealth);
		Assert.False(PlayerScript._IsDead);

		SphereCollider jab = Find<SphereCollider>("Walker1");
		PlayerScript.currentHealth = 30;
		Touch(jab);
		jab.enabled = false;
		Host.Step();
		// The second touch comes while he is still reeling, so only one 5-point hit counts: 30
		// minus 5.
		Touch(jab); // still reeling from the first
		Host.Run(0.2f);
		Assert.Equal(25, PlayerScript.currentHealth);
		Host.Run(0.6f);

		PlayerScript.currentHealth = 20;
		PoliceWalkScript officer = ShotByPolice();
		// At 20 health one 20-point bullet kills.
		Assert.True(PlayerScript._IsDead);
		int health = PlayerScript.currentHealth;
		Host.Step();
		// A second bullet is placed 13 m back along its own path towards the body and switched on.
		officer.bullet.transform.position = player.GetComponent<BoxCollider>().bounds.center - officer.bullet.transform.forward * 13; // another still in flight
		officer.bullet.SetActive(true);
		Host.Step();
		Assert.Equal(health, PlayerScript.currentHealth); // the dead take no more hits (health is already reset for the new game)
	}

	static Color[] StarColors() => ps.stars.GetComponentsInChildren<Image>().Select(i => i.color).ToArray();

	[Fact]
	public void HittingSomeoneWithTheBatGivesTwoStarsThatDecayAndMoreStarsSendMorePolice()
	{
		Play(true);
		Assert.False(ps.stars.activeSelf);
		ps.SetWeaponState(true);
		Strike(Find<WalkinPersonScript>("Walker1"), ps.ShootPistol);
		// Hitting a pedestrian with the bat gives two stars.
		Assert.Equal(2, PlayerScript._CurrentStar);
		Assert.Equal(new[] { Color.yellow, Color.yellow, Color.black, Color.black, Color.black }, StarColors());
		Assert.False(PoliceWalkScript._IsStartShootingTrigger);
		Host.Run(3.3f);
		// Police begin shooting 3.3 s later and the taxi reacts as in a shooting zone.
		Assert.True(PoliceWalkScript._IsStartShootingTrigger);
		Assert.True(Find<CarScript>("CarNavTaxi").isInShootingZone);

		// Backdated so the two-star level is 59.5 s old.
		PlayerScript._Star2LastTimeSet = Time.time - 59.5f;
		Host.Run(0.3f);
		Assert.Equal(2, PlayerScript._CurrentStar);
		Host.Run(0.5f);
		// At 59.8 s it is still two stars; at 60.3 s it has dropped to one.
		Assert.Equal(1, PlayerScript._CurrentStar);
		Assert.Equal(new[] { Color.yellow, Color.black, Color.black, Color.black, Color.black }, StarColors());

		PlayerScript._CurrentStar = 3;
		Host.Run(0.3f);
		Assert.True(ps.policeCarFirstAdditional.activeSelf && ps.policeCarFirstAdditional.GetComponent<CarScript>().isInShootingZone);
		// At three stars the first extra police car is out and pedestrians are told to run.
		Assert.True(WalkinPersonScript.needRun);
		Assert.All(ps.policeCarAdditional, c => Assert.False(c.activeSelf));
		Assert.False(ps.helicopter.activeSelf);

		PlayerScript._CurrentStar = 5;
		Host.Run(0.3f);
		Assert.True(ps.policeCarAdditional[0].activeSelf && ps.helicopter.activeSelf);
		// At five stars the helicopter and first extra car come at once, the second car 7 s later.
		Assert.False(ps.policeCarAdditional[1].activeSelf);
		Assert.Equal(TalkigsScript.HelicopterMessage[0], ps.textImageMessageHelp.GetComponentInChildren<Text>().text);
		Host.Run(7);
		Assert.True(ps.policeCarAdditional[1].activeSelf);
	}

	[Fact]
	public void MoneyTextAndAHelpMessageShownForTwelveSecondsOrUntilDismissed()
	{
		Play();
		ps.UpdateTextMoney(250, true);
		Assert.Equal("$ 250", ps.currentMoneyText.text);
		// The ninth AudioSource plays when the money text is updated with the true flag.
		Assert.True(player.GetComponents<AudioSource>()[8].isPlaying);

		Text text = ps.textImageMessageHelp.GetComponentInChildren<Text>(true);
		ps.StartCoroutine(ps.ShowTextImageMessageHelp("Go to the hospital"));
		Assert.True(ps.textImageMessageHelp.activeSelf);
		Assert.Equal("Go to the hospital", text.text);
		// Shown for 12 s: still there at 11.9 s, gone with its text cleared at 12.1 s.
		Host.Run(11.9f);
		Assert.True(ps.textImageMessageHelp.activeSelf);
		Host.Run(0.2f);
		Assert.False(ps.textImageMessageHelp.activeSelf);
		Assert.Equal("", text.text);

		ps.StartCoroutine(ps.ShowTextImageMessageHelp("Again"));
		// Dismissing hides the message and clears its text at once.
		ps.SwitchOffTextImageMessageHelp();
		Assert.False(ps.textImageMessageHelp.activeSelf);
		Assert.Equal("", text.text);
	}
}
