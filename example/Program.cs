/*
 * Runs one scripted play-through of the scene named by the first argument and prints what the game
 * shows. Main resets Host, gives the run an empty save folder, registers every scene builder under
 * its build index, then hands control to a scene's player. CityPlay loads a city scene and keeps
 * the controller, player object and player script in static fields. Its helpers stand in for the
 * player's hands: they set positions or input axes and step the Host clock. Show prints the active
 * canvases and HUD after each action, and Relaunch resets the game's statics so a reload must
 * restore state from the saved files.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The build settings: which builder makes which scene index.</summary>
public static class Scenes
{
	/// <summary>
	/// Build indices; City and ZombieCity share CityScene.Build and differ only by its flag.
	/// </summary>
	public const int City = 0, ZombieCity = 1, ZombieDemo = 2, Viewer = 3, Rig = 4;

	/// <summary>
	/// Main and Relaunch both call this right after Host.Reset and before any Host.LoadScene.
	/// </summary>
	public static void RegisterAll()
	{
		Host.RegisterScene(City, () => CityScene.Build(false));
		Host.RegisterScene(ZombieCity, () => CityScene.Build(true));
		Host.RegisterScene(ZombieDemo, ZombieDemoScene.Build);
		Host.RegisterScene(Viewer, ViewerScene.Build);
		Host.RegisterScene(Rig, RigScene.Build);
	}
}

public static class Program
{
	/// <summary>
	/// Returns 0 after a play-through and 2 for an unknown scene name; with no argument it plays
	/// "city".
	/// </summary>
	public static int Main(string[] args)
	{
		string scene = args.Length > 0 ? args[0] : "city";
		Host.Reset();
		// The folder is per scene and wiped on every run, so the save that Relaunch loads can only
		// be one written by this run's ExitApp.
		string data = Path.Combine(Path.GetTempPath(), "game-example", scene);
		if (Directory.Exists(data)) Directory.Delete(data, true);
		Directory.CreateDirectory(data);
		Host.PersistentDataPath = data;
		Host.Log = s => Console.WriteLine("  log: " + s);
		Scenes.RegisterAll();
		// The three last cases load their scene here, while the city cases load inside
		// CityPlay.Load.
		switch (scene)
		{
			case "city": CityPlay.City(); break;
			case "zombie-city": CityPlay.ZombieCity(); break;
			case "zombie-demo": Host.LoadScene(Scenes.ZombieDemo); ZombieDemoScene.Play(); break;
			case "viewer": Host.LoadScene(Scenes.Viewer); ViewerScene.Play(); break;
			case "rig": Host.LoadScene(Scenes.Rig); RigScene.Play(); break;
			default: Console.WriteLine("usage: <city|zombie-city|zombie-demo|viewer|rig>"); return 2;
		}
		// Time.time is the game clock, which advances only through Host.Step and Host.Run.
		Console.WriteLine($"done at {Time.time:0.0} s of game time");
		return 0;
	}
}

/// <summary>Plays the city scenes as a player would and prints what the screen shows.</summary>
public static class CityPlay
{
	/// <summary>
	/// These fields are set by Load and read by every helper, so no helper may run before the first
	/// Load.
	/// </summary>
	static GameControllerScript gc;
	static PlayerScript ps;
	static GameObject player;
	/// <summary>
	/// Kept across Watch calls so that a talk line is printed only when the visible text changes.
	/// </summary>
	static string lastLines = "";

	/// <summary>
	/// GameObject.Find needs an object named "GameController" in the loaded scene; the final Step
	/// runs one frame before anything is shown.
	/// </summary>
	static void Load(int index)
	{
		Host.LoadScene(index);
		gc = GameObject.Find("GameController").GetComponent<GameControllerScript>();
		player = gc.player;
		ps = player.GetComponent<PlayerScript>();
		Host.Step();
	}

	/// <summary>
	/// The steps share one game clock and one player, so each one starts from wherever the previous
	/// step left the player, the car and the menus.
	/// </summary>
	public static void City()
	{
		Load(Scenes.City);
		Show("scene loaded");
		gc.SwitchToMenuOptions(); Show("Options");
		gc.SwitchToMenuOptionsLang(); Show("Language");
		// Each language is shown in turn, then index 0 is restored before returning to the main
		// menu.
		gc.SetCurrentLang(1); Show("Language: russian");
		gc.SetCurrentLang(2); Show("Language: spanish");
		gc.SetCurrentLang(0);
		gc.SwitchToMenuMain(); Show("Return");

		gc.SwitchToGameMain();
		Host.Run(0.5f);
		Show("Play");

		ps.AccidentByCar();
		Host.Run(1);
		Show("hit by a car");
		WalkTo(new Vector3(40, 0, 0));
		Show("walked into the hospital");
		gc.SendYesNoAnswerForHospital(1);
		Host.Run(0.5f);
		Show("Yes");

		// The player first walks to a point 8 units toward -z of the door and then straight in, so
		// the door is reached along +z.
		Vector3 door1 = CityScene.DoorPosition(1);
		WalkTo(door1 + new Vector3(0, 0, -8));
		WalkTo(door1);
		Show("walked into the door of house 1");
		Watch(40);
		Show("the talk is over");

		// Needs a pedestrian named "Walker1"; the fight stops when he is dead or after 40 s.
		WalkinPersonScript walker = GameObject.Find("Walker1").GetComponent<WalkinPersonScript>();
		Fight(walker);
		Host.Run(1);
		Show("knocked the walker down");
		Console.WriteLine($"   picked up what he dropped: bat {PlayerScript._IsGotBat}, pistol ammo {PlayerScript.currentBullets}");

		TakeCar();
		DriveTo(new Vector3(0, 0, -60), 12);
		Show("drove into the gas station");
		gc.SendYesNoAnswerForGasStation(1);
		Brake();
		Show("Yes, then the brake");
		ps.SitInCar();
		Host.Run(1);
		Show("got out of the car");

		gc.SwitchToMenuMap();
		Show("Map");
		// The camera is moved 300 units toward -x before MoveCamera runs, so the printed position
		// shows what MoveCamera made of the drag.
		gc.mapCamera.transform.position += new Vector3(-300, 0, 0);
		gc.canvasMap.GetComponent<LangMapMenuScript>().MoveCamera();
		Console.WriteLine($"   map camera after a drag to the west: {gc.mapCamera.transform.position}");
		gc.SwitchToGameMain();
		Host.Run(1);
		Show("back to the game");

		gc.ExitApp();
		// Lists the file names that ExitApp left in the persistent data folder.
		Console.WriteLine($"-- Exit: quit={Host.Quitted}, saved: {string.Join(", ", Directory.GetFiles(Application.persistentDataPath).Select(Path.GetFileName))}");

		Relaunch("launched again");
		gc.SetNextWayPoint(10); // as the first mission car does when it is driven away
		Host.Step();
		Show("took the mission car");
		gc.ExitApp();
		Relaunch("launched again mid-mission");
		// Checked after the mid-mission relaunch, to show whether the restored waypoint left this
		// trigger on or off.
		Console.WriteLine($"   mission car trigger on: {gc.missionCarCollider1.activeSelf}");

		DoorOpenCloseScript door = gc.city.GetComponentInChildren<DoorOpenCloseScript>();
		door.OpenDoor(); Host.Run(2);
		// The angle is measured from Euler(270, 0, 0), so the door's swing is read as degrees away
		// from that rotation.
		Console.WriteLine($"-- {Time.time:0.00}s door button: open, the swinging door at {Quaternion.Angle(door.transform.localRotation, Quaternion.Euler(270, 0, 0)):0} degrees");
		door.CloseDoor(); Host.Run(2);
		Console.WriteLine($"-- {Time.time:0.00}s door button: close, the swinging door at {Quaternion.Angle(door.transform.localRotation, Quaternion.Euler(270, 0, 0)):0} degrees");
	}

	/// <summary>A new launch on the saved game: the game's statics start over as in a new process, the city loads, then Play.</summary>
	static void Relaunch(string what)
	{
		// The statics get fixed start values: waypoint, language, money, stars and weapon 0,
		// pistol ammo 8, rifle ammo 20, play time 0. Any other value printed below must have come
		// from the save. For example, pistol ammo 5 would show that the saved count was restored.
		Host.Reset();
		Scenes.RegisterAll();
		GameControllerScript._currentWayPoint = GameControllerScript._currentLang = 0;
		PlayerScript.currentMoney = PlayerScript._CurrentStar = PlayerScript._WeaponState = 0;
		PlayerScript.currentBullets = 8; PlayerScript.currentBulletsRifle = 20; PlayerScript.additionalTime = 0;
		SaveLoad.savedGames.Clear();
		Load(Scenes.City);
		Show(what);
		// Health is printed but not reset above, so it keeps whatever value the game code gives
		// it.
		Console.WriteLine($"   restored: waypoint {GameControllerScript._currentWayPoint}, money {PlayerScript.currentMoney}, pistol ammo {PlayerScript.currentBullets}, " +
			$"rifle ammo {PlayerScript.currentBulletsRifle}, health {PlayerScript.currentHealth}, play time {PlayerScript.additionalTime:0} s, language {GameControllerScript._currentLang}");
		gc.SwitchToGameMain();
		Host.Step();
		Show("Play");
	}

	public static void ZombieCity()
	{
		Load(Scenes.ZombieCity);
		Show("scene loaded");
		gc.SwitchToGameMain();
		Host.Run(0.5f);
		Show("Play");
		WalkTo(new Vector3(-45, 0, -25));
		Show("walked into the zombie zone");
		// Four presses of the weapon button step the weapon state four times before shooting.
		for (int i = 0; i < 4; i++) ps.SetWeaponState(true);
		Host.Run(0.2f);
		Show("weapon button x4");
		// 25 seconds of five 0.2 s slices each. Every slice turns toward the nearest live zombie
		// within 2 units on the flat and fires. Show runs at seconds 4, 9, 14, 19 and 24.
		for (int second = 0; second < 25; second++)
		{
			for (int f = 0; f < 5; f++)
			{
				ZombieScript target = Nearest();
				if (target != null && Vector3.Distance(target.transform.position, player.transform.position) < 2)
				{
					player.transform.LookAt(new Vector3(target.transform.position.x, player.transform.position.y, target.transform.position.z));
					ps.ShootMachineGun();
				}
				Host.Run(0.2f);
			}
			if (second % 5 == 4) Show("shooting at the zombies");
		}
		gc.SwitchToMenuMain();
		Show("Menu");
	}

	/// <summary>
	/// Returns null when every zombie under _zomb is dead or none exist.
	/// </summary>
	static ZombieScript Nearest() =>
		gc._zomb.GetComponentsInChildren<ZombieScript>().Where(z => !z.isDead)
			.OrderBy(z => Vector3.Distance(z.transform.position, player.transform.position)).FirstOrDefault();

	// ---------------- a player's hands ----------------

	/// <summary>Holds the stick toward target: the joystick moves the player at its speed while it is on.</summary>
	static void WalkTo(Vector3 target, float maxSeconds = 60)
	{
		// The walk ends on timeout, when the player is deactivated, within 0.1 units of the
		// target, or when the game moves the player.
		float end = Time.time + maxSeconds;
		while (Time.time < end && player.activeInHierarchy)
		{
			Vector3 pos = player.transform.position, to = new Vector3(target.x - pos.x, 0, target.z - pos.z);
			if (to.magnitude < 0.1f) break;
			// The stick is pushed every frame so the joystick reports itself activated. The step
			// is tmSpeed times 0.02 s, and it is 0 while the joystick is off, so then the loop
			// just waits out maxSeconds.
			ps.MovingByJoyStick(new Vector2(0, 0.9f));
			ETCJoystick j = ps.joystickScript;
			float step = j.enabled && j.activated ? j.tmSpeed * 0.02f : 0;
			// Min keeps the last step from overshooting the target.
			Vector3 next = pos + to.normalized * Math.Min(step, to.magnitude);
			player.transform.position = next;
			player.transform.rotation = Quaternion.LookRotation(to);
			Follow(player.transform);
			Host.Step();
			// next is where this loop put the player; a gap of more than 0.5 units means game code
			// moved him during the step.
			if (Vector3.Distance(player.transform.position, next) > 0.5f) break; // moved by the game (a door, a stop)
		}
		if (player.activeInHierarchy) ps.StartStopAnimation();
		Host.Step();
	}

	static void Follow(Transform t)
	{
		Transform cam = gc.mainCamera.transform;
		// The camera sits 6 units behind the target and 3 units up, looking at a point 1.5 units
		// above it.
		cam.position = t.position - t.forward * 6 + new Vector3(0, 3, 0);
		cam.LookAt(t.position + new Vector3(0, 1.5f, 0));
	}

	/// <summary>Walks up to a pedestrian and presses the jab button until he is down.</summary>
	static void Fight(WalkinPersonScript w)
	{
		float end = Time.time + 40;
		while (!w.isDead && Time.time < end)
		{
			Vector3 p = w.transform.position, me = player.transform.position;
			Vector3 to = new Vector3(p.x - me.x, 0, p.z - me.z);
			// Beyond 1.2 units the player walks for up to 0.5 s to a point 0.9 units short of the
			// walker. Otherwise he faces the walker and jabs once every 1.1 s.
			if (to.magnitude > 1.2f) { WalkTo(p - to.normalized * 0.9f, 0.5f); continue; }
			player.transform.rotation = Quaternion.LookRotation(to);
			ps.StartJabAnimation();
			Console.WriteLine($"   {Time.time,6:0.00}s jab: walker health {w.currentHealth}, player health {PlayerScript.currentHealth}");
			Host.Run(1.1f);
		}
	}

	/// <summary>Walks up to the traffic car (it stops when it meets the player) and presses the car button.</summary>
	static void TakeCar()
	{
		// First throws when no child car is named "CarNavTaxi".
		CarScript car = ps.cars.GetComponentsInChildren<CarScript>().First(c => c.name == "CarNavTaxi");
		Transform[] road = car.lineList[car.currentLine].GetComponentsInChildren<Transform>();
		// The road array includes its parent at index 0, so points run from 1 to Length-1 and the
		// modulo wraps the last point back to 1. With Length 5 and currentPoint 4, the next index
		// is 4 % 4 + 1 = 1.
		Vector3 ahead = (road[car.currentPoint].position + road[car.currentPoint % (road.Length - 1) + 1].position) / 2; // on its way
		WalkTo(ahead);
		float end = Time.time + 30;
		while (!car._IsReadyForGanged && Time.time < end) Host.Step();
		Show("walked up to the car");
		ps.SitInCar();
		Show("car button");
		Host.Run(5);
		Show("in the car");
	}

	static void DriveTo(Vector3 target, float speed, float maxSeconds = 30)
	{
		GameObject car = ps._CarGangedForDrive;
		Rigidbody body = car.GetComponent<Rigidbody>();
		float end = Time.time + maxSeconds;
		while (Time.time < end && car.activeInHierarchy && player.activeInHierarchy)
		{
			Vector3 pos = car.transform.position, to = new Vector3(target.x - pos.x, 0, target.z - pos.z);
			if (to.magnitude < 1) break;
			// the stick: steer toward the spot, throttle up to the speed (m/s)
			Host.SetAxis("Horizontal", Mathf.Clamp(Vector3.Cross(car.transform.forward, to.normalized).y * 3, -1, 1));
			// The throttle is on/off: full while the car is below the speed, none at or above it.
			Host.SetAxis("Vertical", body.velocity.magnitude < speed ? 1 : 0);
			ps.StartDrive(true);
			Follow(car.transform);
			Host.Step();
			if (Vector3.Distance(car.transform.position, pos) > 2) break; // moved by the game
		}
		// The axes are zeroed so no input carries over to the next action.
		Host.SetAxis("Horizontal", 0);
		Host.SetAxis("Vertical", 0);
	}

	/// <summary>Pulls the stick against the car's way until it stands, then lets go.</summary>
	static void Brake()
	{
		Rigidbody body = ps._CarGangedForDrive.GetComponent<Rigidbody>();
		// Each frame pushes against the car's motion along its forward axis (-1 when rolling
		// forward, +1 backward), for up to 10 s or until it is below 0.2 m/s.
		for (float end = Time.time + 10; Time.time < end && body.velocity.magnitude > 0.2f; Host.Step())
			Host.SetAxis("Vertical", Vector3.Dot(body.velocity, body.transform.forward) > 0 ? -1 : 1);
		Host.SetAxis("Vertical", 0);
		ps.StopDrive();
		Host.Step();
	}

	/// <summary>Runs the game, printing each new line of a talk as it appears on the message canvas.</summary>
	static void Watch(float seconds)
	{
		float end = Time.time + seconds;
		while (Time.time < end)
		{
			Host.Step();
			// Joins the non-empty texts of the message canvas; a hidden canvas counts as empty.
			string lines = gc.canvasMessage.activeInHierarchy
				? string.Join(" | ", gc.canvasMessage.GetComponentsInChildren<Text>().Select(t => t.text).Where(t => t != ""))
				: "";
			// An empty frame clears lastLines, so a line that disappears and comes back is printed
			// again.
			if (lines != lastLines && lines != "") Console.WriteLine($"   {Time.time,6:0.00}s talk: {lines}");
			lastLines = lines;
		}
	}

	// ---------------- the screen ----------------

	static void Show(string what)
	{
		Console.WriteLine($"-- {Time.time:0.00}s {what}");
		// Each of these ten canvases that is active is printed with every Text under it, empty
		// ones included.
		GameObject[] canvases = { gc.canvasMenu, gc.canvasOptions, gc.canvasOptionsLang, gc.canvasYesNo, gc.canvasMap,
			gc.canvasHospitalYesNo, gc.canvasPizzaYesNo, gc.canvasGasStationYesNo, gc.canvasMessage, gc.canvasGameOver };
		foreach (GameObject c in canvases.Where(c => c.activeInHierarchy))
			Console.WriteLine($"   [{c.name}] " + string.Join(" | ", c.GetComponentsInChildren<Text>().Select(t => t.text)));
		if (gc.canvasMap.activeInHierarchy)
			Console.WriteLine($"   map: you at {gc.mapCurrentLocation.transform.position}, mission at {gc.mapAimLocation.transform.position}, camera at {gc.mapCamera.transform.position}");
		// The HUD lines are printed only while the game canvas is active.
		if (!gc.canvasGame.activeInHierarchy) return;
		string stars = ps.stars.activeInHierarchy ? PlayerScript._CurrentStar + " stars" : "no stars";
		Console.WriteLine($"   [HUD] mission \"{ps.missionInfo.text}\", {ps.currentMoneyText.text}, clock {ps.currentTimeText.text}, " +
			$"health {ps.healthSlider.value * 100:0}, {stars}, weapon {PlayerScript._WeaponState}" +
			(ps.bulletText.enabled ? $", ammo {ps.bulletText.text}" : "") +
			(ps.carSppedText.activeInHierarchy ? $", speed {ps.carSppedText.GetComponent<Text>().text}" : "") +
			(PlayerScript._IsCarControll ? $", fuel {ps._CarGangedForDrive.GetComponent<CarPlayerScript>()._fuelQuantity:0.00}" : ""));
		if (ps.textImageMessageHelp.activeInHierarchy)
			Console.WriteLine($"   [HUD] hint: {ps.textImageMessageHelp.GetComponentInChildren<Text>().text}");
		// The zombie counters are printed only when the game canvas holds a TestScript.
		TestScript zombies = gc.canvasGame.GetComponentInChildren<TestScript>();
		if (zombies != null)
			Console.WriteLine($"   [HUD] zombies {zombies.textZomnCount.text}, killed {zombies.textZomnKilledCount.text}");
		// The radar target is printed beside the current waypoint so the two can be compared.
		GameObject radar = GameObject.Find("TargetRadarPoint");
		Console.WriteLine($"   player at {player.transform.position}, radar target at {radar.transform.position} (waypoint {GameControllerScript._currentWayPoint})");
	}
}
