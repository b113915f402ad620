/*
 * These tests drive the viewer scene's GUI and the rig scene through the host. Press queues one
 * value for a control, keyed by its label or slider range, and steps a frame; Hold repeats Press
 * each frame, and 50 frames count as 1 s. Shown lists which of the four model clones exist, so the
 * tests can check that a load replaces the last one. The viewer tests cover category and model
 * cycling, turntable yaw, joystick camera flight and minimap drawing; the rig test checks which
 * animation component runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Model viewer and minimap in the viewer scene; animation test rig in the rig scene.</summary>
public class ViewerAndRigTests
{
	// CustomGUI.Joystick's slider keys for Demo's position and rotation sticks (x: horizontal, y: vertical).
	const string PosX = "-1..1@50,98", PosY = "1..-1@102,45", RotX = "-1..1@178,98", RotY = "1..-1@230,45";

	/// <summary>
	/// All scenes are registered before loading, since the scene is looked up by its Scenes id.
	/// </summary>
	static void LoadViewer()
	{
		Host.Reset();
		Scenes.RegisterAll();
		Host.LoadScene(Scenes.Viewer);
		Host.Step();
	}

	/// <summary>
	/// Buttons pass nothing and get true. Toggles and sliders pass their own value.
	/// </summary>
	static void Press(string key, object value = null)
	{
		Host.QueueGUI(key, value ?? true);
		Host.Step();
	}

	static void Hold(string key, float value, int frames)
	{
		// One queued value per frame, so 50 frames at 0.02 s is one second of input.
		for (int i = 0; i < frames; i++) Press(key, value);
	}

	/// <summary>
	/// Unity names each instantiated copy with a (Clone) suffix. Null results are dropped, so the
	/// array holds only what is present.
	/// </summary>
	static GameObject[] Shown() =>
		new[] { "Knight", "Dragon", "Valley", "Canyon" }.Select(n => GameObject.Find(n + "(Clone)")).Where(g => g != null).ToArray();

	static float Yaw(GameObject g) => g.transform.eulerAngles.y;

	[Fact]
	public void ViewerLoadsTheChosenModelAndTurnsItOnItsTurntable()
	{
		LoadViewer();
		// There are two categories: one press gives the Valley category and a second wraps to the
		// first, which starts at Knight.
		Press("Categories >");
		Press("Categories >"); // wraps back to the first category
		// The next model in the first category is Dragon. Its camera sits at (0, 3, −8) tilted 15
		// degrees down.
		Press("Models >");
		Press("Load Model");
		Host.Step();

		GameObject model = Assert.Single(Shown());
		Assert.Equal("Dragon(Clone)", model.name);
		Assert.Equal(new Vector3(0, 3, -8), Camera.main.transform.position);
		Assert.Equal(15, Camera.main.transform.eulerAngles.x, 2);

		// The turntable turns 30 degrees in one second by default.
		Press("Auto-rotate?", true);
		Host.Run(1);
		Assert.Equal(30, Yaw(model), 0);
	}

	[Fact]
	public void ViewerWithOneCategoryLoadsItsModel()
	{
		Host.Reset();
		Scenes.RegisterAll();
		Host.LoadScene(Scenes.Viewer);
		Demo demo = GameObject.Find("Demo").GetComponent<Demo>();
		// Keeping only the first category makes the next press wrap onto itself.
		demo.sceneCategories = demo.sceneCategories.Take(1).ToArray();
		Host.Step();
		// With one category, Next lands back on Knight, which still loads.
		Press("Categories >");
		Press("Load Model");
		Assert.Equal("Knight(Clone)", Assert.Single(Shown()).name);
	}

	[Fact]
	public void LoadingAnotherModelDestroysTheLastOne()
	{
		LoadViewer();
		// Previous from the first category wraps to the last one, Valley. Next model gives Canyon.
		Press("Categories <");
		Press("Load Model");
		Assert.Equal("Valley(Clone)", Assert.Single(Shown()).name);
		Press("Models >");
		Press("Load Model");
		Host.Step();
		Assert.Equal("Canyon(Clone)", Assert.Single(Shown()).name);
		// Canyon's camera is placed at (10, 30, −60).
		Assert.Equal(new Vector3(10, 30, -60), Camera.main.transform.position);
		// Loading again leaves exactly one Canyon clone.
		Press("Load Model");
		Host.Step();
		Assert.Equal("Canyon(Clone)", Assert.Single(Shown()).name);
	}

	[Fact]
	public void TurntableFollowsItsSpeedSliderPauseAndAngleSlider()
	{
		LoadViewer();
		Press("Categories >");
		Press("Categories >");
		Press("Load Model");
		Press("Auto-rotate?", true);
		GameObject knight = Assert.Single(Shown());

		// The speed slider at 90 makes the turntable turn 90 degrees per second.
		Press("10..100", 90f);
		float before = Yaw(knight);
		Host.Run(1);
		Assert.Equal(before + 90, Yaw(knight), 0);

		// Pause holds the yaw and Play resumes at the same rate.
		Press("Pause");
		before = Yaw(knight);
		Host.Run(1);
		Assert.Equal(before, Yaw(knight), 2);
		Press("Play");
		Host.Run(1);
		Assert.Equal(before + 90, Yaw(knight), 0);

		// With auto-rotate off, the angle slider sets the yaw directly to 45.
		Press("Auto-rotate?", false);
		Press("0..360", 45f);
		Host.Run(1);
		Assert.Equal(45, Yaw(knight), 2);
		Press("Auto-rotate?", true); // goes on from the slider's angle
		Host.Run(1);
		Assert.Equal(45 + 90, Yaw(knight), 0);
	}

	[Fact]
	public void JoystickModelFliesAndTurnsTheCamera()
	{
		LoadViewer();
		Press("Categories >");
		Press("Load Model");
		Host.Step();
		Transform cam = Camera.main.transform;
		GameObject valley = Assert.Single(Shown());

		Hold(PosY, 1, 50); // up 1 s at 15 m/s: forward along world Z
		Hold(PosX, 1, 50); // right 1 s
		Host.Step();
		// Starting from (0, 20, −50), 1 s at 15 m/s up and then right gives (15, 20, −35), with
		// height unchanged.
		Assert.Equal(15, cam.position.x, 1);
		Assert.Equal(20, cam.position.y, 3);
		Assert.Equal(-35, cam.position.z, 1);

		// The speed slider at 70 moves the camera 70 m in one second left, to x = −55.
		Press("10..70", 70f);
		Hold(PosX, -1, 50);
		Host.Step();
		Assert.Equal(15 - 70, cam.position.x, 1);

		Vector3 look = cam.forward;
		Hold(RotX, 1, 50); // right 1 s at 15 degrees/s
		Host.Step();
		Assert.Equal(15, cam.eulerAngles.y, 1);
		Assert.True(Vector3.Cross(look, cam.forward).y > 0, "pushing right turns the camera to the right");
		Hold(RotY, 1, 50);
		Host.Step();
		// Holding the other stick's vertical axis for 1 s pitches the camera to 35 degrees.
		Assert.Equal(35, cam.eulerAngles.x, 1);

		// At 150 degrees/s, one second left gives 15 − 150 = −135, which euler angles report as
		// 225.
		Press("10..150", 150f);
		Hold(RotX, -1, 50);
		Host.Step();
		Assert.Equal(15 - 150 + 360, cam.eulerAngles.y, 1);
		Assert.Equal(0, Yaw(valley), 3); // the turntable leaves landscapes alone
	}

	[Fact]
	public void MinimapDrawsItsTextureOnRepaint()
	{
		LoadViewer();
		Host.Step();
		// After a repaint frame, the last texture drawn is the minimap's.
		Assert.Same(GameObject.Find("Minimap").GetComponent<GUIManager>().MiniMapTexture, Graphics.lastDrawn);
	}

	[Fact]
	public void DevelopRigSwitchesToTheAnimatorWalksWithThePistolAndStopsThePlayerScript()
	{
		// The rig scene is loaded, then stepped once after the rig's components are fetched.
		Host.Reset();
		Scenes.RegisterAll();
		Host.LoadScene(Scenes.Rig);
		GameObject rig = GameObject.Find("PlayerDevelop");
		Animator animator = rig.GetComponent<Animator>();
		Host.Step();

		// In the rig, the Animator runs the WalkPistol state while the legacy Animation and the
		// PlayerScript below it are disabled.
		Assert.True(animator.enabled);
		Assert.False(rig.GetComponent<Animation>().enabled);
		Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("WalkPistol"));
		Assert.False(rig.GetComponentInChildren<PlayerScript>().enabled);
		Host.Run(1);
	}
}
