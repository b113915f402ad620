/*
 * Builds the city scene in code from empty GameObjects, for either the plain city or its zombie
 * variant, and hands the created components to the shared game controller and player scripts.
 * Build runs a fixed chain of passes, and later passes read what earlier ones left in the static
 * fields (gc, ps, mainCamera, roadLine, carsRoot, trafficGroup, people, zonePolice and others), so
 * the order in Build matters. Objects that need a waypoint marker write their position into the
 * targets table, keyed by waypoint number, when they are made. BuildMarkers then turns that table
 * into one marker and one arrow per number. The targets table and the house counter are reset at
 * the start of each Build.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
using static SceneKit;

/// <summary>
/// The city scene (build index 0) and its zombie variant (index 1), as the scene file lays them out:
/// the controller with its canvases, the player with his HUD, the city (doors, houses, stops, cars,
/// people, police, mission triggers, waypoint markers) and the map.
/// Layout: player start at the origin inside a traffic loop (x, z -20..20); hospital east (x 40),
/// pizza west (x -40), gas station south (z -60), people walking at z 30 east and west, house doors
/// in a row at z 50, mission areas and
/// the zombie zone around them, house interiors far away at x 1000+.
/// </summary>
public static class CityScene
{
	/// <summary>House doors in the city row from west to east (door 1 in the middle).</summary>
	public static readonly int[] HouseDoors = { 34, 31, 27, 25, 21, 19, 13, 11, 7, 1, 2, 5, 6, 9, 15, 16, 20, 22, 28, 33 };
	/// <summary>
	/// Number of waypoint markers BuildMarkers creates, numbered 1 to 37. Every key this class
	/// writes into targets falls in that range, and the highest key, 37, is the warehouse door.
	/// </summary>
	public const int WayPointCount = 37;

	/// <summary>
	/// Set by BuildController and BuildPlayer. Every later pass writes its objects into the fields
	/// of these two scripts, so both must exist before any other pass runs.
	/// </summary>
	static GameControllerScript gc;
	static PlayerScript ps;
	static GameObject player, city, cityLow, carsRoot, hud, targetRadarPoint;
	static Transform markers, doorsRoot, houses, mainCamera;
	/// <summary>
	/// Created once in BuildPlayer and handed by CarPair to every drivable car, so all cars share
	/// one HUD speed readout. BuildPlayer must therefore run before BuildCars.
	/// </summary>
	static Text speedText;
	static Transform speedNeedle;
	/// <summary>
	/// Maps a waypoint number to a world position. Doors, money packs, the prisoner, the warehouse
	/// door and the mission areas fill it, and a later write for the same number replaces an
	/// earlier one.
	/// </summary>
	static readonly Dictionary<int, Vector3> targets = new Dictionary<int, Vector3>();

	/// <summary>World position of the door for a mission door number in the city row.</summary>
	public static Vector3 DoorPosition(int door) => new Vector3(-142.5f + 15f * Array.IndexOf(HouseDoors, door), 0, 50);

	public static void Build(bool zombie)
	{
		// Both values are static and outlive a build. Without clearing, a second Build would keep
		// stale targets and place its nine houses from x 1900 upward instead of from 1000.
		targets.Clear();
		houseCount = 0;
		// The player comes first in the scene: his Start runs before the controller's, which then
		// restores the saved game (briefcase in hand included) and hides him behind the menu.
		player = Tagged(Obj("MainPlayer", null), "Player");
		// Must come before the canvases and every later pass, because they all write into gc.
		BuildController();
		// Must come before BuildCameras, which reads gc.canvasMap to hand the map camera to its
		// script.
		BuildCanvases(zombie);
		BuildCameras();
		// Must come after BuildCameras, because the radar, the camera reference and the arrow
		// script all need mainCamera.
		BuildPlayer();
		// CityLow is the root that doors receive as door.city. Markers, Doors and Houses hold the
		// waypoint markers, the door objects and the far-away interiors.
		city = Obj("City", null);
		markers = Obj("Markers", city.transform).transform;
		gc.startPoint = Obj("StartPoint", city.transform).transform;
		cityLow = Obj("CityLow", city.transform);
		doorsRoot = Obj("Doors", city.transform).transform;
		houses = Obj("Houses", city.transform).transform;
		gc.city = city;
		// Makes roadLine, which BuildCars gives to the taxi and the police cars.
		BuildStreets();
		// Creates trafficGroup, zonePolice and the two mission cars, which BuildZone and
		// BuildMissions read later.
		BuildCars();
		BuildPeople();
		BuildStops();
		// Houses and doors write most of the targets table.
		BuildHousesAndDoors(zombie);
		BuildMissions();
		BuildZone();
		if (zombie) BuildZombies();
		// Must run after every pass that writes targets, or some markers would fall back to the
		// origin.
		BuildMarkers();
		BuildMap();
	}

	// ---------------- controller and canvases ----------------

	static void BuildController()
	{
		GameObject go = Obj("GameController", null);
		// From here on, every pass stores its objects in this controller script.
		gc = Add<GameControllerScript>(go);
		Add<TalkigsScript>(go);
		Audio(go, 3); // action, talk, second talk
	}

	/// <summary>
	/// Makes a bare root object. When a type is given, it adds that component as the canvas's
	/// language script; null is passed for canvases with fixed text or no text.
	/// </summary>
	static GameObject Canvas(string name, Type lang)
	{
		GameObject c = Obj(name, null);
		if (lang != null) Serialized(c.AddComponent(lang));
		return c;
	}

	static void BuildCanvases(bool zombie)
	{
		// Each language script receives its Text labels, and the canvas root goes to gc.
		GameObject menu = Canvas("CanvasMenu", typeof(LangMainMenuScript));
		LangMainMenuScript m = menu.GetComponent<LangMainMenuScript>();
		m.mainTitle = Label("Title", menu.transform); m.playGame = Label("PlayButton", menu.transform);
		m.options = Label("OptionsButton", menu.transform); m.exitGame = Label("ExitButton", menu.transform);
		m.mapGame = Label("MapButton", menu.transform);
		gc.canvasMenu = menu;

		GameObject opt = Canvas("CanvasOptions", typeof(LangOptionsMenuScript));
		LangOptionsMenuScript o = opt.GetComponent<LangOptionsMenuScript>();
		o.mainTitle = Label("Title", opt.transform); o.lang = Label("LanguageButton", opt.transform);
		o.deleteGame = Label("DeleteButton", opt.transform); o.returnT = Label("ReturnButton", opt.transform);
		gc.canvasOptions = opt;

		GameObject lang = Canvas("CanvasLanguage", typeof(LangSelectMenuScript));
		LangSelectMenuScript l = lang.GetComponent<LangSelectMenuScript>();
		l.mainTitle = Label("Title", lang.transform); l.langEng = Label("EnglishButton", lang.transform);
		l.langRus = Label("RussianButton", lang.transform); l.langEsp = Label("SpanishButton", lang.transform);
		l.returnT = Label("ReturnButton", lang.transform);
		gc.canvasOptionsLang = lang;

		GameObject yn = Canvas("CanvasYesNo", typeof(LangYesNoMenuScript));
		LangYesNoMenuScript y = yn.GetComponent<LangYesNoMenuScript>();
		y.mainTitle = Label("Title", yn.transform); y.yesT = Label("YesButton", yn.transform); y.noT = Label("NoButton", yn.transform);
		gc.canvasYesNo = yn;

		// Has no language script, so the title keeps this fixed English text.
		GameObject over = Canvas("CanvasGameOver", null);
		Label("Title", over.transform, "Game over");
		gc.canvasGameOver = over;

		GameObject map = Canvas("CanvasMap", typeof(LangMapMenuScript));
		LangMapMenuScript mm = map.GetComponent<LangMapMenuScript>();
		mm.returnT = Label("ReturnButton", map.transform); mm.HospitalString = Label("Hospital", map.transform);
		mm.PoliceString = Label("Police", map.transform); mm.PizzaString = Label("Pizza", map.transform);
		mm.HasString = Label("GasStation", map.transform); mm.YourPositionString = Label("YourPosition", map.transform);
		mm.NextMissiionString = Label("Mission", map.transform); mm.DrugDealerString = Label("DrugDealer", map.transform);
		mm.OfficeString = Label("Office", map.transform); mm.MarketString = Label("Market", map.transform);
		mm.SupermarketString = Label("Supermarket", map.transform); mm.WarehouseString = Label("Warehouse", map.transform);
		mm.FactoryString = Label("Factory", map.transform);
		gc.canvasMap = map;

		Text title, yes, no;
		// The three stop dialogs share one layout made by YesNo. The out variables are reused, so
		// each script must take its labels before the next YesNo call overwrites them.
		gc.canvasHospitalYesNo = YesNo("CanvasHospital", out title, out yes, out no);
		LangHospitalYesNoScript hy = Add<LangHospitalYesNoScript>(gc.canvasHospitalYesNo);
		hy.mainTitle = title; hy.yesT = yes; hy.noT = no;
		gc.canvasPizzaYesNo = YesNo("CanvasPizza", out title, out yes, out no);
		LangPizzaYesNoScript py = Add<LangPizzaYesNoScript>(gc.canvasPizzaYesNo);
		py.mainTitle = title; py.yesT = yes; py.noT = no;
		gc.canvasGasStationYesNo = YesNo("CanvasGasStation", out title, out yes, out no);
		LangGasStationYesNoScript gy = Add<LangGasStationYesNoScript>(gc.canvasGasStationYesNo);
		gy.mainTitle = title; gy.yesT = yes; gy.noT = no;

		GameObject msg = Canvas("CanvasMessage", null);
		Label("PlayerLine", msg.transform); Label("OtherLine", msg.transform);
		gc.canvasMessage = msg;

		hud = Canvas("CanvasGame", null);
		// The RectTransform added here is what BuildPlayer later hands to ps.gameCanvas.
		hud.AddComponent<RectTransform>();
		gc.canvasGame = hud;
		// Only the zombie variant gets the zombie count and kill count labels.
		if (zombie)
		{
			TestScript t = Add<TestScript>(Obj("ZombieCounter", hud.transform));
			t.textZomnCount = Label("ZombieCount", t.transform);
			t.textZomnKilledCount = Label("ZombieKilled", t.transform);
		}
	}

	static GameObject YesNo(string name, out Text title, out Text yes, out Text no)
	{
		GameObject c = Obj(name, null);
		title = Label("Title", c.transform); yes = Label("YesButton", c.transform); no = Label("NoButton", c.transform);
		return c;
	}

	static void BuildCameras()
	{
		// Placed 3 up and 6 behind the player start at the origin. Its ArrowDoorScript is added
		// now but only wired in BuildMarkers, once the door arrows exist.
		GameObject cam = Tagged(Obj("MainCamera", null, new Vector3(0, 3, -6), typeof(Camera)), "MainCamera");
		ArrowDoorScript arrowDoor = Add<ArrowDoorScript>(cam);
		mainCamera = cam.transform;
		gc.mainCamera = cam;
		// Set 120 above the origin and pitched 90 degrees about x so it looks straight down. It
		// stays inactive and is shared with gc and with the map canvas script.
		GameObject mapCam = Obj("MapCamera", null, new Vector3(0, 120, 0), typeof(Camera));
		mapCam.transform.rotation = Quaternion.Euler(90, 0, 0);
		mapCam.SetActive(false);
		gc.mapCamera = mapCam;
		gc.canvasMap.GetComponent<LangMapMenuScript>().cameraMap = mapCam;
		Obj("WaypointTargetObject", null, new Vector3(0, 6, -8));
		// An empty at the origin. BuildPlayer makes it the only target of the camera's
		// ArrowScript.
		targetRadarPoint = Obj("TargetRadarPoint", null, Vector3.zero);
		Add<CameraCarTokenScript>(Obj("CameraCarToken", null));
	}

	// ---------------- player and HUD ----------------

	static GameObject Icon(string name, Transform parent, string tag)
	{
		GameObject go = Obj(name, parent, Vector3.zero, typeof(Image));
		go.tag = tag;
		return go;
	}

	static ETCJoystick Joystick(string name, Transform parent, string tag)
	{
		// Built on Icon, so a joystick carries the same tag grouping as the buttons.
		GameObject go = Icon(name, parent, tag);
		ETCJoystick j = Add<ETCJoystick>(go);
		j.tmSpeed = 6; j.followDistance = 6; j.followHeight = 3;
		return j;
	}

	static void BuildPlayer()
	{
		ps = Add<PlayerScript>(player);
		ps.animControll = player.AddComponent<Animator>();
		// The capsule and the box both cover the body from the ground up to 1.8. The 0.6 sphere
		// sits 0.8 in front of the body at height 1.
		Capsule(player, 0.4f, 1.8f, new Vector3(0, 0.9f, 0));
		Box(player, new Vector3(0.6f, 1.8f, 0.6f), false, new Vector3(0, 0.9f, 0));
		Sphere(player, 0.6f, true, new Vector3(0, 1, 0.8f));
		player.AddComponent<Rigidbody>().mass = 70;
		NavMeshAgent nav = player.AddComponent<NavMeshAgent>();
		// The agent starts disabled, so the player is not steered by the nav mesh by default.
		nav.speed = 4; nav.enabled = false;
		RadarCarScript radarCar = Add<RadarCarScript>(player);
		radarCar._IsShown = true;
		Audio(player, 15);
		gc.player = player;

		Obj("Blood", player.transform, new Vector3(0, 1.5f, 0), typeof(ParticleSystem));
		Obj("Body", player.transform, Vector3.zero, typeof(SkinnedMeshRenderer));
		Obj("CarRadarPoint", player.transform, Vector3.zero);
		GameObject prefabs = Obj("Prefabs", null);
		GameObject radarIcon = Mesh("RadarPlayerIcon", prefabs.transform, Vector3.zero);
		GameObject targetIcon = Mesh("RadarTargetIcon", prefabs.transform, Vector3.zero);
		GameObject carIcon = Mesh("RadarCarIcon", prefabs.transform, Vector3.zero);
		// The three icons sit under an inactive holder, so the scene does not draw them and the
		// radar scripts use them as prefabs.
		prefabs.SetActive(false);

		// The radar sits 20 above the player, and its car camera sits 30 above.
		RadarScript radar = Add<RadarScript>(Obj("Radar", player.transform, new Vector3(0, 20, 0)));
		radar.radarPrefab = radarIcon; radar.targetPrefab = targetIcon; radar.switchDistance = 5;
		radar.helpTransform = Obj("RadarHelp", radar.transform).transform;
		radar.cameraWatchTransform = mainCamera;
		GameObject radarCam = Obj("RadarCarCamera", player.transform, new Vector3(0, 30, 0), typeof(Camera));
		radarCar.cameraRadar = radarCam; radarCar.radarPrefab = carIcon; radarCar.switchDistance = 5;
		radarCar.helpTransform = Obj("RadarCarHelp", player.transform).transform;

		// The weapons and the briefcase all hang on one hand point. Each muzzle is a child of its
		// gun, set forward along local z by 0.3, 0.8 and 0.9.
		Transform hand = Obj("HandR", player.transform, new Vector3(0.3f, 1.1f, 0.2f)).transform;
		ps.bat = Mesh("Bat", hand, Vector3.zero);
		ps.pistol = Mesh("Pistol", hand, Vector3.zero);
		ps.pistolMuzzle = Mesh("PistolMuzzle", ps.pistol.transform, new Vector3(0, 0, 0.3f));
		ps.rifle = Mesh("Rifle", hand, Vector3.zero);
		ps.rifleMuzzle = Mesh("RifleMuzzle", ps.rifle.transform, new Vector3(0, 0, 0.8f));
		ps.machineGun = Mesh("MachineGun", hand, Vector3.zero);
		ps.machineGunMuzzle = Mesh("MachineGunMuzzle", ps.machineGun.transform, new Vector3(0, 0, 0.9f));
		ps.briefcase = Mesh("Briefcase", hand, new Vector3(0, -0.4f, 0));
		// The aim search volume: what lies in it while it is shown is a candidate target.
		ps.bullet = Tagged(Obj("Bullet", player.transform), "BulletPlayer");
		// Worked extent: the centre is 11.5 ahead and the depth is 25, so the box reaches from 1
		// behind the player to 24 ahead. It is 7 wide on each side and spans from 0.5 below to 2.5
		// above the player's origin.
		Box(ps.bullet, new Vector3(14, 3, 25), true, new Vector3(0, 1, 11.5f));
		ps.bulletPosition = Obj("BulletPosition", player.transform, new Vector3(0, 1.2f, 0.5f));
		ps.cameraPoint = Obj("CameraPoint", player.transform, new Vector3(0, 2, -4)).transform;
		ps.mainCamera = mainCamera.GetComponent<Camera>();

		// HUD on the game canvas
		Transform h = hud.transform;
		// Tags split the controls into an on-foot group (PersonControl) and an in-car group
		// (CarControl). The three car buttons are stored in no field here, so only their tag links
		// them.
		GameObject controls = Obj("EasyTouchControlsCanvas", h);
		ps.canvasControl = controls;
		ps.joystickScript = Joystick("Joystick", controls.transform, "PersonControl");
		ps.joystickCarScript = Joystick("JoystickCar", controls.transform, "CarControl");
		ps.joystickShootScript = Joystick("JoystickShoot", controls.transform, "PersonControl");
		ps.touchPadStrikeScript = Icon("TouchPadStrike", controls.transform, "Untagged"); // switched by SetActive
		ps.touchPadShootScript = Icon("TouchPadShoot", controls.transform, "Untagged");
		ps.iconHand = Icon("IconHand", controls.transform, "PersonControl");
		ps.iconPistol = Icon("IconPistol", controls.transform, "PersonControl");
		ps.iconBat = Icon("IconBat", controls.transform, "PersonControl");
		ps.iconRifle = Icon("IconRifle", controls.transform, "PersonControl");
		ps.iconMachinGun = Icon("IconMachineGun", controls.transform, "PersonControl");
		ps.iconCar = Icon("ButtonCar", controls.transform, "PersonControl");
		ps.iconStrike = Icon("ButtonStrike", controls.transform, "PersonControl");
		ps.iconKick = Icon("ButtonKick", controls.transform, "PersonControl");
		ps.iconShoot = Icon("ButtonShoot", controls.transform, "PersonControl");
		Icon("ButtonDrive", controls.transform, "CarControl");
		Icon("ButtonBrake", controls.transform, "CarControl");
		Icon("ButtonExitCar", controls.transform, "CarControl");

		ps.currentMoneyText = Label("Money", h);
		ps.currentTimeText = Label("Clock", h);
		ps.sliderRun = Obj("RunEnergy", h, Vector3.zero, typeof(Image)).GetComponent<Image>();
		// The run bar starts empty and health starts full.
		ps.sliderRun.fillAmount = 0;
		ps.healthSlider = Obj("Health", h, Vector3.zero, typeof(Slider)).GetComponent<Slider>();
		ps.healthSlider.value = 1;
		ps.bulletText = Label("Ammo", h);
		ps.pistolAim = Obj("Aim", h, Vector3.zero, typeof(Image));
		ps.pistolAim.AddComponent<RectTransform>();
		ps.stars = Obj("Stars", h);
		// Five star images, Star1 to Star5, all under ps.stars.
		for (int i = 1; i <= 5; i++) Obj("Star" + i, ps.stars.transform, Vector3.zero, typeof(Image));
		ps.missionInfo = Label("Mission", h);
		ps.carSppedText = Obj("Speed", h);
		// This Text and the needle below are kept in statics so CarPair can hand them to the drive
		// cars.
		speedText = ps.carSppedText.AddComponent<Text>();
		speedNeedle = Obj("SpeedNeedle", ps.carSppedText.transform, Vector3.zero, typeof(Image), typeof(RectTransform)).transform;
		ps.textImageMessageHelp = Obj("HelpMessage", h, Vector3.zero, typeof(Image));
		Label("Text", ps.textImageMessageHelp.transform);
		ps._CarFuelSlider = Obj("Fuel", h);
		Obj("FuelSlider", ps._CarFuelSlider.transform, Vector3.zero, typeof(Slider));
		ps.radarCarCamera = Obj("RadarCarView", h, Vector3.zero, typeof(Image));
		ps.gameCanvas = hud.GetComponent<RectTransform>();
		ps.canvasGameOver = gc.canvasGameOver;

		// The arrow script sits on the main camera and measures from the camera toward
		// targetRadarPoint.
		ArrowScript arrow = Add<ArrowScript>(mainCamera.gameObject);
		arrow.arrow = Obj("Arrow", h, Vector3.zero, typeof(Image));
		arrow.player = mainCamera.gameObject;
		arrow.target = new[] { targetRadarPoint };
	}

	// ---------------- streets, cars, people ----------------

	static GameObject Line(string name, Transform parent, string tag, params Vector3[] points)
	{
		GameObject line = Obj(name, parent);
		Add<RoadLineScript>(line);
		for (int i = 0; i < points.Length; i++)
		{
			// Points are numbered from 1 in the order given and share the tag passed in. Each
			// point gets a 2x3x2 box centred 1.5 up, so the box spans from the ground to 3.
			GameObject p = Tagged(Obj(name + "_P" + (i + 1), line.transform, points[i]), tag);
			WayPointCarScript w = Add<WayPointCarScript>(p);
			w.numberInWay = i + 1;
			Box(p, new Vector3(2, 3, 2), true, new Vector3(0, 1.5f, 0));
		}
		return line;
	}

	static void Solid(string name, Transform parent, Vector3 pos, Vector3 size, string layer)
	{
		// A box with the trigger argument false and a named layer, so it forms a physical block on
		// that layer.
		GameObject go = Mesh(name, parent, pos);
		go.layer = Layer(layer);
		Box(go, size, false);
	}

	static GameObject roadLine, people, policeGroup, trafficGroup, zonePolice, escapePoints;

	static void BuildStreets()
	{
		Transform t = Obj("Buildings", cityLow.transform).transform;
		// The row is 300 wide at z 57, so it covers x -150 to 150 just behind the doors at z 50.
		// The doors run from x -142.5 to 142.5.
		Solid("HouseRow", t, new Vector3(0, 5, 57), new Vector3(300, 10, 8), "Building");
		Solid("HospitalBuilding", t, new Vector3(40, 5, 7), new Vector3(12, 10, 8), "Building");
		Solid("PizzaBuilding", t, new Vector3(-40, 5, 7), new Vector3(12, 10, 8), "Building");
		Solid("Warehouse", t, new Vector3(150, 5, -128), new Vector3(20, 10, 12), "Building");
		Solid("Tree1", t, new Vector3(30, 2, -30), new Vector3(1, 4, 1), "Tree");
		Solid("Tree2", t, new Vector3(-30, 2, -30), new Vector3(1, 4, 1), "Tree");
		Transform roads = Obj("Roads", cityLow.transform).transform;
		// The corners of a 40 by 40 square around the start, visited SW, SE, NE, NW. Cars
		// therefore drive east along the south edge and go round counter-clockwise seen from
		// above.
		roadLine = Line("RoadLine1", roads, "WayPoint",
			new Vector3(-20, 0, -20), new Vector3(20, 0, -20), new Vector3(20, 0, 20), new Vector3(-20, 0, 20));
		// the corner at its last point is the turn onto the next line: slow before it (P3), turn the
		// front wheels there (P4), straighten them and speed up again after it (P1)
		WayPointCarScript[] corner = roadLine.GetComponentsInChildren<WayPointCarScript>();
		// The line's only children are its four points, created in order, so corner[0] is P1 and
		// corner[3] is P4.
		corner[2]._IsLowSpeedBeforeAction = true;
		corner[3]._IsOnCross = true;
		corner[3]._TurnDirection = 1;
		corner[0]._IsOnCross = corner[0]._IsUpSpeed = true;
	}

	static GameObject Part(string name, Transform parent, bool active)
	{
		GameObject go = Mesh(name, parent, Vector3.zero);
		go.SetActive(active);
		return go;
	}

	static GameObject Driver(Transform car)
	{
		GameObject d = Obj("Driver", car, new Vector3(-0.4f, 0.6f, 0), typeof(Animator), typeof(Rigidbody), typeof(DriverScript));
		Obj("DriverBody", d.transform, Vector3.zero, typeof(SkinnedMeshRenderer));
		return d;
	}

	/// <summary>A nav car with CarScript (meshes, wheels, radar mark, exit and seat points).</summary>
	static CarScript NavCar(string name, Transform parent, Vector3 pos, GameObject line, bool driver)
	{
		// The nav half of a car: an agent-driven body on the Car layer.
		GameObject nav = Obj(name, parent, pos);
		nav.layer = Layer("Car");
		CarScript cs = Add<CarScript>(nav);
		NavMeshAgent agent = nav.AddComponent<NavMeshAgent>();
		agent.speed = 8; agent.acceleration = 30;
		Box(nav, new Vector3(2, 1.5f, 4.2f), true, new Vector3(0, 0.75f, 0));
		// Kinematic, so physics forces do not push the car while its agent moves it.
		nav.AddComponent<Rigidbody>().isKinematic = true;
		Audio(nav, 5); // stop, strike, blow, beep, pass
		// A single line with a matching turn direction; the two arrays are index-matched.
		cs.lineList = new[] { line };
		cs.turnDirectionForLineList = new[] { 1 };
		cs._CarParentList = carsRoot;
		cs._IsHaveWheel = true;
		cs.carMeshNav = Part("Body", nav.transform, true);
		cs.carMesh1Nav = Part("BodyDamaged1", nav.transform, false);
		cs.carMesh2Nav = Part("BodyDamaged2", nav.transform, false);
		cs.carFireNav = Part("Fire", nav.transform, false);
		string[] wheels = { "WheelFL", "WheelFR", "WheelRL", "WheelRR" };
		// Even i is the left side (x -0.9) and i below 2 is the front (z 1.4). For example, i = 3
		// gives WheelRR at (0.9, 0.35, -1.4), which is not a front wheel.
		for (int i = 0; i < 4; i++)
			Add<WheelCarScript>(Mesh(wheels[i], nav.transform, new Vector3(i % 2 == 0 ? -0.9f : 0.9f, 0.35f, i < 2 ? 1.4f : -1.4f)))._IsFrontWheel = i < 2;
		if (driver) Driver(nav.transform);
		cs.carRadarPoint = Tagged(Obj("RadarMark", nav.transform), "CarRadarPoint");
		// The radar mark starts hidden.
		cs.carRadarPoint.SetActive(false);
		// The exit point is 2.2 to the car's left, on the same side as the seated driver at x
		// -0.4. The five seat points ring the car from front right to rear left.
		cs._PointExitCar = Obj("ExitPoint", nav.transform, new Vector3(-2.2f, 0, 0)).transform;
		Vector3[] seat = { new Vector3(2, 0, 3), new Vector3(0, 0, 3.5f), new Vector3(-2, 0, 2), new Vector3(-1.8f, 0, 0), new Vector3(-2, 0, -2.5f) };
		for (int i = 0; i < seat.Length; i++) Tagged(Obj("SeatPoint" + i, nav.transform, seat[i]), "WayPointToSeat");
		return cs;
	}

	/// <summary>A car the player can take: a parent holding the nav car and the drive car.</summary>
	static GameObject CarPair(string name, Transform parent, Vector3 pos, GameObject line, bool driver, int mission)
	{
		GameObject pair = Obj(name, parent, pos);
		// Substring(3) drops the first three characters, so "CarTaxi" gives "CarNavTaxi" and
		// "CarMission1" gives "CarNavMission1". Any name must therefore be at least three
		// characters long.
		CarScript cs = NavCar("CarNav" + name.Substring(3), pair.transform, Vector3.zero, line, driver);
		cs._CanBeGanged = true;
		cs._IsCarForMission = mission > 0;
		cs.parentList = parent;
		// Mission 8 gets its own drive-car name. Any other car gets "CarDrive" plus its suffix, so
		// mission 18's car becomes "CarDriveMission2".
		GameObject drive = Tagged(Obj(mission == 8 ? "CarDrive1Mission8" : "CarDrive" + name.Substring(3), pair.transform), "Player");
		drive.AddComponent<CarController>();
		CarPlayerScript cp = Add<CarPlayerScript>(drive);
		// Unlike the kinematic nav half, the drive half is a 1200 mass dynamic body.
		drive.AddComponent<Rigidbody>().mass = 1200;
		Box(drive, new Vector3(2, 1.5f, 4.2f), true, new Vector3(0, 0.75f, 0));
		drive.AddComponent<AudioSource>();
		cp.carNavScript = cs;
		cp.MissionNumber = mission;
		cp.carSppedText = speedText;
		if (mission > 0) cp.speedoMeterNeedle_texture = speedNeedle; // the mission cars have a needle speedometer
		cp.door = Part("Door", drive.transform, false);
		// Both halves register their body, damage and fire meshes on the one CarScript, so that
		// script holds the meshes of each half.
		cs.carMeshDrive = Part("Body", drive.transform, true);
		cs.carMesh1Drive = Part("BodyDamaged1", drive.transform, false);
		cs.carMesh2Drive = Part("BodyDamaged2", drive.transform, false);
		cs.carFireDrive = Part("Fire", drive.transform, false);
		// With a driver, each half carries its own Driver, and the drive half's Driver is the one
		// stored as secondDriver.
		if (driver) cs.secondDriver = Driver(drive.transform);
		return pair;
	}

	/// <summary>
	/// A shot's bullet. Its trigger covers the stretch it flies through while it is out (0.2 s),
	/// since nothing moves it here: 26 ahead (the police shoot from 25) and 10 to each side.
	/// </summary>
	static GameObject Bullet(Transform gun)
	{
		GameObject b = Tagged(Obj("Bullet", gun, new Vector3(0, 0, 0.3f), typeof(Rigidbody)), "BulletPolice");
		Box(b, new Vector3(20, 2, 26), true, new Vector3(0, 0, 13));
		return b;
	}

	/// <summary>
	/// A police officer on foot. ready sets isReadyShoot, and a null line gives an empty line list
	/// instead of a list holding null.
	/// </summary>
	static GameObject PoliceOfficer(string name, Transform parent, Vector3 pos, GameObject line, bool ready)
	{
		GameObject p = Tagged(Obj(name, parent, pos), "Enemy");
		PoliceWalkScript pw = Add<PoliceWalkScript>(p);
		p.AddComponent<Animator>();
		p.AddComponent<NavMeshAgent>().speed = 2;
		Box(p, new Vector3(0.6f, 1.8f, 0.6f), false, new Vector3(0, 0.9f, 0));
		p.AddComponent<Rigidbody>();
		p.AddComponent<AudioSource>();
		Obj("Blood", p.transform, new Vector3(0, 1.5f, 0), typeof(ParticleSystem));
		Obj("Body", p.transform, Vector3.zero, typeof(SkinnedMeshRenderer));
		pw.isReadyShoot = ready;
		pw.lineList = line == null ? new GameObject[0] : new[] { line };
		pw.pistol = Mesh("Pistol", Obj("HandR", p.transform, new Vector3(0.3f, 1.2f, 0.3f)).transform, Vector3.zero);
		pw.bullet = Bullet(pw.pistol.transform);
		pw.bulletPosition = Obj("BulletPosition", pw.pistol.transform, new Vector3(0, 0, 0.3f));
		// One magazine pickup per officer, a 0.4 box at chest height in front of him.
		pw.bulletMag = Tagged(Mesh("BulletMag", p.transform, new Vector3(0, 1.2f, 0.4f)), "BulletMag");
		Box(pw.bulletMag, new Vector3(0.4f, 0.4f, 0.4f), true);
		pw.bulletsMagCount = 1;
		return p;
	}

	static void BuildCars()
	{
		carsRoot = Obj("Cars", cityLow.transform);
		ps.cars = carsRoot;
		trafficGroup = Obj("Zone1Traffic", carsRoot.transform);
		// The taxi starts at the loop's first point with a driver and no mission number.
		CarPair("CarTaxi", trafficGroup.transform, new Vector3(-20, 0, -20), roadLine, true, 0);

		Transform roads = roadLine.transform.parent;
		// Each mission car gets a one-point line at its own spot and starts hidden. BuildMissions
		// then gives each car to its mission area as objectStart.
		gc.carMission1 = CarPair("CarMission1", carsRoot.transform, new Vector3(100, 0, -80),
			Line("MissionLine1", roads, "WayPoint", new Vector3(100, 0, -80)), false, 8);
		gc.carMission1.SetActive(false);
		gc.carMission2 = CarPair("CarMission2", carsRoot.transform, new Vector3(160, 0, 20),
			Line("MissionLine2", roads, "WayPoint", new Vector3(160, 0, 20)), false, 18);
		gc.carMission2.SetActive(false);

		GameObject police = Obj("PoliceCars", carsRoot.transform);
		// Local helper that captures police. It makes an inactive police car on roadLine with two
		// inactive, ready officers at the same spot who have no line of their own.
		GameObject PoliceCar(string name, Vector3 pos)
		{
			CarScript cs = NavCar(name, police.transform, pos, roadLine, false);
			cs._IsPoliceCar = true; cs._CanBeGanged = false;
			cs.policeManInCar = new[] {
				PoliceOfficer(name + "Officer1", police.transform, pos, null, true),
				PoliceOfficer(name + "Officer2", police.transform, pos, null, true) };
			foreach (GameObject o in cs.policeManInCar) o.SetActive(false);
			cs.gameObject.SetActive(false);
			return cs.gameObject;
		}
		// The reserve cars wait far south, at z -150 and -160.
		ps.policeCarFirstAdditional = PoliceCar("PoliceCarFirst", new Vector3(-20, 0, -150));
		ps.policeCarAdditional = new[] { PoliceCar("PoliceCar2", new Vector3(0, 0, -160)), PoliceCar("PoliceCar3", new Vector3(20, 0, -150)) };
		// The zone's police group (tag PoliceCarZone): the zone switches it on only from 3 stars.
		zonePolice = Tagged(Obj("Zone1Police", carsRoot.transform), "PoliceCarZone");
		GameObject zoneCar = PoliceCar("PoliceCarZone1", new Vector3(20, 0, 20));
		// SetParent with true keeps the car's world position. The car is then activated, but
		// because its group is inactive it stays hidden until the group is switched on.
		zoneCar.transform.SetParent(zonePolice.transform, true);
		zoneCar.SetActive(true);
		zonePolice.SetActive(false);
		// a police car in the zone's traffic, patrolling north of the house row
		GameObject patrol = PoliceCar("PoliceCarPatrol", new Vector3(-60, 0, 100));
		// The patrol car's roadLine is replaced by a two-point line along z 100. Reparenting it
		// into trafficGroup puts it in the group that the zone lists with the traffic.
		patrol.GetComponent<CarScript>().lineList = new[] { Line("PatrolLine", roads, "WayPoint", new Vector3(-60, 0, 100), new Vector3(60, 0, 100)) };
		patrol.transform.SetParent(trafficGroup.transform, true);

		// The helicopter waits 40 up over the south end of the map and is given the player's
		// transform and script.
		HelicopterScript heli = Add<HelicopterScript>(Obj("PoliceHelicopter", cityLow.transform, new Vector3(0, 40, -150)));
		Audio(heli.gameObject, 2); // shoot, rotor
		Mesh("Body", heli.transform, Vector3.zero);
		heli.destinationPlayer = player.transform;
		heli.pS = ps;
		heli.shootFire = Part("ShootFire", heli.transform, false);
		heli.bullet = Part("Bullet", heli.transform, false);
		heli.bulletPosition = Obj("BulletPosition", heli.transform, new Vector3(0, -1, 2));
		ps.helicopter = heli.gameObject;
	}

	/// <summary>
	/// A walker on the PeopleWalking layer, with a sphere 0.7 in front at height 1.2 besides the
	/// body box.
	/// </summary>
	static WalkinPersonScript Walker(string name, Vector3 pos, GameObject line, bool pistol)
	{
		GameObject w = Tagged(Obj(name, people.transform, pos), "Enemy");
		w.layer = Layer("PeopleWalking");
		WalkinPersonScript wp = Add<WalkinPersonScript>(w);
		w.AddComponent<Animator>();
		w.AddComponent<NavMeshAgent>().speed = 1.5f;
		Box(w, new Vector3(0.6f, 1.8f, 0.6f), false, new Vector3(0, 0.9f, 0));
		Sphere(w, 0.5f, true, new Vector3(0, 1.2f, 0.7f));
		w.AddComponent<Rigidbody>();
		// The armed walker gets six audio sources and the others five, matching the clip list in
		// the comment.
		Audio(w, pistol ? 6 : 5); // strike and shot, pain, pain 2, insult, help, "don't move"
		Obj("Blood", w.transform, new Vector3(0, 1.5f, 0), typeof(ParticleSystem));
		Obj("Body", w.transform, Vector3.zero, typeof(SkinnedMeshRenderer));
		wp.lineList = new[] { line };
		// The armed walker is the only one marked not male.
		wp.isMale = !pistol;
		wp.bulletMag = Tagged(Mesh("BulletMag", w.transform, new Vector3(-0.4f, 0.1f, 0.6f)), "BulletMag");
		Box(wp.bulletMag, new Vector3(0.8f, 0.5f, 0.8f), true);
		wp.bulletsMagCount = 1;
		// An armed walker drops a pistol pickup on its right, while an unarmed one drops a bat
		// there. Both drop the magazine on the left.
		if (pistol)
		{
			wp.isHavePistol = true;
			wp.pistol = Mesh("Pistol", Obj("HandR", w.transform, new Vector3(0.3f, 1.2f, 0.3f)).transform, Vector3.zero);
			wp.bullet = Bullet(wp.pistol.transform);
			wp.bullet.SetActive(false); // shown only while a shot is out
			wp.bulletPosition = Obj("BulletPosition", wp.pistol.transform, new Vector3(0, 0, 0.3f));
			wp.pistolForTake = Tagged(Mesh("PistolForTake", w.transform, new Vector3(0.4f, 0.1f, 0.6f)), "Pistol");
			Box(wp.pistolForTake, new Vector3(1, 0.5f, 1), true);
		}
		else
		{
			wp.batForTake = Tagged(Mesh("BatForTake", w.transform, new Vector3(0.4f, 0.1f, 0.6f)), "Bat");
			Box(wp.batForTake, new Vector3(1, 0.5f, 1), true);
		}
		return wp;
	}

	static void BuildPeople()
	{
		people = Obj("People", cityLow.transform);
		GameObject line = Line("PeopleLine1", people.transform, "PeopleWayPoint", new Vector3(60, 0, 30), new Vector3(90, 0, 30));
		WalkinPersonScript w1 = Walker("Walker1", new Vector3(60, 0, 30), line, false);
		// The first walker carries a 50 money pack behind him.
		DollarPackScript money = Add<DollarPackScript>(Mesh("WalkerMoney", w1.transform, new Vector3(0, 0.5f, -0.6f)));
		Box(money.gameObject, Vector3.one, true);
		money.moneyQuantity = 50;
		w1.moneyPack = money.gameObject;
		Walker("Walker3", new Vector3(90, 0, 30), line, false).canFight = false; // runs away instead of fighting
		GameObject line2 = Line("PeopleLine2", people.transform, "PeopleWayPoint", new Vector3(-60, 0, 30), new Vector3(-90, 0, 30));
		Walker("Walker2", new Vector3(-60, 0, 30), line2, true);

		policeGroup = Obj("Police", cityLow.transform);
		// A foot officer patrolling between x -60 and -30 at z -100, not ready to shoot.
		GameObject pline = Line("PoliceLine1", policeGroup.transform, "PeopleWayPoint", new Vector3(-60, 0, -100), new Vector3(-30, 0, -100));
		PoliceOfficer("PoliceOfficer1", policeGroup.transform, new Vector3(-60, 0, -100), pline, false);

		// A loose 100 money pack near the start, with no gameScript and no waypoint number.
		DollarPackScript pack = Add<DollarPackScript>(Mesh("DollarPack", cityLow.transform, new Vector3(-30, 0.5f, 10)));
		Box(pack.gameObject, Vector3.one, true);
		pack.moneyQuantity = 100;
	}

	// ---------------- stops ----------------

	static Transform Point(string name, Transform parent, Vector3 pos, float yaw = 0)
	{
		// The yaw is in degrees about y. 180 turns the point to face south (negative z).
		Transform t = Obj(name, parent, pos).transform;
		t.rotation = Quaternion.Euler(0, yaw, 0);
		return t;
	}

	static void BuildStops()
	{
		Transform stops = Obj("Stops", city.transform).transform;
		GameObject h = Obj("Hospital", stops, new Vector3(40, 1.5f, 0));
		Box(h, new Vector3(4, 3, 4), true);
		HospitalScript hs = Add<HospitalScript>(h);
		// Each stop's out point lies south of its trigger box, 6 away for hospital and pizza and
		// 10 for the gas station, facing south.
		hs.gameScript = gc; hs.outPoint = Point("HospitalOut", stops, new Vector3(40, 0, -6), 180);
		GameObject p = Obj("Pizza", stops, new Vector3(-40, 1.5f, 0));
		Box(p, new Vector3(4, 3, 4), true);
		PizzaScript pz = Add<PizzaScript>(p);
		pz.gameScript = gc; pz.outPoint = Point("PizzaOut", stops, new Vector3(-40, 0, -6), 180);
		GameObject g = Obj("GasStation", stops, new Vector3(0, 1.5f, -60));
		Box(g, new Vector3(8, 3, 8), true);
		GasStationScript gs = Add<GasStationScript>(g);
		gs.gameScript = gc; gs.outPoint = Point("GasStationOut", stops, new Vector3(0, 0, -70), 180);
	}

	// ---------------- houses and doors ----------------

	static int houseCount;

	static GameObject House(string name, out Transform entry, out Transform[] cams)
	{
		// Each call moves the next interior 100 further along x. House1 lands at 1000, the ninth
		// house (PoliceStation) at 1800, so no two interiors overlap.
		GameObject h = Obj(name, houses, new Vector3(1000 + 100 * houseCount++, 0, 0));
		entry = Point("Entry", h.transform, Vector3.zero);
		// Four camera points for the interior. They are passed on to the doors that lead in.
		cams = new[] {
			Point("CameraPoint0", h.transform, new Vector3(3, 2, -4)), Point("CameraPoint1", h.transform, new Vector3(-3, 2, -4)),
			Point("CameraPoint2", h.transform, new Vector3(0, 1.5f, 4)), Point("CameraPoint3", h.transform, new Vector3(0, 2, 8)) };
		Mesh("Room", h.transform, Vector3.zero);
		return h;
	}

	static DoorHouseInOutScript HouseDoor(int number, bool isIn, Vector3 pos, Transform parent, GameObject house, Transform inPoint, Transform outPoint, Transform[] cams)
	{
		// The door trigger is 2x3x1 and raised 1.5, so it stands on the ground.
		GameObject d = Obj("DoorHouse" + number, parent, pos + new Vector3(0, 1.5f, 0));
		Box(d, new Vector3(2, 3, 1), true);
		d.AddComponent<AudioSource>();
		Mesh("DoorMesh", d.transform, Vector3.zero);
		DoorHouseInOutScript door = Add<DoorHouseInOutScript>(d);
		door.doorNumberInGameMission = number; door.isIn = isIn;
		door.controlScript = gc; door.city = cityLow; door.house = house;
		door.pointIn = inPoint; door.pointOut = outPoint; door.cameraPoints = cams;
		// Records the door for its marker. BuildMarkers rereads all door positions later.
		targets[number] = d.transform.position;
		return door;
	}

	/// <summary>A city door into a house: pointOut is the spot inside, pointIn the spot outside to return to.</summary>
	static void CityDoor(int number, GameObject house, Transform entry, Transform[] cams)
	{
		// Worked example for door 2: DoorPosition gives (7.5, 0, 50), and the return point is
		// (7.5, 0, 44), facing south. In the call, pointIn is the outside return point and
		// pointOut the entry inside the house.
		Vector3 p = DoorPosition(number);
		Transform back = Point("DoorHouse" + number + "Return", doorsRoot, p + new Vector3(0, 0, -6), 180);
		HouseDoor(number, true, p, doorsRoot, house, back, entry, cams);
	}

	/// <summary>A door inside a house leading back to the street near the given city door.</summary>
	static void ExitDoor(int number, GameObject house, int cityDoor)
	{
		// For exit door 4 with city door 2, the outside point is (7.5, 0, 40), 10 south of that
		// door. The exit itself sits at (0, 0, -7) under the house, and house.transform serves as
		// its pointIn.
		Transform outside = Point("DoorHouse" + number + "Out", doorsRoot, DoorPosition(cityDoor) + new Vector3(0, 0, -10), 180);
		HouseDoor(number, false, new Vector3(0, 0, -7), house.transform, house, house.transform, outside, new Transform[0]);
	}

	static DollarPackScript MoneyPack(GameObject house, int next, int money)
	{
		// The pack lies 9 ahead of the house centre. Its waypoint number next also becomes its
		// target key.
		DollarPackScript pack = Add<DollarPackScript>(Mesh("DollarPack", house.transform, new Vector3(0, 0.5f, 9)));
		Box(pack.gameObject, Vector3.one, true);
		pack.gameScript = gc; pack.nextWayPoint = next; pack.moneyQuantity = money;
		targets[next] = pack.transform.position;
		return pack;
	}

	static WalkingGangsterScript Gangster(string name, Transform parent, Vector3 pos, int mission, bool bat, bool pistol)
	{
		GameObject g = Tagged(Obj(name, parent, pos), "Enemy");
		WalkingGangsterScript ws = Add<WalkingGangsterScript>(g);
		g.AddComponent<Animator>();
		g.AddComponent<NavMeshAgent>().speed = 2.5f;
		Box(g, new Vector3(0.6f, 1.8f, 0.6f), false, new Vector3(0, 0.9f, 0));
		Sphere(g, 0.5f, true, new Vector3(0, 1.2f, 0.7f));
		g.AddComponent<Rigidbody>();
		Audio(g, 5); // shoot, strike, pain, insult, refusal
		Obj("Blood", g.transform, new Vector3(0, 1.5f, 0), typeof(ParticleSystem));
		Obj("Body", g.transform, Vector3.zero, typeof(SkinnedMeshRenderer));
		Transform hand = Obj("HandR", g.transform, new Vector3(0.3f, 1.2f, 0.3f)).transform;
		ws.MissionNumber = mission;
		// A pistol gangster starts shooting from 25, and the others only strike at 1.6.
		ws.distanceStartShoot = pistol ? 25 : 1.6f;
		ws.distanceStartWalk = 30;
		if (bat)
		{
			ws.isHaveBite = true;
			ws.bite = Tagged(Mesh("Bat", hand, new Vector3(0, 0, 0.5f)), "BiteStrike");
			// The bat is tagged BiteStrike and given a 0.4 sphere as its hit volume.
			Sphere(ws.bite, 0.4f, true);
			ws.batForTake = Tagged(Mesh("BatForTake", g.transform, new Vector3(0.6f, 0.1f, 0)), "Bat");
			Box(ws.batForTake, new Vector3(1, 0.5f, 1), true);
		}
		if (pistol)
		{
			ws.isHavePistol = true; ws.isReadyShoot = true;
			ws.pistol = Mesh("Pistol", hand, Vector3.zero);
			// The pistol gets a kinematic body, so it rides in the hand without being pushed by
			// physics.
			ws.pistol.AddComponent<Rigidbody>().isKinematic = true;
			ws.bullet = Bullet(ws.pistol.transform);
			ws.bulletPosition = Obj("BulletPosition", ws.pistol.transform, new Vector3(0, 0, 0.3f));
		}
		return ws;
	}

	static void BuildHousesAndDoors(bool zombie)
	{
		Transform entry; Transform[] cams;

		GameObject h1 = House("House1", out entry, out cams);
		CityDoor(1, h1, entry, cams);

		GameObject h2 = House("HouseDealer", out entry, out cams);
		WalkingGangsterScript dealer = Gangster("Dealer", h2.transform, new Vector3(4, 0, 9), 0, false, false);
		WalkingGangsterScript friend = Gangster("DealerFriend", h2.transform, new Vector3(-4, 0, 9), 0, false, false);
		// Both gangsters wait before moving, and money pack 3 (50000) requires that both are
		// killed.
		dealer.isWaitingBeforeMove = friend.isWaitingBeforeMove = true;
		MoneyPack(h2, 3, 50000)._needKillGangsters = new[] { dealer, friend };
		CityDoor(2, h2, entry, cams);
		ExitDoor(4, h2, 2);

		GameObject officerHouse = House("HouseOfficer", out entry, out cams);
		GameObject off = Obj("UrbanPolice", officerHouse.transform, new Vector3(0, 0, 4));
		UrbanPoliceScript up = Add<UrbanPoliceScript>(off);
		up.anim = off.AddComponent<Animator>();
		Obj("Body", off.transform, Vector3.zero, typeof(SkinnedMeshRenderer));
		Transform offHand = Obj("HandR", off.transform, new Vector3(0.3f, 1.1f, 0.2f)).transform;
		up.briefCase = Mesh("Briefcase", offHand, Vector3.zero);
		up.pistol = Part("Pistol", offHand, false);
		up.baseballBat = Part("BaseballBat", offHand, false);
		up.inPoints = new[] { Point("OfficerPoint0", officerHouse.transform, new Vector3(0, 0, 4), 180), Point("OfficerPoint1", officerHouse.transform, new Vector3(-2.5f, 0, 1), 90) };
		// Eleven city doors all lead into the same officer house, with the same entry and cameras.
		foreach (int n in new[] { 5, 7, 9, 11, 13, 19, 21, 25, 27, 31, 33 }) CityDoor(n, officerHouse, entry, cams);

		GameObject h3 = House("HouseBriefcase", out entry, out cams);
		// House 3 holds two animated figures and two briefcase meshes, with no scripts, and doors
		// 6 and 20 both lead into it.
		Obj("man_gangsterBatHouse3", h3.transform, new Vector3(2, 0, 3), typeof(Animator));
		Obj("man_gangsterPistolHouse3", h3.transform, new Vector3(-2, 0, 3), typeof(Animator));
		Mesh("BriefcaseHouse3_In", h3.transform, new Vector3(0, 0.5f, 3));
		Mesh("BriefcaseHouse3_Out", h3.transform, new Vector3(1, 0.5f, 3));
		CityDoor(6, h3, entry, cams);
		CityDoor(20, h3, entry, cams);

		GameObject h15 = House("HouseBehind", out entry, out cams);
		CityDoor(15, h15, entry, cams);

		// Each tuple gives a door, its money pack waypoint and its exit door, and each pack holds
		// 30000. For example, (16, 17, 18) means door 16 leads in, pack 17 lies inside and exit 18
		// leads back out south of door 16.
		foreach ((int door, int pack, int exit, string name) in new[] { (16, 17, 18, "HouseOffice1"), (22, 23, 24, "HouseOffice2"), (28, 29, 30, "HouseBusiness") })
		{
			GameObject h = House(name, out entry, out cams);
			MoneyPack(h, pack, 30000);
			CityDoor(door, h, entry, cams);
			ExitDoor(exit, h, door);
		}

		GameObject station = House("PoliceStation", out entry, out cams);
		gc.missionHughJones = Obj("HughJones", station.transform, new Vector3(0, 0, 5), typeof(Animator));
		Obj("Body", gc.missionHughJones.transform, Vector3.zero, typeof(SkinnedMeshRenderer));
		// Hidden at start, so the controller decides when this figure appears.
		gc.missionHughJones.SetActive(false);
		GameObject stationLine = Line("StationPatrol", station.transform, "PeopleWayPoint", new Vector3(-12, 0, 4), new Vector3(-12, 0, 14));
		PoliceOfficer("StationOfficer", station.transform, new Vector3(-12, 0, 4), stationLine, false);
		GameObject prisoner = Obj("Prisoner", station.transform, new Vector3(12, 0, 12));
		PrisonFriendScript pf = Add<PrisonFriendScript>(prisoner);
		prisoner.AddComponent<Animator>();
		prisoner.AddComponent<NavMeshAgent>().speed = 3;
		prisoner.AddComponent<AudioSource>();
		Box(prisoner, new Vector3(1, 2, 1), true, new Vector3(0, 1, 0));
		Obj("Body", prisoner.transform, Vector3.zero, typeof(SkinnedMeshRenderer));
		pf.prisonDoor = Mesh("PrisonDoor", station.transform, new Vector3(12, 1, 10));
		pf.lineList = new[] { Line("PrisonerWay", station.transform, "PeopleWayPoint",
			new Vector3(12, 0, 8), new Vector3(20, 0, -4), new Vector3(30, 0, -12)) };
		// The prisoner is waypoint 35, and his target is his starting spot in the station.
		pf.numberWayPoint = 35; pf.gameScript = gc;
		targets[35] = prisoner.transform.position;
		CityDoor(34, station, entry, cams);
		ExitDoor(36, station, 34);
		// Runs after the last House call, so every interior starts hidden. The recorded positions
		// stay valid because deactivating an object does not move it.
		foreach (Transform h in houses) h.gameObject.SetActive(false);

		// a building to walk through, and the warehouse door that ends the city
		GameObject shop = Obj("DoorShop", doorsRoot, new Vector3(-120, 1.5f, -30));
		Box(shop, new Vector3(2, 3, 1), true);
		shop.AddComponent<AudioSource>();
		// A walk-through door: the player goes in at z -25 and comes out facing south at z -34.
		DoorBuildingInOutScript sd = Add<DoorBuildingInOutScript>(shop);
		sd.controlScript = gc;
		sd.pointOut = Point("DoorShopOut", doorsRoot, new Vector3(-120, 0, -34), 180);
		sd.pointIn = Point("DoorShopIn", doorsRoot, new Vector3(-120, 0, -25));
		GameObject fin = Obj("DoorWarehouse", doorsRoot, new Vector3(150, 1.5f, -120));
		Box(fin, new Vector3(3, 3, 1), true);
		fin.AddComponent<AudioSource>();
		Mesh("Frame", fin.transform, Vector3.zero);
		Mesh("Door", fin.transform, Vector3.zero);
		DoorBuildingInOutScript fd = Add<DoorBuildingInOutScript>(fin);
		// The final door switches scenes: the city (build index 0) jumps to index 1 and the zombie
		// variant back to 0. Both of its points are the same spot, 6 in front of it.
		fd.controlScript = gc; fd.isFinalSceneDoor = true; fd.sceneNumberToJump = zombie ? 0 : 1;
		fd.pointIn = fd.pointOut = Point("DoorWarehouseOut", doorsRoot, new Vector3(150, 0, -114));
		// The warehouse door is waypoint 37, the highest marker.
		targets[37] = fin.transform.position;
		// a door that swings about its local Z when the scene's button calls OpenDoor / CloseDoor
		Add<DoorOpenCloseScript>(Mesh("SwingDoor", doorsRoot, new Vector3(-110, 1.5f, -30))).transform.localRotation = Quaternion.Euler(270, 0, 0);
	}

	// ---------------- missions ----------------

	static GameObject Area(string name, Vector3 pos, float size, bool canBeDisenabled, params GameObject[] start)
	{
		// A size x 3 x size trigger box raised 1.5, tagged Ground. It starts inactive and holds
		// the objects its mission starts.
		GameObject a = Tagged(Obj(name, cityLow.transform, pos + new Vector3(0, 1.5f, 0)), "Ground");
		Box(a, new Vector3(size, 3, size), true);
		ColliderScript c = Add<ColliderScript>(a);
		c.objectListStart = start;
		c.canBeDisenabled = canBeDisenabled;
		a.SetActive(false);
		return a;
	}

	static void BuildMissions()
	{
		Transform t = Obj("MissionPeople", cityLow.transform).transform;
		WalkingGangsterScript batGuy = Gangster("GangsterBat", t, new Vector3(-100, 0, 24), 7, true, false);
		batGuy.gameObject.SetActive(false);
		// The bat mission area is the only one built with canBeDisenabled true.
		gc.missionBiteCollider = Area("MissionBite", new Vector3(-100, 0, 20), 16, true, batGuy.gameObject);
		// The marker follows the mission's enemy, or for car and market areas the area centre,
		// keyed by waypoint numbers 8, 10, 12, 14, 26 and 32.
		targets[8] = batGuy.transform.position;

		gc.missionCarCollider1 = Area("MissionCar1", new Vector3(100, 0, -80), 20, false);
		gc.missionCarCollider1.GetComponent<ColliderScript>().objectStart = gc.carMission1;
		targets[10] = new Vector3(100, 0, -80);

		WalkingGangsterScript gunGuy = Gangster("GangsterPistol", t, new Vector3(-100, 0, -76), 9, false, true);
		gunGuy.gameObject.SetActive(false);
		gc.missionPistolCollider = Area("MissionPistol", new Vector3(-100, 0, -80), 16, false, gunGuy.gameObject);
		targets[12] = gunGuy.transform.position;

		WalkingGangsterScript[] market = { Gangster("GangsterMarket1", t, new Vector3(-153, 0, -147), 10, false, false), Gangster("GangsterMarket2", t, new Vector3(-147, 0, -147), 10, true, false) };
		// Both market gangsters share one bandList array and start hidden until their area starts
		// them.
		foreach (WalkingGangsterScript g in market) { g.bandList = market; g.gameObject.SetActive(false); }
		gc.missionPistolMarketCollider = Area("MissionMarket", new Vector3(-150, 0, -150), 20, false, market[0].gameObject, market[1].gameObject);
		targets[14] = new Vector3(-150, 0, -150);

		gc.missionCarCollider2 = Area("MissionCar2", new Vector3(160, 0, 20), 20, false);
		gc.missionCarCollider2.GetComponent<ColliderScript>().objectStart = gc.carMission2;
		targets[26] = new Vector3(160, 0, 20);

		WalkingGangsterScript[] super = { Gangster("GangsterSuper1", t, new Vector3(147, 0, -47), 22, false, false), Gangster("GangsterSuper2", t, new Vector3(153, 0, -47), 22, false, false) };
		foreach (WalkingGangsterScript g in super) { g.bandList = super; g.gameObject.SetActive(false); }
		gc.missionPistolSuperMarketCollider = Area("MissionSupermarket", new Vector3(150, 0, -50), 20, false, super[0].gameObject, super[1].gameObject);
		targets[32] = new Vector3(150, 0, -50);
	}

	static void BuildZone()
	{
		GameObject zones = Obj("Zones", city.transform);
		ps.zones = zones;
		GameObject z = Tagged(Obj("Zone1", zones.transform, new Vector3(0, 5, 0)), "Ground");
		// A 400 x 20 x 400 trigger centred at the origin, so it covers x and z -200 to 200. That
		// holds the whole street city but not the interiors from x 1000 on.
		Box(z, new Vector3(400, 20, 400), true);
		ZoneEnterScript ze = Add<ZoneEnterScript>(z);
		ze._zoneNumber = 1;
		// The groups the zone switches: traffic (including the patrol car), walkers and the zone
		// police group.
		ze._list = new[] { trafficGroup, people, zonePolice };
		escapePoints = Obj("EscapePoints", city.transform);
		// Escape points sit at the four corners at plus or minus 150 and one at z 180, marked as
		// escape points and tagged like walker waypoints.
		foreach (Vector3 p in new[] { new Vector3(150, 0, 150), new Vector3(-150, 0, 150), new Vector3(150, 0, -150), new Vector3(-150, 0, -150), new Vector3(0, 0, 180) })
		{
			GameObject e = Tagged(Obj("EscapePoint", escapePoints.transform, p), "PeopleWayPoint");
			Add<WayPointCarScript>(e)._IsEscapePoint = true;
			Box(e, new Vector3(2, 3, 2), true, new Vector3(0, 1.5f, 0));
		}
		ze.EscapePoints = escapePoints;
	}

	static void BuildZombies()
	{
		GameObject root = Obj("Zombies", cityLow.transform);
		gc._zomb = root;
		GameObject group = Obj("ZombieZone1", root.transform);
		GameObject zone = Tagged(Obj("ZombieZoneTrigger", group.transform, new Vector3(-60, 5, -40)), "Ground");
		// A 40 x 40 zombie area centred at (-60, -40).
		Box(zone, new Vector3(40, 10, 40), true);
		zone.AddComponent<AudioSource>();
		ZombieZoneScript zz = Add<ZombieZoneScript>(zone);
		foreach (Vector3 p in new[] { new Vector3(-80, 0, -60), new Vector3(-40, 0, -60), new Vector3(-80, 0, -20), new Vector3(-40, 0, -20), new Vector3(-60, 0, -75), new Vector3(-95, 0, -40) })
			Obj("LaunchPoint", zone.transform, p - zone.transform.position);
		Vector3[] at = { new Vector3(-66, 0, -50), new Vector3(-54, 0, -50), new Vector3(-60, 0, -56), new Vector3(-70, 0, -34) };
		for (int i = 0; i < at.Length; i++)
		{
			GameObject z = Tagged(Obj("Zombie" + (i + 1), group.transform, at[i]), "Enemy");
			z.layer = Layer("Zombie");
			ZombieScript zs = Add<ZombieScript>(z);
			z.AddComponent<Animator>();
			z.AddComponent<NavMeshAgent>().speed = 1.5f;
			Box(z, new Vector3(0.6f, 1.8f, 0.6f), false, new Vector3(0, 0.9f, 0));
			Sphere(z, 0.7f, true, new Vector3(0, 1, 0.7f));
			z.AddComponent<Rigidbody>();
			Audio(z, 3); // walk, strike, attack
			Obj("Blood", z.transform, new Vector3(0, 1.5f, 0), typeof(ParticleSystem));
			zs.highPolyMesh = Mesh("HighPoly", z.transform, Vector3.zero);
			zs.lowPolyMesh = Mesh("LowPoly", z.transform, Vector3.zero);
			zs.zoneScript = zz;
			// Walk types cycle 0, 1, 2, 0 over the four zombies.
			zs.walkTypeAnimation = i % 3;
			zs.speedForLowPolyMesh = 3;
		}
	}

	// ---------------- waypoint markers, door arrows, map ----------------

	static void BuildMarkers()
	{
		// Rereads every door's position, including doors under inactive houses, because true
		// includes inactive objects. This overwrites what HouseDoor recorded.
		foreach (DoorHouseInOutScript d in city.GetComponentsInChildren<DoorHouseInOutScript>(true))
			targets[d.doorNumberInGameMission] = d.transform.position;
		GameObject[] doors = new GameObject[WayPointCount];
		for (int n = 1; n <= WayPointCount; n++)
		{
			// A number with no target would put its marker and arrow at the origin.
			Vector3 p = targets.TryGetValue(n, out Vector3 v) ? v : Vector3.zero;
			Obj("WayPtn" + n, markers, p);
			GameObject arrow = Mesh("ArrowFinalDoor" + n, markers, p + new Vector3(0, 3, 0));
			Mesh("ArrowImage" + n, arrow.transform, new Vector3(0, 1.5f, 0));
			// Only the arrow for waypoint 1 starts visible, and gc._lDoors keeps the whole array
			// indexed from 0.
			arrow.SetActive(n == 1);
			doors[n - 1] = arrow;
		}
		gc._lDoors = doors;
		ArrowDoorScript ad = mainCamera.GetComponent<ArrowDoorScript>();
		// The camera's arrow script starts on the first arrow. It expects Mesh to have given that
		// arrow and its image child a Renderer.
		ad.targetFunalDoor = doors[0].GetComponent<Renderer>();
		ad.targetArrowImage = doors[0].transform.GetChild(0).GetComponent<Renderer>();
	}

	static void BuildMap()
	{
		// The map ground sits 70 below the city, under the map camera that looks down from 120.
		gc.cityMap = Obj("CityMap", null, new Vector3(0, -70, 0));
		Mesh("MapGround", gc.cityMap.transform, Vector3.zero);
		// Both map markers are created at the root rather than under the map.
		gc.mapCurrentLocation = Mesh("MapPlayerMarker", null, Vector3.zero);
		gc.mapAimLocation = Mesh("MapMissionMarker", null, Vector3.zero);
	}
}
