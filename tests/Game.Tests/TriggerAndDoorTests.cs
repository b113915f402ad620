/*
 * Each test builds a scene, places objects and steps the host frame by frame, then checks what the
 * game scripts switched on or turned. The two trigger tests build a tiny scene through a callback:
 * a box zone carrying ColliderScript, plus a mover that enters and leaves it, with checks on the
 * zone's target and listed objects. The door test loads the full city and times the door's open
 * and close calls against its local rotation. Every test first resets the host, so objects from
 * earlier tests do not carry over.
 */
using UnityEngine;
using Xunit;

/// <summary>Mission triggers in small scenes built with the example's SceneKit; the swinging door of the city scene.</summary>
public class TriggerAndDoorTests
{
	/// <summary>
	/// The build lambda is registered as scene 0 and loaded. Callers read the locals that lambda
	/// assigns as soon as this returns, so the lambda must have run by then. The closing Step gives
	/// the scene one frame to run before any test moves an object.
	/// </summary>
	static void Load(System.Action build)
	{
		Host.Reset();
		Host.RegisterScene(0, build);
		Host.LoadScene(0);
		Host.Step();
	}

	[Fact]
	public void MissionTriggerSwitchesItsObjectsOnOncePerEntryAndOffOnExit()
	{
		// These are assigned inside the build lambda and stay null until the scene loads.
		GameObject player = null, target = null, listed = null;
		ColliderScript trigger = null;
		Load(() => {
			target = SceneKit.Obj("MissionCar", null, new Vector3(50, 0, 0));
			target.SetActive(false);
			listed = SceneKit.Obj("Gangster", null, new Vector3(60, 0, 0));
			listed.SetActive(false);
			GameObject zone = SceneKit.Obj("MissionCollider", null, new Vector3(0, 0, 10));
			// The zone is centred at z = 10 with a 4 m box, so it spans z 8 to 12. The player's 1
			// m box at the origin is outside it, and at (0, 0, 10) it is fully inside. The zone's
			// box gets the extra true flag; the movers' boxes do not.
			SceneKit.Box(zone, new Vector3(4, 4, 4), true);
			trigger = SceneKit.Add<ColliderScript>(zone);
			trigger.objectStart = target;
			trigger.objectListStart = new[] { listed };
			trigger.canBeDisenabled = true;
			// Only this mover has the name MainPlayer and the Player tag. The pedestrian in the
			// next test has neither and never sets the trigger off.
			player = SceneKit.Tagged(SceneKit.Obj("MainPlayer", null, Vector3.zero), "Player");
			SceneKit.Box(player, Vector3.one);
		});

		// A single frame inside the zone is enough to switch both the target and the listed object
		// on.
		player.transform.position = new Vector3(0, 0, 10);
		Host.Step();
		Assert.True(target.activeSelf);
		Assert.True(listed.activeSelf);

		// Leaving while canBeDisenabled is true switches both objects off again.
		player.transform.position = Vector3.zero;
		Host.Step();
		Assert.False(target.activeSelf);
		Assert.False(listed.activeSelf);

		// With canBeDisenabled false, a fresh entry switches the target on again and the exit that
		// follows leaves it on.
		trigger.canBeDisenabled = false;
		player.transform.position = new Vector3(0, 0, 10);
		Host.Step();
		player.transform.position = Vector3.zero;
		Host.Step();
		Assert.True(target.activeSelf);
	}

	[Fact]
	public void MissionTriggerIgnoresOthersThanThePlayer()
	{
		GameObject walker = null, target = null;
		Load(() => {
			target = SceneKit.Obj("MissionCar", null, new Vector3(50, 0, 0));
			target.SetActive(false);
			GameObject zone = SceneKit.Obj("MissionCollider", null, new Vector3(0, 0, 10));
			SceneKit.Box(zone, new Vector3(4, 4, 4), true);
			SceneKit.Add<ColliderScript>(zone).objectStart = target;
			walker = SceneKit.Obj("Pedestrian", null, Vector3.zero);
			SceneKit.Box(walker, Vector3.one);
		});
		// The pedestrian stands fully inside the zone, yet the target stays inactive.
		walker.transform.position = new Vector3(0, 0, 10);
		Host.Step();
		Assert.False(target.activeSelf);
	}

	[Fact]
	public void DoorSwingsOpenToSixtyDegreesAndClosesBackToZero()
	{
		// Unlike the trigger tests, this one needs the whole city and its game controller, which
		// holds the door under its city object.
		NewRun.Reset();
		NewRun.Play(Scenes.City);
		DoorOpenCloseScript door = NewRun.gc.city.GetComponentInChildren<DoorOpenCloseScript>();

		door.OpenDoor();
		Host.Step();
		// The open pose (270, 0, 60) and the closed pose (270, 0, 0) are 60 degrees apart. After
		// one frame the angle that remains is strictly between 1 and 60, so the door swings over
		// several frames rather than snapping.
		float first = Quaternion.Angle(door.transform.localRotation, Quaternion.Euler(270, 0, 60));
		Assert.True(first > 1 && first < 60);
		Host.Run(5);
		Assert.Equal(0, Quaternion.Angle(door.transform.localRotation, Quaternion.Euler(270, 0, 60)));

		door.CloseDoor();
		Host.Run(5);
		Assert.Equal(0, Quaternion.Angle(door.transform.localRotation, Quaternion.Euler(270, 0, 0)));

		// Open and close are also tried in quick succession, 0.1 s apart.
		door.OpenDoor();
		Host.Run(0.1f);
		door.CloseDoor(); // while it still opens: the close takes over
		Host.Run(5);
		Assert.Equal(0, Quaternion.Angle(door.transform.localRotation, Quaternion.Euler(270, 0, 0)));
		// Once the close has finished, the static door status reads closed.
		Assert.False(DoorOpenCloseScript.doorStatus);
	}
}
