/*
 * Plays the city scene's missions by moving the player and stepping the host clock, then checks
 * waypoints, mission texts, radar and door pointers, house and building doors, mission cars and
 * money packs. LoadCity resets the statics, loads the city in a chosen language and presses Play.
 * WalkInto and Touch fake the player's movement into triggers. Until steps the game until a
 * condition holds or a time budget runs out, and the assertions that follow decide whether the
 * case passes. Door looks up house doors by their mission number, inactive ones included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Missions in the example's city scene: waypoints, house doors and talks, building doors, money packs, pointers.</summary>
public class MissionTests
{
	static GameControllerScript gc;
	static PlayerScript ps;
	static GameObject player;

	/// <summary>
	/// The half second after Play lets the game's start code and first frames settle before any
	/// case moves the player.
	/// </summary>
	static void LoadCity(int lang = 0)
	{
		NewRun.Reset();
		NewRun.Load(Scenes.City);
		gc = NewRun.gc; ps = NewRun.ps; player = gc.player;
		gc.SetCurrentLang(lang);
		gc.SwitchToGameMain();
		Host.Run(0.5f);
	}

	/// <summary>
	/// Never fails by itself; the caller asserts afterwards. For example, seconds 80 with dt 0.1
	/// allows at most about 800 steps, and the first frame where done() is true stops it early.
	/// </summary>
	static void Until(Func<bool> done, float seconds, float dt = 0.1f)
	{
		for (float end = Time.time + seconds; !done() && Time.time < end;) Host.Step(dt);
	}

	/// <summary>
	/// Single throws when no door, or more than one door, has that number, which also catches
	/// duplicate numbering in the scene.
	/// </summary>
	static DoorHouseInOutScript Door(int n) =>
		gc.city.GetComponentsInChildren<DoorHouseInOutScript>(true).Single(d => d.doorNumberInGameMission == n);

	/// <summary>The player walks into a trigger from the given side, 0.1 a frame, until the game moves him.</summary>
	static void WalkInto(Component trigger, Vector3 from)
	{
		// The walk runs at ground height 0 under the trigger, heading away from the side it starts
		// on. With from = South (0,0,-3), the player starts 3 south of the trigger and heads
		// north.
		Vector3 at = new Vector3(trigger.transform.position.x, 0, trigger.transform.position.z), dir = -from.normalized;
		player.transform.position = at + from;
		player.transform.rotation = Quaternion.LookRotation(dir);
		// For a start distance of 3 this is at most 30 steps of 0.1.
		for (float left = from.magnitude; left > 0; left -= 0.1f)
		{
			Vector3 next = player.transform.position + dir * 0.1f;
			player.transform.position = next;
			Host.Step();
			// A jump of more than 0.5 from where the player was just put means the game has moved
			// him, for example through a door, so the walk ends there.
			if (Vector3.Distance(player.transform.position, next) > 0.5f) break;
		}
	}

	/// <summary>The player steps away, then onto a pack.</summary>
	static void Touch(Component pack)
	{
		// Five units away first, so the next contact is a fresh entry into the pack's trigger.
		player.transform.position = pack.transform.position + new Vector3(0, 0, -5);
		Host.Step();
		player.transform.position = pack.transform.position - new Vector3(0, 0.5f, 0);
		Host.Step();
	}

	/// <summary>
	/// Used as the side the player comes from, so South means walking north into the trigger.
	/// </summary>
	static readonly Vector3 South = new Vector3(0, 0, -3), North = new Vector3(0, 0, 3);

	[Fact]
	public void NextWayPointShowsItsMissionTextMovesTheRadarAndLeavesOneDoorArrow()
	{
		LoadCity(1);
		GameObject radar = GameObject.Find("TargetRadarPoint");
		// In language 1 the text is entry 1 of the mission's string array, and the radar and door
		// arrow move to the next waypoint, 8.
		gc.SetNextWayPoint(7);
		Host.Step();
		Assert.Equal(TalkigsScript.Mission7String[1], ps.missionInfo.text);
		Assert.Equal(GameObject.Find("WayPtn8").transform.position, radar.transform.position);
		GameObject arrow = Assert.Single(gc._lDoors, d => d.activeSelf);
		Assert.Equal("ArrowFinalDoor8", arrow.name);
		Assert.Same(arrow.GetComponent<Renderer>(), gc.mainCamera.GetComponent<ArrowDoorScript>().targetFunalDoor);

		gc.SetCurrentLang(2);
		// Waypoint 16 is expected to show the text of the array named for mission 4, entry 2 for
		// language 2, with the arrow on door 17.
		gc.SetNextWayPoint(16);
		Host.Step();
		Assert.Equal(TalkigsScript.Mission4String[2], ps.missionInfo.text);
		Assert.Equal("ArrowFinalDoor17", Assert.Single(gc._lDoors, d => d.activeSelf).name);

		// no marker past the last one: radar and arrows stay, no mission text
		Vector3 before = radar.transform.position;
		gc.SetNextWayPoint(37);
		Host.Step();
		Assert.Equal("", ps.missionInfo.text);
		Assert.Equal(before, radar.transform.position);
		Assert.Equal("ArrowFinalDoor17", Assert.Single(gc._lDoors, d => d.activeSelf).name);
	}

	[Fact]
	public void EveryHouseDoorPlaysItsTalkInTheLanguageAndSetsItsWaypoint()
	{
		LoadCity(2);
		TalkigsScript talks = gc.GetComponent<TalkigsScript>();
		// The set holds every string from fields ending in Esp plus entry 2 of each static field.
		// Each static field is cast to string[], so a static field of another type would throw
		// here.
		HashSet<string> spanish = typeof(TalkigsScript).GetFields().Where(f => f.Name.EndsWith("Esp")).SelectMany(f => (string[])f.GetValue(talks))
			.Concat(typeof(TalkigsScript).GetFields().Where(f => f.IsStatic).Select(f => ((string[])f.GetValue(null))[2])).ToHashSet();
		UrbanPoliceScript officer = gc.city.GetComponentsInChildren<UrbanPoliceScript>(true)[0];
		// Maps each house door whose talk leaves the player inside to the door that leads out
		// again.
		Dictionary<int, int> exits = new Dictionary<int, int> { { 2, 4 }, { 16, 18 }, { 22, 24 }, { 28, 30 }, { 34, 36 } };
		Text[] canvasTexts = gc.canvasMessage.GetComponentsInChildren<Text>(true);

		// Ascending order, so the waypoints are reached in the same order as in play.
		foreach (int n in CityScene.HouseDoors.OrderBy(d => d))
		{
			DoorHouseInOutScript door = Door(n);
			WalkInto(door, South);
			List<string> shown = new List<string>();
			Until(() => {
				// Gathers each new non-empty text while the message canvas is shown, until the
				// talk sets the waypoint to this door's number or 80 seconds pass.
				if (gc.canvasMessage.activeInHierarchy) shown.AddRange(canvasTexts.Select(t => t.text).Where(t => t != "" && !shown.Contains(t)));
				return GameControllerScript._currentWayPoint == n;
			}, 80);
			// Four more seconds, so the message canvas has closed before the checks.
			Host.Run(4, 0.1f);
			Assert.True(n == GameControllerScript._currentWayPoint, $"door {n}: waypoint {GameControllerScript._currentWayPoint}");
			// Every line shown must be a known Spanish line and contain no Cyrillic letter between
			// А and я.
			Assert.True(shown.Count > 0 && shown.All(t => spanish.Contains(t) && !t.Any(c => c >= 'А' && c <= 'я')), $"door {n}: talk {string.Join(" | ", shown)}");
			Assert.False(gc.canvasMessage.activeSelf, $"door {n}");
			Assert.True(gc.canvasGame.activeSelf, $"door {n}");
			if (n == 5) // the officer at his second place hands over his briefcase, his pistol and bat not yet shown
			{
				Assert.Equal(officer.inPoints[1].position, officer.transform.position);
				Assert.False(officer.briefCase.activeSelf || officer.pistol.activeSelf || officer.baseballBat.activeSelf);
				Assert.True(ps.briefcase.activeSelf && PlayerScript._IsBriefCaseInHand);
			}
			if (n == 13) // ... his pistol
			{
				Assert.False(officer.pistol.activeSelf);
				Assert.True(PlayerScript._IsGotPistol);
				Assert.Equal(2, PlayerScript._WeaponState);
			}
			if (n == 21) // at his first place, empty-handed
			{
				Assert.Equal(officer.inPoints[0].position, officer.transform.position);
				Assert.False(officer.briefCase.activeSelf || officer.pistol.activeSelf || officer.baseballBat.activeSelf);
			}

			if (exits.TryGetValue(n, out int exit))
			{
				// still inside: the door out of the house sets its waypoint and the action music
				Assert.True(door.house.activeSelf && !door.city.activeSelf, $"door {n}");
				Assert.True(gc._backTalk1.isPlaying, $"door {n}");
				DoorHouseInOutScript way = Door(exit);
				WalkInto(way, North);
				Assert.True(exit == GameControllerScript._currentWayPoint, $"door {exit}: waypoint {GameControllerScript._currentWayPoint}");
				// The exit door puts the player at its own outer point.
				Assert.Equal(way.pointOut.position, player.transform.position);
				Assert.True(door.city.activeSelf && !door.house.activeSelf, $"door {exit}");
				Assert.True(gc._backAction.isPlaying && !gc._backTalk1.isPlaying, $"door {exit}");
				// A short pause so the next door does not begin during this door's switch.
				Host.Run(0.5f, 0.1f);
			}
			else
			{
				// Doors without an exit put the player at their inner point, and the city stays
				// shown.
				Assert.Equal(door.pointIn.position, player.transform.position);
				Assert.True(door.city.activeSelf && !door.house.activeSelf, $"door {n}");
			}
		}
	}

	[Fact]
	public void MissionCarDrivesIntoDoor11OnlyAndTheTalkRuns()
	{
		LoadCity();
		gc.SetNextWayPoint(9);
		gc.missionCarCollider1.SetActive(true); // as the talk at door 9 does
		WalkInto(gc.missionCarCollider1.transform, South);
		Host.Step();
		Assert.True(gc.carMission1.activeSelf);
		// Getting into the mission car hands control to the player and moves the waypoint on to
		// 10.
		ps.SitInCar();
		Host.Step();
		Assert.True(PlayerScript._IsCarControll);
		Assert.Equal(10, GameControllerScript._currentWayPoint);

		GameObject car = ps._CarGangedForDrive;
		DoorHouseInOutScript door27 = Door(27), door11 = Door(11);
		// Placing the car on the door stands in for driving it there.
		car.transform.position = door27.transform.position;
		Host.Run(1.5f);
		Assert.True(PlayerScript._IsCarControll); // door 27 takes only the car of mission 18
		Assert.True(door27.GetComponent<BoxCollider>().enabled);

		// Door 11 takes this car: the player leaves it, the house opens, and he stands at the
		// door's outer point.
		car.transform.position = door11.transform.position;
		Host.Run(1.5f);
		Assert.False(PlayerScript._IsCarControll);
		Assert.True(door11.house.activeSelf);
		Assert.Equal(door11.pointOut.position, player.transform.position);
		// Up to 60 seconds for the talk inside to set waypoint 11.
		Until(() => GameControllerScript._currentWayPoint == 11, 60);
		Assert.Equal(11, GameControllerScript._currentWayPoint);
		Assert.Equal(10000, PlayerScript.currentMoney); // the car came back whole
	}

	[Fact]
	public void BuildingDoorMovesThePlayerInAndOutAndTheFinalDoorSavesAndLoadsItsScene()
	{
		LoadCity();
		DoorBuildingInOutScript shop = GameObject.Find("DoorShop").GetComponent<DoorBuildingInOutScript>();
		WalkInto(shop, South);
		// Coming from the south puts the player at the inner point, and coming from the north puts
		// him at the outer point.
		Assert.Equal(shop.pointIn.position, player.transform.position);
		WalkInto(shop, North);
		Assert.Equal(shop.pointOut.position, player.transform.position);
		// One frame standing outside, so that the jump into the middle below counts as a new
		// entry.
		player.transform.position = shop.pointOut.position;
		Host.Step();
		player.transform.position = new Vector3(shop.transform.position.x, 0, shop.transform.position.z); // running in: all his colliders at once
		Host.Step();
		Assert.Equal(shop.pointIn.position, player.transform.position);

		// Waypoint 36 with money 1234; the warehouse door saves both, then loads the other scene.
		gc.SetNextWayPoint(36);
		PlayerScript.currentMoney = 1234;
		WalkInto(GameObject.Find("DoorWarehouse").transform, North);
		Host.Step();
		Assert.Equal(Scenes.ZombieCity, SceneManager.GetActiveScene().buildIndex);
		Assert.NotNull(GameObject.Find("GameController").GetComponent<GameControllerScript>()._zomb);
		SaveLoad.Load();
		Assert.Equal(36, SaveLoad.savedGames.Single()._levelNumber);
		Assert.Equal(1234, SaveLoad.savedGames.Single()._moneyCount);
		// The save file keeps 36, but the value in memory is rolled back to 33.
		Assert.Equal(33, GameControllerScript._currentWayPoint); // rolled back to the start of its mission
	}

	[Fact]
	public void MoneyPackPaysOnlyWhenItsGangstersAreDeadAfterHalfASecond()
	{
		LoadCity();
		gc.SetNextWayPoint(2);
		DoorHouseInOutScript door = Door(2);
		// Shown by hand, so the pack and its gangsters are active without going through the door.
		door.house.SetActive(true);
		DollarPackScript pack = door.house.GetComponentInChildren<DollarPackScript>();
		WalkingGangsterScript[] gangsters = pack._needKillGangsters;
		// One frame so the pack's and the gangsters' scripts start.
		Host.Step();

		// With both gangsters alive, touching the pack pays nothing and the pack stays.
		Touch(pack);
		Host.Run(1);
		Assert.True(pack.gameObject.activeSelf);
		Assert.Equal(0, PlayerScript.currentMoney);

		gangsters[0].StartCoroutine(gangsters[0].TakeDead());
		Host.Run(20.5f); // his body is cleared
		Assert.False(gangsters[0].gameObject.activeSelf);
		Touch(pack);
		Host.Run(1);
		Assert.Equal(0, PlayerScript.currentMoney); // one of them still lives

		gangsters[1].StartCoroutine(gangsters[1].TakeDead());
		// Touching the pack straight after the last kill: nothing after 0.4 s, payment by 0.6 s,
		// so the pay comes between the two.
		Touch(pack);
		Host.Run(0.4f);
		Assert.Equal(0, PlayerScript.currentMoney);
		Host.Run(0.2f);
		Assert.Equal(50000, PlayerScript.currentMoney);
		Assert.Equal("$ 50000", ps.currentMoneyText.text);
		Assert.False(pack.gameObject.activeSelf);
		// Paying moves the waypoint from 2 to 3.
		Assert.Equal(3, GameControllerScript._currentWayPoint);
	}

	[Fact]
	public void PointersTurnBlinkAndFollowTheirTargets()
	{
		LoadCity();
		GameObject target = GameObject.Find("TargetRadarPoint");
		Transform cam = gc.mainCamera.transform;
		ArrowScript arrow = cam.GetComponent<ArrowScript>();

		// the screen arrow: right of the view -> -90, left -> 90, above -> 0
		foreach ((Vector3 side, float z) in new[] { (cam.right, 270f), (-cam.right, 90f), (cam.up, 0f) })
		{
			// Fifty ahead of the camera and forty to one side, so the arrow has a clear direction.
			target.transform.position = cam.position + cam.forward * 50 + side * 40;
			Host.Run(0.2f);
			// Brings the difference into -180..180 before the check. For an angle of 268 against
			// 270: (268 - 270 + 540) % 360 - 180 = 178 - 180 = -2.
			Assert.InRange((arrow.arrow.transform.eulerAngles.z - z + 540) % 360 - 180, -5, 5);
		}

		// the door arrow blinks: hidden for 0.2 s of every 0.5 s while the door shows
		ArrowDoorScript blink = cam.GetComponent<ArrowDoorScript>();
		// Steps in 0.02 s until fixed time is 0.05..0.15 s into a 0.5 s cycle, a phase where the
		// arrow is expected hidden; 0.2 s later it should show again.
		Until(() => Time.fixedTime % 0.5f > 0.05f && Time.fixedTime % 0.5f < 0.15f, 1, 0.02f);
		Assert.False(blink.targetArrowImage.enabled);
		Host.Run(0.2f);
		Assert.True(blink.targetArrowImage.enabled);
		// With the door hidden, the arrow stops blinking and stays on.
		blink.targetFunalDoor.gameObject.SetActive(false);
		Host.Run(0.3f);
		Assert.True(blink.targetArrowImage.enabled);

		// the radar marks the target 5 from its centre toward it, the car radar the taxi near the start
		Transform radar = player.GetComponentInChildren<RadarScript>().transform;
		target.transform.position = new Vector3(100, 0, 50);
		Host.Step();
		Transform mark = target.transform.Find("RadarTargetIcon(Clone)");
		// The mark is expected on the line from the radar centre toward the target, 5 units out,
		// within 0.01.
		Assert.True(Vector3.Distance(radar.position + 5 * (target.transform.position - radar.position).normalized, mark.position) < 0.01f);
		GameObject taxiMark = GameObject.Find("CarNavTaxi").transform.Find("RadarMark").gameObject;
		Assert.True(taxiMark.activeSelf);
		Transform carMark = taxiMark.transform.Find("RadarCarIcon(Clone)");
		// The taxi's icon sits about 5 from the player, allowing for the player's height.
		Assert.InRange(Vector3.Distance(player.transform.position, carMark.position), 4.8f, 5.2f);
		Assert.InRange(Vector3.Angle(carMark.position - player.transform.position, taxiMark.transform.position - player.transform.position), 0, 5); // the taxi drives on after it

		// no car point on the player: the target keeps its own marker
		GameObject.Find("CarRadarPoint").SetActive(false);
		// After the car radar point is switched off, SetRadarPoint is called again, so the change
		// is seen before the target moves.
		ps.SetRadarPoint();
		target.transform.position = new Vector3(-100, 0, 50);
		Host.Step();
		mark = target.transform.Find("RadarTargetIcon(Clone)");
		Assert.True(Vector3.Distance(radar.position + 5 * (target.transform.position - radar.position).normalized, mark.position) < 0.01f);
	}
}
