/*
 * Checks the city's non-player characters by loading the scene, placing the player and others by
 * hand, and stepping simulated time until a behaviour shows in health, stars, waypoints, animator
 * states or active flags. LoadCity rebuilds the scene and refreshes the shared static fields gc,
 * ps and player, so every test begins with it. Strike and Punch move the player beside a target
 * and press an attack until a condition holds. Most expected numbers follow from damage values
 * seen elsewhere: 35 per jab, 20 per bullet, 10 per bat strike, 25 per helicopter shot.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>People in the city scene: pedestrians, gangsters, police on foot, the prisoner, the helicopter, the zone.</summary>
public class PeopleTests
{
	/// <summary>
	/// Static fields shared by every test in the class and reassigned by each LoadCity call; they
	/// are only valid after it has run.
	/// </summary>
	static GameControllerScript gc;
	static PlayerScript ps;
	static GameObject player;

	/// <summary>Loads the city and presses "Play"; built runs on the scene before the city's scripts start.</summary>
	static void LoadCity(int wayPoint = 1, System.Action built = null)
	{
		NewRun.Reset();
		// Set before the scene loads so the city starts at the chosen waypoint (for example 7 for
		// the bat gangster mission, 33 for the prisoner).
		GameControllerScript._currentWayPoint = wayPoint;
		NewRun.Load(Scenes.City);
		gc = NewRun.gc; ps = NewRun.ps; player = gc.player;
		// Runs between loading and SwitchToGameMain, so the scene can be edited before play
		// begins, as the blood-effect test does.
		built?.Invoke();
		gc.SwitchToGameMain();
		// One extra frame so whatever starts on Play has run before the test looks at the scene.
		Host.Step();
	}

	/// <summary>
	/// GameObject.Find only returns active objects, and a missing name makes GetComponent fail on
	/// null, so targets must be active when looked up.
	/// </summary>
	static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	static float Distance(Component c) => Vector3.Distance(c.transform.position, player.transform.position);
	/// <summary>
	/// Looks only at the base animator layer, index 0.
	/// </summary>
	static bool InState(Component c, string state) => c.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);

	/// <summary>Steps up to the target, faces it and presses the strike button until done.</summary>
	static void Strike(Component target, System.Func<bool> done, System.Action press)
	{
		// At most 20 attempts, checking done before each, so a target that is already in the
		// wanted state takes no blow.
		for (int i = 0; i < 20 && !done(); i++)
		{
			Vector3 p = target.transform.position, me = player.transform.position;
			// Height is dropped so the player stays on the ground and faces the target level even
			// if the target is raised or lying down.
			Vector3 to = new Vector3(p.x - me.x, 0, p.z - me.z).normalized;
			// Stands 0.9 m short of the target along the flat line between them, close enough for
			// the strike to land.
			player.transform.position = new Vector3(p.x, 0, p.z) - to * 0.9f;
			player.transform.rotation = Quaternion.LookRotation(to);
			press();
			// 1.1 s lets one strike animation finish before done is checked again.
			Host.Run(1.1f);
		}
	}

	static void Punch(Component target, System.Func<bool> done) => Strike(target, done, ps.StartJabAnimation);

	[Fact]
	public void PedestrianWalksHisLineToTheEndAndBack()
	{
		LoadCity();
		WalkinPersonScript w = Find<WalkinPersonScript>("Walker1");
		float far = 0;
		// 1500 frames, tracking the largest x reached, so the walker both reaches the far end and
		// has turned back by the end.
		for (int i = 0; i < 1500; i++) { Host.Step(); far = System.Math.Max(far, w.transform.position.x); }
		Assert.InRange(far, 87, 90); // the line runs from x 60 to 90
		Assert.InRange(w.transform.position.x, 65, 80);
		// The line is straight along x, so z should hold at 30 to three decimal places.
		Assert.Equal(30, w.transform.position.z, 3);
		Assert.True(InState(w, "Walk"));
	}

	[Fact]
	public void KnockedDownPedestrianDropsHisThingsOthersFleeOrShootAndHeGetsUpAgain()
	{
		LoadCity();
		WalkinPersonScript w1 = Find<WalkinPersonScript>("Walker1"), w2 = Find<WalkinPersonScript>("Walker2"), w3 = Find<WalkinPersonScript>("Walker3");
		// Starts 3 m away on -z; Punch then closes the distance itself.
		player.transform.position = w1.transform.position + new Vector3(0, 0, -3);
		Punch(w1, () => w1.isDead);
		Assert.True(w1.isDead);
		Assert.Equal(-5, w1.currentHealth); // 100 - 3 x 35
		// Knocking down a pedestrian raises the wanted level to one star.
		Assert.Equal(1, PlayerScript._CurrentStar);
		Assert.False(w1.GetComponent<BoxCollider>().enabled);
		// Time of death, used later to time the stand-up independently of how long the pickups
		// took.
		float died = Time.time;

		player.transform.position = w1.batForTake.transform.position;
		Host.Step();
		Assert.True(PlayerScript._IsGotBat);
		player.transform.position = w1.moneyPack.transform.position;
		// 0.6 s instead of one frame gives the money pickup time to add its 50.
		Host.Run(0.6f);
		Assert.Equal(50, PlayerScript.currentMoney);

		// the unarmed one who does not fight runs off to an escape point at triple speed
		w3.transform.position = player.transform.position + new Vector3(0, 0, 5);
		Host.Run(0.3f);
		NavMeshAgent nav = w3.GetComponent<NavMeshAgent>();
		Assert.True(w3._IsRunAway);
		// 4.5 is triple a walking speed of 1.5.
		Assert.Equal(4.5f, nav.speed, 3);
		Vector3 escape = nav.destination;
		// Skip(1) leaves out the first entry, which is the parent of the escape points rather than
		// a point.
		Assert.Contains(escape, w3.pointsForEscape.Skip(1).Select(t => t.position));
		float before = Distance(w3);
		Host.Run(1);
		Assert.True(Distance(w3) > before + 3);
		// Half a metre from the escape point counts as arrived; one frame later he stops running.
		w3.transform.position = escape + new Vector3(0, 0, 0.5f);
		Host.Step();
		Assert.False(w3._IsRunAway);

		// the armed one draws his pistol and shoots: 20 per bullet
		w2.transform.position = player.transform.position + new Vector3(0, 0, -8);
		Host.Run(1.2f);
		Assert.True(w2.isReadyShoot && w2.pistol.activeSelf);
		// 100 minus one 20-point bullet.
		Assert.Equal(80, PlayerScript.currentHealth);
		// Taken out so no more shots land during the long wait that follows.
		w2.gameObject.SetActive(false);

		// on the ground for 1 + 2 + 6 s from the blow (0.85 s before the jab ended), then he stands up
		Host.Run(died + 7.5f - Time.time);
		Assert.True(w1.isDead);
		Host.Run(1);
		Assert.False(w1.isDead);
		Assert.Equal(100, w1.currentHealth);
		Assert.True(w1.GetComponent<BoxCollider>().enabled);
		Assert.True(InState(w1, "StandUp"));
	}

	[Fact]
	public void PedestrianWithoutABloodEffectGetsUpAgain()
	{
		// Removes Walker3's Blood child before play, so the pedestrian must recover without that
		// effect present.
		LoadCity(built: () => gc.city.transform.Find("CityLow/People/Walker3/Blood").gameObject.SetActive(false));
		WalkinPersonScript w = Find<WalkinPersonScript>("Walker3");
		player.transform.position = w.transform.position + new Vector3(0, 0, -3);
		Punch(w, () => w.isDead);
		// 12 s is longer than the 9 s he lies on the ground.
		Host.Run(12);
		Assert.False(w.isDead);
		Assert.True(w.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void PedestrianFightsBackAndFallsWhenACarHitsHim()
	{
		LoadCity();
		WalkinPersonScript w = Find<WalkinPersonScript>("Walker1");
		player.transform.position = w.transform.position + new Vector3(1.5f, 0, 0); // ahead on his line
		// Standing in his path, he hits back within 2.5 s.
		Host.Run(2.5f);
		Assert.Equal(95, PlayerScript.currentHealth); // his jab

		// The player is moved well away so only the car touches the walker.
		player.transform.position = new Vector3(0, 0, 0);
		// GetComponentsInChildren(true) also finds inactive cars; First throws if no car has this
		// name.
		CarPlayerScript car = ps.cars.GetComponentsInChildren<CarPlayerScript>(true).First(c => c.name == "CarDriveTaxi");
		car.transform.position = w.transform.position;
		car.gameObject.SetActive(true);
		car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 5); // 18 km/h: 15 damage
		Host.Step();
		// Moved 50 m on after the contact frame so the car cannot hit him a second time.
		car.transform.position += new Vector3(0, 0, 50);
		Host.Run(0.5f);
		// 100 minus 15 damage at 5 m/s.
		Assert.Equal(85, w.currentHealth);
		Assert.True(InState(w, "Slip"));
		Assert.False(w.GetComponent<BoxCollider>().enabled);
		Host.Run(3.6f);
		// 0.5 s plus 3.6 s after the hit, his hit box is back and he is standing, not dead.
		Assert.True(w.GetComponent<BoxCollider>().enabled);
		Assert.False(w.isDead);

		car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20); // 72 km/h: 100 damage
		car.transform.position = w.transform.position;
		Host.Step();
		car.transform.position += new Vector3(0, 0, 50);
		// 85 minus 100 at 20 m/s gives -15, yet death is only marked after the fall below.
		Assert.Equal(-15, w.currentHealth);
		Assert.False(w.isDead);
		Host.Run(4.1f);
		Assert.True(w.isDead);
		// Killing a pedestrian with a car gives two stars.
		Assert.Equal(2, PlayerScript._CurrentStar);
	}

	[Fact]
	public void BatGangsterWalksUpStrikesTakesDamageAndDiesForTheMission()
	{
		LoadCity(7);
		player.transform.position = new Vector3(-100, 0, 14);
		// Turning on the mission trigger is what releases the gangster.
		gc.missionBiteCollider.SetActive(true);
		Host.Step();
		WalkingGangsterScript g = Find<WalkingGangsterScript>("GangsterBat");
		float start = Distance(g);
		Host.Run(2);
		// After 2 s he must be at least 3 m closer.
		Assert.True(Distance(g) < start - 3);
		Assert.True(InState(g, "Run"));
		Host.Run(3.5f);
		Assert.True(InState(g, "BiteStrike"));
		// 100 minus 10 for one bat strike.
		Assert.Equal(90, PlayerScript.currentHealth); // one bat strike

		Punch(g, () => g.currentHealth < 100);
		// A single 35-point jab.
		Assert.Equal(65, g.currentHealth);
		Assert.False(g.isDead);
		Punch(g, () => g.isDead);
		Assert.True(g.isDead);
		// His death moves the mission on from waypoint 7 to 8.
		Assert.Equal(8, GameControllerScript._currentWayPoint);
		Assert.False(g.bite.activeSelf);
		player.transform.position = g.batForTake.transform.position;
		Host.Step();
		Assert.True(PlayerScript._IsGotBat);
		Host.Run(20);
		// 20 s later the body has been removed from the scene.
		Assert.False(g.gameObject.activeSelf);
	}

	[Fact]
	public void BandSetsItsWaypointWhenTheLastIsKilledAfterTheFirstBodyWasCleared()
	{
		LoadCity(31);
		gc.missionPistolSuperMarketCollider.SetActive(true);
		player.transform.position = new Vector3(150, 0, -50);
		Host.Step();
		WalkingGangsterScript first = Find<WalkingGangsterScript>("GangsterSuper1");
		WalkingGangsterScript second = Find<WalkingGangsterScript>("GangsterSuper2");
		Punch(first, () => first.isDead);
		// The player is taken away from the second gangster while the first body is cleared.
		player.transform.position = new Vector3(150, 0, 50);
		Host.Run(25);
		Assert.False(first.gameObject.activeSelf);
		// One dead gangster alone leaves the waypoint at 31.
		Assert.Equal(31, GameControllerScript._currentWayPoint);
		Punch(second, () => second.isDead);
		// Killing the last of the band moves it to 32.
		Assert.Equal(32, GameControllerScript._currentWayPoint);
	}

	[Fact]
	public void PistolGangsterShootsAndABatBlowKnocksHisPistolOut()
	{
		LoadCity(9);
		player.transform.position = new Vector3(-100, 0, -86);
		gc.missionPistolCollider.SetActive(true);
		Host.Run(1.2f);
		WalkingGangsterScript g = Find<WalkingGangsterScript>("GangsterPistol");
		// 100 minus one 20-point bullet within 1.2 s.
		Assert.Equal(80, PlayerScript.currentHealth);

		PlayerScript._IsGotBat = true;
		// With the bat owned, one press of the weapon switch selects state 1, the bat.
		ps.SetWeaponState(true);
		Assert.Equal(1, PlayerScript._WeaponState);
		// In the bat state the fire button swings the bat, so ShootPistol is the bat strike here.
		Strike(g, () => g.currentHealth < 100, ps.ShootPistol);
		Assert.Equal(30, g.currentHealth); // 35 x 2
		Assert.False(g.isHavePistol);
		Host.Run(1.5f);
		// Once knocked out, the pistol is hidden after 1.5 s.
		Assert.False(g.pistol.activeSelf);
	}

	[Fact]
	public void PoliceOfficerPatrolsHisLineWithTheGunAway()
	{
		LoadCity();
		PoliceWalkScript p = Find<PoliceWalkScript>("PoliceOfficer1");
		float far = -100;
		// 1000 frames, tracking the largest x, to see him reach the near end and turn back.
		for (int i = 0; i < 1000; i++) { Host.Step(); far = System.Math.Max(far, p.transform.position.x); }
		Assert.InRange(far, -33, -30); // the line runs from x -60 to -30
		Assert.InRange(p.transform.position.x, -50, -36);
		Assert.False(p.isReadyShoot || p.pistol.activeSelf);
		Assert.True(InState(p, "Walk"));

		// a car's officer has no line: not ready, he waits where he is with the gun away
		PoliceWalkScript q = ps.policeCarFirstAdditional.GetComponent<CarScript>().policeManInCar[0].GetComponent<PoliceWalkScript>();
		// Cleared before the object is switched on, so he starts not ready to shoot.
		q.isReadyShoot = false;
		q.gameObject.SetActive(true);
		Host.Run(1);
		// With no line he stays exactly on the spot where he was placed.
		Assert.Equal(new Vector3(-20, 0, -150), q.transform.position);
		Assert.False(q.pistol.activeSelf);
	}

	[Fact]
	public void ReadyOfficerShootsInRangeButNotThroughABuilding()
	{
		LoadCity();
		PoliceWalkScript p = Find<PoliceWalkScript>("PoliceOfficer1");
		p.bulletMag = null; // a unit given no magazine: the wall check is from the muzzle
		// Jabbed until isReadyShoot turns on.
		Punch(p, () => p.isReadyShoot); // a jab readies him
		Assert.True(p.pistol.activeSelf);
		// the house row (z 53..61) between them, 23 apart
		p.transform.position = new Vector3(0, 0, 74);
		p.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, -1)); // facing the player
		player.transform.position = new Vector3(0, 0, 51);
		Host.Run(4);
		// After 4 s the houses have blocked every shot and full health remains.
		Assert.Equal(100, PlayerScript.currentHealth);
		// He also stays on his own side of the row (z above 62).
		Assert.True(p.transform.position.z > 62);

		p.transform.position = new Vector3(0, 0, 100);
		// The same 23 m gap but with nothing between them.
		player.transform.position = new Vector3(0, 0, 77);
		Host.Run(2.5f);
		// 100 minus one 20-point bullet.
		Assert.Equal(80, PlayerScript.currentHealth);
		Assert.True(p.pistol.activeSelf);
	}

	[Fact]
	public void KilledOfficerDropsHisMagazineAndRaisesTheLevelToFive()
	{
		LoadCity();
		PoliceWalkScript p = Find<PoliceWalkScript>("PoliceOfficer1");
		player.transform.position = p.transform.position + new Vector3(0, 0, -3);
		Punch(p, () => p.isDead); // 50 health: two jabs
		Assert.True(p.isDead);
		Assert.Null(p.bulletMag.transform.parent); // left lying where he fell
		// At 3.5 s after his death the level is still 0; by 4.5 s it is 5.
		Host.Run(3.5f);
		Assert.Equal(0, PlayerScript._CurrentStar);
		Host.Run(1);
		Assert.Equal(5, PlayerScript._CurrentStar);
	}

	[Fact]
	public void PrisonerWavesAndWhenFreedOpensHisDoorRaisesTheLevelReadiesTheOfficersAndLeaves()
	{
		LoadCity(33);
		Vector3 door = CityScene.DoorPosition(34);
		// Stands 4 m short of the door for one frame, then steps on it, so entry is from outside.
		player.transform.position = door + new Vector3(0, 0, -4);
		Host.Step();
		player.transform.position = door;
		// 12 s covers the talk; it moves the waypoint from 33 to 34.
		Host.Run(12); // the talk in the police station
		PrisonFriendScript pf = Find<PrisonFriendScript>("Prisoner");
		PoliceWalkScript officer = Find<PoliceWalkScript>("StationOfficer");
		Assert.Equal(34, GameControllerScript._currentWayPoint);

		player.transform.position = pf.transform.position + new Vector3(-8, 0, -5);
		Host.Run(0.5f);
		// About 9.4 m away he waves to the player.
		Assert.True(InState(pf, "WaveHand"));

		player.transform.position = pf.transform.position + new Vector3(-0.5f, 0, 0);
		Host.Run(0.5f);
		// At half a metre he frees himself: the prison door disappears and he runs.
		Assert.False(pf.prisonDoor.activeSelf);
		Assert.True(InState(pf, "Run"));
		// The officer is readied only after a delay, checked again after 0.6 s.
		Assert.False(officer.isReadyShoot);
		Host.Run(0.6f);
		Assert.Equal(5, PlayerScript._CurrentStar);
		Assert.Equal(35, GameControllerScript._currentWayPoint);
		Assert.True(officer.isReadyShoot);
		player.transform.position += new Vector3(28, 0, 0); // out of the officer's range
		Host.Run(12);
		Assert.False(pf.gameObject.activeSelf); // at the end of his line
		// GetComponentsInChildren includes the line's root first, so Last is the final point in
		// hierarchy order; he must end within 2.5 m of it.
		Assert.InRange(Vector3.Distance(pf.lineList[0].GetComponentsInChildren<Transform>().Last().position, pf.transform.position), 0, 2.5f);
	}

	[Fact]
	public void HelicopterFliesAboveThePlayerHoversAndShootsEveryTwoSeconds()
	{
		LoadCity();
		HelicopterScript heli = ps.helicopter.GetComponent<HelicopterScript>();
		heli.transform.position = new Vector3(0, 30, -40);
		// Five stars sends the helicopter.
		PlayerScript._CurrentStar = 5;
		Host.Run(0.3f);
		Assert.True(heli.gameObject.activeSelf);
		int i = 0;
		while (!heli.shootFire.activeSelf && i++ < 500) Host.Step();
		Assert.InRange(Vector3.Distance(heli.transform.position, player.transform.position), 25, 30);
		Host.Run(0.15f);
		// 100 minus 25 for the first shot.
		Assert.Equal(75, PlayerScript.currentHealth);
		Host.Run(1.8f);
		// 1.95 s after the first shot, still no second one.
		Assert.Equal(75, PlayerScript.currentHealth);
		Host.Run(0.3f);
		// At 2.25 s the second shot has taken another 25.
		Assert.Equal(50, PlayerScript.currentHealth);
		Vector3 hover = heli.transform.position;
		Assert.True(hover.y > 10 && Vector3.Distance(hover, player.transform.position) < 25);
		Host.Run(1);
		// Once hovering, its position does not change at all over a second.
		Assert.Equal(hover, heli.transform.position);
	}

	[Fact]
	public void ZoneSwitchesItsGroupsOnWithItsNumberAndEscapePointsPoliceOnlyFromThreeStars()
	{
		LoadCity();
		ZoneEnterScript zone = Find<ZoneEnterScript>("Zone1");
		// Single throws unless exactly one group carries the PoliceCarZone tag.
		GameObject police = zone._list.Single(g => g.tag == "PoliceCarZone");
		WalkinPersonScript[] people = zone._list.SelectMany(g => g.GetComponentsInChildren<WalkinPersonScript>(true)).ToArray();
		Assert.Equal(3, people.Length);
		Assert.All(people, w => Assert.Equal(1, w._ZoneNumber));
		Assert.All(people, w => Assert.Equal(6, w.pointsForEscape.Length)); // the parent and five points
		// Without the true flag only active cars are found.
		Assert.All(zone._list.SelectMany(g => g.GetComponentsInChildren<CarScript>()), c => Assert.Equal(1, c._ZoneNumber));
		Assert.False(police.activeSelf);

		player.transform.position = new Vector3(300, 0, 0);
		Host.Step();
		// With the player at x 300, outside, every group stays off.
		Assert.All(zone._list, g => Assert.False(g.activeSelf));

		// a punch from just outside that reaches into the zone is not the player entering it
		player.transform.position = new Vector3(200.5f, 0, 0);
		player.transform.rotation = Quaternion.LookRotation(new Vector3(-1, 0, 0));
		ps.StartJabAnimation();
		Host.Run(1.1f);
		// A jab at x 200.5 facing -x reaches into the zone but does not switch it on.
		Assert.False(zone._list[0].activeSelf);

		// At three stars the zone's police car group is turned on along with the others when the
		// player enters.
		PlayerScript._CurrentStar = 3;
		player.transform.position = Vector3.zero;
		Host.Step();
		Assert.All(zone._list, g => Assert.True(g.activeSelf));
		Assert.Equal(1, ZoneEnterScript._ZonePlayerCurrentNumber);
		player.transform.position = new Vector3(300, 0, 0);
		Host.Step();
		Assert.True(police.activeSelf); // stays out while the level is 3+
		Assert.False(zone._list[0].activeSelf);
	}
}
