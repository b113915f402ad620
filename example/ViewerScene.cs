using System;
using System.Linq;
using UnityEngine;
using static SceneKit;

/// <summary>
/// The model viewer scene: a camera, the Demo component with two categories of blank models
/// (turntable models that rotate, landscapes the camera flies over by joystick) and the minimap.
/// </summary>
public static class ViewerScene
{
	public const int BuildIndex = 3;

	// Keys of CustomGUI.Joystick's sliders for Demo's two joysticks (x: horizontal, y: vertical).
	const string PosX = "-1..1@50,98", PosY = "1..-1@102,45", RotX = "-1..1@178,98", RotY = "1..-1@230,45";

	public static void Build()
	{
		Tagged(Obj("Main Camera", null, new Vector3(0, 1, -10), typeof(Camera)), "MainCamera");

		// The models are assets: they wait under an inactive root and only their copies show.
		Transform models = Obj("Models", null).transform;
		models.gameObject.SetActive(false);
		Func<string, GameObject> model = n => Obj(n, models, Vector3.zero, typeof(MeshRenderer));

		Demo demo = Add<Demo>(Obj("Demo", null));
		demo.sceneCategories = new[] {
			new SceneCategory("Statues", new[] {
				new SceneModel("Knight", model("Knight"), new Vector3(0, 1.5f, -4), new Vector3(10, 0, 0), MovementType.Automatic),
				new SceneModel("Dragon", model("Dragon"), new Vector3(0, 3, -8), new Vector3(15, 0, 0), MovementType.Automatic)
			}),
			new SceneCategory("Landscapes", new[] {
				new SceneModel("Valley", model("Valley"), new Vector3(0, 20, -50), new Vector3(20, 0, 0), MovementType.Joystick),
				new SceneModel("Canyon", model("Canyon"), new Vector3(10, 30, -60), new Vector3(25, 10, 0), MovementType.Joystick)
			})
		};

		GUIManager minimap = Add<GUIManager>(Obj("Minimap", null));
		minimap.MiniMapTexture = new RenderTexture { name = "MiniMapTexture" };
		minimap.MiniMapMaterial = new Material { name = "MiniMapMaterial" };
	}

	public static void Play()
	{
		if (GameObject.Find("Demo") == null) Host.LoadScene(BuildIndex);
		float start = Time.time;
		Func<string> t = () => (Time.time - start).ToString("F2").PadLeft(5) + "s ";
		Host.Step();
		Console.WriteLine(t() + "minimap draws " + (Graphics.lastDrawn != null ? Graphics.lastDrawn.name : "nothing"));

		// Categories: the first press moves to the second category, the second wraps back to the first.
		Press("Categories >", t);
		Press("Categories >", t);
		Press("Models >", t);
		Press("Load Model", t);
		Print("loaded", t);

		Press("Auto-rotate?", t, true);
		Host.Run(3f);
		Print("auto-rotating 3 s at 30/s", t);
		Host.QueueGUI("10..100", 90f);
		Host.Run(1f);
		Print("1 s at 90/s", t);
		Press("Pause", t);
		Host.Run(1f);
		Print("paused 1 s", t);
		Press("Play", t);
		Press("Auto-rotate?", t, false);
		Host.QueueGUI("0..360", 45f);
		Host.Step();
		Host.Step();
		Print("angle slider at 45", t);

		// The landscapes: the joysticks fly the camera (15 m/s) and turn it (15 degrees/s).
		Press("Categories <", t);
		Press("Models <", t);
		Press("Load Model", t);
		Print("loaded", t);
		Stick(PosY, 1f, 50);
		Print("position stick up 1 s", t);
		Stick(PosX, -0.5f, 100);
		Print("position stick half left 2 s", t);
		Host.QueueGUI("10..70", 70f);
		Stick(PosY, -1f, 25);
		Print("at 70 m/s, stick down 0.5 s", t);
		Stick(RotX, 1f, 100);
		Print("rotation stick right 2 s", t);
		Stick(RotY, 1f, 50);
		Print("rotation stick up 1 s", t);

		Host.Run(Math.Max(0.5f, 20f - (Time.time - start)));
		Print("end", t);
	}

	static void Press(string key, Func<string> t, object value = null)
	{
		Host.QueueGUI(key, value ?? true);
		Host.Step();
		Console.WriteLine(t() + "pressed \"" + key + "\"" + (value != null ? " -> " + value : ""));
	}

	/// <summary>Holds a joystick slider at value for the given frames.</summary>
	static void Stick(string key, float value, int frames)
	{
		for (int i = 0; i < frames; i++) {
			Host.QueueGUI(key, value);
			Host.Step();
		}
	}

	static void Print(string what, Func<string> t)
	{
		GameObject shown = Demo.me.sceneCategories.SelectMany(c => c.Models).Select(m => GameObject.Find(m.Name + "(Clone)")).FirstOrDefault(g => g != null);
		Transform cam = Camera.main.transform;
		Console.WriteLine(t() + what + ": model " + (shown != null ? shown.name + " rotation " + shown.transform.eulerAngles : "none")
			+ ", camera at " + cam.position + " rotation " + cam.eulerAngles);
	}
}

/// <summary>
/// The animation test rig scene: a model set up for the legacy Animation (its Animator off) with
/// PlayerDevelopScript, and the player under it.
/// </summary>
public static class RigScene
{
	public static void Build()
	{
		GameObject rig = Obj("PlayerDevelop", null, Vector3.zero, typeof(Animator), typeof(Animation), typeof(PlayerDevelopScript));
		rig.GetComponent<Animator>().enabled = false;
		Add<PlayerScript>(Obj("Player", rig.transform));
	}

	public static void Play()
	{
		Host.Run(1f);
		GameObject rig = GameObject.Find("PlayerDevelop");
		Animator animator = rig.GetComponent<Animator>();
		Console.WriteLine($"animator on {animator.enabled}, state WalkPistol {animator.GetCurrentAnimatorStateInfo(0).IsName("WalkPistol")}, " +
			$"legacy animation on {rig.GetComponent<Animation>().enabled}, child PlayerScript enabled {rig.GetComponentInChildren<PlayerScript>().enabled}");
	}
}
