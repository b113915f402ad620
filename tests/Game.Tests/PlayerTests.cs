using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

/// <summary>J17-J23 the player (PlayerScript) in the example's city scene.</summary>
public class PlayerTests
{
	static GameControllerScript gc;
	static PlayerScript ps;
	static GameObject player;

	static void Play(int scene = Scenes.City)
	{
		Host.Reset();
		Host.PersistentDataPath = Directory.CreateTempSubdirectory().FullName;
		PlayerScript.currentHealth = 100;
		PlayerScript.currentMoney = 0;
		PlayerScript.additionalTime = PlayerScript._Star2LastTimeSet = PlayerScript.lastTimeCrime = 0;
		PlayerScript._WeaponState = PlayerScript._CurrentStar = GameControllerScript._currentWayPoint = GameControllerScript._currentLang = 0;
		PlayerScript._IsDead = PlayerScript._IsCarControll = PlayerScript._IsJabStrikeShootNow = PlayerScript._IsFindingAimForShoot = false;
		PlayerScript._IsTightToRun = PlayerScript._IsPoliceSuround = false;
		WalkinPersonScript.needRun = PoliceWalkScript._IsStartCatch = PoliceWalkScript._IsStartShootingTrigger = false;
		CarController._CanDriveFuel = true;
		CarController.CurrentCarSpeed = 0;
		SaveLoad.savedGames = new List<Character>();
		Scenes.RegisterAll();
		Host.LoadScene(scene);
		Host.Step();
		gc = GameObject.Find("GameController").GetComponent<GameControllerScript>();
		player = gc.player;
		ps = player.GetComponent<PlayerScript>();
		gc.SwitchToGameMain();
		Host.Run(0.5f);
	}

	static bool State(Animator a, string name) => a.GetCurrentAnimatorStateInfo(0).IsName(name);

	// ---------------- J17 walk and run with stamina ----------------

	[Fact]
	public void StickWalksBelowAndRunsAboveTheTiltTiresAfterSeventeenSecondsAndRests()
	{
		Play();
		Animator anim = ps.animControll;
		ps.MovingByJoyStick(new Vector2(0, 0.4f));
		Assert.True(State(anim, "Walk"));
		Assert.Equal(4.2f, ps.joystickScript.tmSpeed, 3);
		Assert.Equal(1f, anim.speed, 3);

		ps.MovingByJoyStick(new Vector2(0, 0.8f));
		Assert.True(State(anim, "Run"));
		Assert.Equal(6f, ps.joystickScript.tmSpeed, 3);
		Host.Run(1.04f); // a tick every 0.26 s
		Assert.Equal(0.06f, ps.currentRunEnergy, 3);
		Assert.Equal(0.045f, ps.sliderRun.fillAmount, 3);

		ps.currentRunEnergy = 0.99f;
		Host.Run(0.26f);
		Assert.True(State(anim, "Stop"));
		Assert.Equal(0, ps.joystickScript.tmSpeed);
		ps.MovingByJoyStick(new Vector2(0, 0.8f));
		Assert.Equal(0, ps.joystickScript.tmSpeed);
		Host.Run(1.8f);
		ps.MovingByJoyStick(new Vector2(0, 0.8f));
		Assert.True(State(anim, "Walk"));
		Assert.Equal(2f, ps.joystickScript.tmSpeed, 3);
		Host.Run(7);
		ps.MovingByJoyStick(new Vector2(0, 0.8f));
		Assert.True(State(anim, "Run"));
		Assert.Equal(6f, ps.joystickScript.tmSpeed, 3);
		Assert.Equal("00:10", ps.currentTimeText.text);

		ps.StartStopAnimation();
		Assert.True(State(anim, "Idle"));
	}

	// ---------------- J18 melee ----------------

	/// <summary>Presses a strike button and holds the player 1 m behind the target, facing it, through the wind-up.</summary>
	static void Strike(Component target, System.Action press)
	{
		press();
		for (int i = 0; i < 14; i++)
		{
			player.transform.position = target.transform.position + new Vector3(0, 0, -1);
			player.transform.rotation = Quaternion.identity;
			Host.Step();
		}
	}

	[Fact]
	public void JabKickAndBatHurtOrKillWhoeverIsInsideTheStrikeSphere()
	{
		Play();
		WalkinPersonScript walker = GameObject.Find("Walker1").GetComponent<WalkinPersonScript>();
		Strike(walker, ps.StartJabAnimation);
		Assert.Equal(65, walker.currentHealth);
		Host.Run(1);
		Strike(walker, ps.StartKickAnimation); // 35 x 3
		Assert.True(walker.isDead);
		Host.Run(1);

		WalkingGangsterScript gangster = gc.missionBiteCollider.GetComponent<ColliderScript>().objectListStart[0].GetComponent<WalkingGangsterScript>();
		gangster.gameObject.SetActive(true);
		Host.Step();
		ps.SetWeaponState(true);
		Assert.Equal(1, PlayerScript._WeaponState);
		Strike(gangster, ps.ShootPistol); // the bat: 35 x 2
		Assert.Equal(30, gangster.currentHealth);
		Host.Run(1.5f);

		ps.SetWeaponState(false);
		PoliceWalkScript officer = GameObject.Find("PoliceOfficer1").GetComponent<PoliceWalkScript>();
		Strike(officer, ps.ShootPistol);
		Assert.True(officer.isDead);
	}

	// ---------------- J19 weapons and shooting ----------------

	[Fact]
	public void WeaponButtonCyclesOwnedWeaponsAndSkipsTheOthers()
	{
		Play();
		Assert.True(ps.iconHand.activeSelf);
		int[] seen = new int[5];
		for (int i = 0; i < 5; i++) { ps.SetWeaponState(true); seen[i] = PlayerScript._WeaponState; }
		Assert.Equal(new[] { 1, 2, 3, 4, 0 }, seen);

		PlayerScript._IsGotBat = PlayerScript._IsGotRifle = false;
		for (int i = 0; i < 3; i++) { ps.SetWeaponState(true); seen[i] = PlayerScript._WeaponState; }
		Assert.Equal(new[] { 2, 4, 0 }, seen.Take(3));
		ps.SetWeaponState(true);
		Assert.True(ps.pistol.activeSelf && ps.pistolAim.activeSelf && ps.bulletText.enabled);
		Assert.False(ps.bat.activeSelf || ps.iconHand.activeSelf || ps.joystickScript.enabled);
		Assert.Equal("120", ps.bulletText.text);
	}

	[Fact]
	public void AimSearchPicksTheNearestVisibleTargetAndAShotKillsItAndLowersAmmo()
	{
		Play();
		WalkinPersonScript near = GameObject.Find("Walker1").GetComponent<WalkinPersonScript>();
		WalkinPersonScript far = GameObject.Find("Walker2").GetComponent<WalkinPersonScript>();
		player.transform.position = near.transform.position + new Vector3(0, 0, -8);
		player.transform.rotation = Quaternion.identity;
		far.transform.position = near.transform.position + new Vector3(0, 0, 6);
		ps.SetWeaponState(true);
		ps.SetWeaponState(true);
		Assert.Equal(2, PlayerScript._WeaponState);
		Host.Run(0.6f);
		Assert.InRange(Vector3.Distance(PlayerScript.AimCoordinate.position3d, near.transform.position), 0, 0.5f);
		Assert.NotEqual(Vector2.zero, ps.pistolAim.GetComponent<RectTransform>().anchoredPosition);

		ps.ShootPistol();
		Assert.True(ps.pistolMuzzle.activeSelf);
		Assert.Equal(119, PlayerScript.currentBullets);
		Host.Run(0.7f);
		Assert.True(near.isDead);
		Assert.False(far.isDead);
		Assert.Equal("119", ps.bulletText.text);
	}

	[Fact]
	public void EmptyGunsClickAndPickupsAddAmmoAndWeapons()
	{
		Play();
		AudioSource empty = player.GetComponents<AudioSource>()[3];
		PlayerScript.currentBullets = 0;
		ps.SetWeaponState(true);
		ps.SetWeaponState(true);
		ps.ShootPistol();
		Assert.True(empty.isPlaying);
		Assert.False(PlayerScript._IsJabStrikeShootNow);
		empty.Stop();
		ps.ShootMachineGun(); // not the machine gun in hand
		Assert.False(empty.isPlaying);
		ps.SetWeaponState(true);
		ps.SetWeaponState(true);
		PlayerScript.currentBulletsMachineGan = 1;
		ps.ShootMachineGun();
		Assert.Equal(0, PlayerScript.currentBulletsMachineGan);
		Host.Run(0.2f);
		ps.ShootMachineGun();
		Assert.True(empty.isPlaying);

		WalkinPersonScript w1 = GameObject.Find("Walker1").GetComponent<WalkinPersonScript>();
		WalkinPersonScript w2 = GameObject.Find("Walker2").GetComponent<WalkinPersonScript>();
		PlayerScript._IsGotBat = PlayerScript._IsGotPistol = PlayerScript._IsGotRifle = PlayerScript._IsGotMachinGan = false;
		w1.bulletMag.SetActive(true);
		player.transform.position = w1.bulletMag.transform.position;
		Host.Step();
		Assert.False(w1.bulletMag.activeSelf);
		Assert.Equal(0, PlayerScript.currentBullets); // no gun: the mag is wasted
		w2.pistolForTake.SetActive(true);
		player.transform.position = w2.pistolForTake.transform.position;
		Host.Step();
		Assert.True(PlayerScript._IsGotPistol);
		Assert.Equal(20, PlayerScript.currentBullets);
		Assert.Equal(150, PlayerScript.currentBulletsMachineGan);
		Assert.False(w2.isHavePistol);
		w1.batForTake.SetActive(true);
		player.transform.position = w1.batForTake.transform.position;
		Host.Step();
		Assert.True(PlayerScript._IsGotBat);
		Assert.False(w1.batForTake.activeSelf);
	}

	// ---------------- J20 cars ----------------

	[Fact]
	public void CarButtonNearAStoppedCarPullsTheDriverOutAndDrivesAndAgainGetsOutAtTheExitPoint()
	{
		Play();
		CarScript taxi = ps.cars.GetComponentsInChildren<CarScript>().First(c => c.name == "CarNavTaxi");
		GameObject drive = taxi.transform.parent.GetComponentsInChildren<CarPlayerScript>(true)[0].gameObject;
		DriverScript driver = drive.GetComponentsInChildren<DriverScript>(true)[0];
		player.transform.position = new Vector3(0, 0, -20); // on its road, ahead of it
		for (int i = 0; i < 500 && !taxi._IsReadyForGanged; i++) Host.Step();
		Assert.Same(drive, ps._CarGangedForDrive);

		ps.SitInCar();
		Assert.True(drive.activeSelf);
		Assert.False(taxi.gameObject.activeSelf);
		float start = Time.time;
		while (!PlayerScript._IsCarControll && Time.time < start + 15) Host.Step();
		Assert.True(PlayerScript._IsCarControll);
		Assert.True(driver.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("PullOutCar"));
		Assert.NotEqual(Vector3.zero, driver.GetComponent<Rigidbody>().velocity);
		Assert.InRange(Time.time - start, 2.9f, 13);
		Assert.False(driver.gameObject.activeSelf); // nobody left at the wheel of either car
		Assert.False(taxi.GetComponentsInChildren<DriverScript>(true)[0].gameObject.activeSelf);
		Assert.True(ps.joystickCarScript.enabled);
		Assert.False(ps.joystickScript.enabled);
		Assert.True(ps.carSppedText.activeSelf);
		Image[] images = ps.canvasControl.GetComponentsInChildren<Image>();
		Assert.All(images, i => Assert.Equal(i.gameObject.tag == "CarControl", i.enabled));

		CarController.CurrentCarSpeed = 10;
		ps.StartDrive(true);
		Assert.Equal(0.001f, drive.GetComponent<Rigidbody>().drag);
		ps.StartDrive(false);
		Assert.Equal(1f, drive.GetComponent<Rigidbody>().drag);
		ps.StopDrive();
		Assert.Equal(0.2f, drive.GetComponent<Rigidbody>().drag);
		CarController._CanDriveFuel = false;
		ps.StopDrive();
		Assert.Equal(5f, drive.GetComponent<Rigidbody>().drag);
		CarController._CanDriveFuel = true;

		drive.transform.position = new Vector3(10, 0, -40);
		Host.Run(0.3f);
		Assert.Equal(drive.transform.position, player.transform.position);
		ps.SitInCar();
		Assert.False(PlayerScript._IsCarControll);
		Assert.False(drive.activeSelf);
		Assert.True(taxi.gameObject.activeSelf);
		Assert.Equal(taxi._PointExitCar.position, player.transform.position);
		Assert.True(ps.joystickScript.enabled);

		ps.SwithCars();
		Assert.False(ps.cars.activeSelf);
		ps.SwithCars();
		Assert.True(ps.cars.activeSelf);
	}

	// ---------------- J21 health, damage and death ----------------

	/// <summary>Puts the player's body on a hit box of someone else and runs a frame.</summary>
	static void Touch(Collider hit)
	{
		hit.enabled = true;
		Vector3 at = hit.bounds.center;
		player.transform.position = new Vector3(at.x, 0, at.z);
		Host.Step();
	}

	/// <summary>Stands 8 m before the patrol officer, made ready to shoot, until his shot lands; then walks off.</summary>
	static PoliceWalkScript ShotByPolice()
	{
		PoliceWalkScript officer = GameObject.Find("PoliceOfficer1").GetComponent<PoliceWalkScript>();
		officer.SetReadyShoot();
		int health = PlayerScript.currentHealth;
		for (int i = 0; i < 200 && PlayerScript.currentHealth == health; i++)
		{
			player.transform.position = officer.transform.position + new Vector3(0, 0, 8);
			Host.Step();
		}
		player.transform.position = Vector3.zero;
		return officer;
	}

	[Fact]
	public void BulletsBitesJabsCarsAndTheHelicopterTakeHealthAndLowHealthHintsTheHospital()
	{
		Play();
		PoliceWalkScript officer = ShotByPolice();
		Assert.Equal(80, PlayerScript.currentHealth);
		Assert.Equal(0.8f, ps.healthSlider.value, 3);
		Assert.False(officer.bullet.activeSelf);

		WalkingGangsterScript gangster = gc.missionBiteCollider.GetComponent<ColliderScript>().objectListStart[0].GetComponent<WalkingGangsterScript>();
		gangster.gameObject.SetActive(true);
		Host.Step();
		Touch(gangster.bite.GetComponent<SphereCollider>());
		Host.Run(0.12f);
		Assert.Equal(70, PlayerScript.currentHealth);
		Assert.False(ps.joystickScript.activated);
		gangster.gameObject.SetActive(false);
		Host.Run(1.2f);
		Assert.True(ps.joystickScript.activated);

		WalkinPersonScript walker = GameObject.Find("Walker1").GetComponent<WalkinPersonScript>();
		Touch(walker.GetComponent<SphereCollider>());
		Host.Run(0.12f);
		Assert.Equal(65, PlayerScript.currentHealth);
		walker.GetComponent<SphereCollider>().enabled = false;
		player.transform.position = Vector3.zero;
		Host.Run(0.7f);

		ps.AccidentByCar();
		Assert.Equal(55, PlayerScript.currentHealth);
		Assert.True(State(ps.animControll, "Slip"));
		Assert.False(ps.joystickScript.enabled);
		Host.Run(0.52f);
		Assert.True(ps.joystickScript.enabled);

		ps.StartCoroutine(ps.TakeBulletFromHelicopter(ps.helicopter.transform));
		Host.Run(0.12f);
		Assert.Equal(30, PlayerScript.currentHealth);
		Assert.False(ps.textImageMessageHelp.activeSelf);
		Host.Run(0.7f);
		ps.AccidentByCar();
		Assert.Equal(20, PlayerScript.currentHealth);
		Assert.True(ps.textImageMessageHelp.activeSelf);
		Assert.Equal(TalkigsScript.HospitalMessage[0], ps.textImageMessageHelp.GetComponentInChildren<Text>().text);
		Assert.False(PlayerScript._IsDead);
	}

	[Fact]
	public void DeathShowsGameOverResetsTheSavedGameAndReloadsSceneZero()
	{
		Play();
		PlayerScript.currentMoney = 500;
		GameControllerScript._currentWayPoint = 3;
		PlayerScript.currentHealth = 5;
		ps.AccidentByCar();
		Assert.True(PlayerScript._IsDead);
		Assert.False(ps.joystickScript.transform.parent.gameObject.activeSelf);
		Assert.True(State(ps.animControll, "Dead"));
		Character saved = Assert.Single(SaveLoad.savedGames);
		Assert.Equal(0, saved._levelNumber);
		Assert.Equal(0, saved._moneyCount);
		Assert.Equal(100, saved._health);
		Assert.True(File.Exists(Application.persistentDataPath + "/stateSoft1.gd"));
		Host.Run(7.4f);
		Assert.False(gc.canvasGameOver.activeSelf);
		Host.Run(0.2f);
		Assert.True(gc.canvasGameOver.activeSelf);

		Host.Run(5.6f);
		GameControllerScript reloaded = GameObject.Find("GameController").GetComponent<GameControllerScript>();
		Assert.NotSame(gc, reloaded);
		Host.Step();
		Assert.True(reloaded.canvasMenu.activeSelf);
		Assert.False(PlayerScript._IsDead);
		Assert.Equal(0, PlayerScript.currentMoney);
		Assert.Equal(100, PlayerScript.currentHealth);
	}

	[Fact]
	public void OnlyABulletKillsAtZeroHealthOthersNeedLessAndHitsWhileReelingAreIgnored()
	{
		Play();
		PlayerScript.currentHealth = 10;
		ps.AccidentByCar();
		Host.Run(0.6f);
		Assert.Equal(0, PlayerScript.currentHealth);
		Assert.False(PlayerScript._IsDead);

		WalkinPersonScript walker = GameObject.Find("Walker1").GetComponent<WalkinPersonScript>();
		PlayerScript.currentHealth = 30;
		Touch(walker.GetComponent<SphereCollider>());
		walker.GetComponent<SphereCollider>().enabled = false;
		Host.Step();
		Touch(walker.GetComponent<SphereCollider>()); // still reeling from the first
		Host.Run(0.2f);
		Assert.Equal(25, PlayerScript.currentHealth);
		Host.Run(0.6f);

		PlayerScript.currentHealth = 20;
		ShotByPolice();
		Assert.Equal(0, ps.healthSlider.value);
		Assert.True(PlayerScript._IsDead);
	}

	// ---------------- J22 wanted level ----------------

	static Color[] StarColors() => ps.stars.GetComponentsInChildren<Image>().Select(i => i.color).ToArray();

	[Fact]
	public void HittingSomeoneWithTheBatGivesTwoStarsThatDecayAndMoreStarsSendMorePolice()
	{
		Play();
		Assert.False(ps.stars.activeSelf);
		CarScript taxi = GameObject.Find("CarNavTaxi").GetComponent<CarScript>();
		WalkinPersonScript walker = GameObject.Find("Walker1").GetComponent<WalkinPersonScript>();
		ps.SetWeaponState(true);
		Strike(walker, ps.ShootPistol);
		Assert.Equal(2, PlayerScript._CurrentStar);
		Assert.True(ps.stars.activeSelf);
		Assert.Equal(new[] { Color.yellow, Color.yellow, Color.black, Color.black, Color.black }, StarColors());
		Assert.False(PoliceWalkScript._IsStartShootingTrigger);
		Host.Run(3.3f);
		Assert.True(PoliceWalkScript._IsStartShootingTrigger);
		Assert.True(taxi.isInShootingZone);

		PlayerScript._Star2LastTimeSet = Time.time - 59.5f;
		Host.Run(0.3f);
		Assert.Equal(2, PlayerScript._CurrentStar);
		Host.Run(0.5f);
		Assert.Equal(1, PlayerScript._CurrentStar);
		Assert.Equal(new[] { Color.yellow, Color.black, Color.black, Color.black, Color.black }, StarColors());

		PlayerScript._CurrentStar = 3;
		Host.Run(0.3f);
		Assert.True(ps.policeCarFirstAdditional.activeSelf);
		Assert.True(ps.policeCarFirstAdditional.GetComponent<CarScript>().isInShootingZone);
		Assert.True(WalkinPersonScript.needRun);
		Assert.All(ps.policeCarAdditional, c => Assert.False(c.activeSelf));
		Assert.False(ps.helicopter.activeSelf);

		PlayerScript._CurrentStar = 5;
		Host.Run(0.3f);
		Assert.True(ps.policeCarAdditional[0].activeSelf);
		Assert.False(ps.policeCarAdditional[1].activeSelf);
		Assert.True(ps.helicopter.activeSelf);
		Assert.Equal(TalkigsScript.HelicopterMessage[0], ps.textImageMessageHelp.GetComponentInChildren<Text>().text);
		Host.Run(7);
		Assert.True(ps.policeCarAdditional[1].activeSelf);
	}

	// ---------------- J23 HUD ----------------

	[Fact]
	public void MoneyTextAndAHelpMessageShownForTwelveSecondsOrUntilDismissed()
	{
		Play();
		ps.UpdateTextMoney(250, true);
		Assert.Equal("$ 250", ps.currentMoneyText.text);
		Assert.True(player.GetComponents<AudioSource>()[8].isPlaying);
		ps.UpdateTextMoney(-300, false);
		Assert.Equal("$ -50", ps.currentMoneyText.text);

		Text text = ps.textImageMessageHelp.GetComponentInChildren<Text>(true);
		ps.StartCoroutine(ps.ShowTextImageMessageHelp("Go to the hospital"));
		Assert.True(ps.textImageMessageHelp.activeSelf);
		Assert.Equal("Go to the hospital", text.text);
		Host.Run(11.9f);
		Assert.True(ps.textImageMessageHelp.activeSelf);
		Host.Run(0.2f);
		Assert.False(ps.textImageMessageHelp.activeSelf);
		Assert.Equal("", text.text);

		ps.StartCoroutine(ps.ShowTextImageMessageHelp("Again"));
		ps.SwitchOffTextImageMessageHelp();
		Assert.False(ps.textImageMessageHelp.activeSelf);
		Assert.Equal("", text.text);
	}
}
