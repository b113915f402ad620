/*
 * Runs a model viewer in which the user picks a category and then a model from the
 * inspector-filled sceneCategories, and a Load Model button spawns that model's prefab in place of
 * the previous one. The choice is staged in tempModel and becomes curModel only on load, so moving
 * the sliders never disturbs the model on show. Each frame Update pins the main camera to
 * curModel's stored pose and, for automatic models, turns the instance about Y by modelAngle. For
 * joystick models the window's sticks edit the camera pose stored on the SceneModel itself.
 */
using UnityEngine;
using System.Linq;

public class Demo : MonoBehaviour
{
	public static Demo me;

	public SceneCategory[] sceneCategories;
	/// <summary>
	/// Category names in sceneCategories order, used as the category slider's options; Start makes
	/// the first one current.
	/// </summary>
	private string[] categories;
	private string curCategory;
	private SceneModel curModel;
	/// <summary>
	/// Model chosen in the sliders but not yet shown; Load Model copies it into curModel.
	/// </summary>
	private SceneModel tempModel;

	[HideInInspector]
	public string[] modelNames;
	private string curModelName;
	/// <summary>
	/// Spawned copy of curModel.Obj, destroyed before the next load so one viewer instance replaces
	/// the last.
	/// </summary>
	private GameObject lastModel;

	/// <summary>
	/// Y angle in degrees applied to lastModel, driven by auto-rotation in Update or by the angle
	/// slider.
	/// </summary>
	private float modelAngle;
	private bool autoRotate;
	private bool pauseAnimation;

	private float angleDelta = 30;
	
	/// <summary>
	/// Set in Start from Screen.height, which the engine refuses to give to a field initialiser.
	/// </summary>
	private Rect windowDemoRect;

	private float posDelta = 15;
	private float posRot = 15;

	// Use this for initialization
	void Start ()
	{
		me = this;
		windowDemoRect = new Rect (5, Screen.height / 2 - 300, 400, 500);
		categories = sceneCategories.Select (x => x.Name).ToArray ();
		curCategory = categories [0];
	}

	// Update is called once per frame
	void Update ()
	{
		if (curModel != null) {
			Camera.main.transform.position = curModel.camPos;
			Camera.main.transform.rotation = Quaternion.Euler (curModel.camRot);

			if (curModel.movType == MovementType.Automatic) {
				if (autoRotate && !pauseAnimation) {
					// Scaled by frame time, so at 30 degrees per second a 0.5 s frame adds 15
					// degrees; reaching 360 restarts it at 0, keeping it within the slider's 0–360
					// range.
					modelAngle += angleDelta * Time.deltaTime;
					if (modelAngle >= 360) {
						modelAngle = 0;
					}
				}

				// Applied even while auto-rotation is off or paused, which is how the angle slider
				// in DemoWindow takes effect.
				lastModel.transform.rotation = Quaternion.Euler (new Vector3 (0, modelAngle, 0));
			}
		}
	}

	void OnGUI ()
	{
		// GUILayout.Window returns the possibly dragged rectangle, so storing it back keeps the
		// window where the user moved it.
		windowDemoRect = GUILayout.Window (0, windowDemoRect, DemoWindow, "Demo Window");
	}

	/// <summary>
	/// True once a chosen category has produced model names; until then the model slider is not
	/// drawn.
	/// </summary>
	private bool readyModels { get { return modelNames != null && modelNames.Length > 0; } }

	private void DemoWindow (int windowID)
	{
		GUILayout.Label (string.Empty);

		// When the category slider reports a change, the model list is rebuilt from that category
		// and its first model becomes both the selection and the staged model.
		if (CustomGUI.Slider (new Rect (50, 20, 200, 45), categories, ref curCategory, "Categories", null)) {
			modelNames = sceneCategories.FirstOrDefault (x => x.Name == curCategory).Models.Select (x => x.Name).ToArray ();
			curModelName = modelNames [0];
			tempModel = sceneCategories.FirstOrDefault (x => x.Name == curCategory).Models.FirstOrDefault (x => x.Name == curModelName);
		}
		
		if (readyModels) {
			// A model change only restages tempModel by name within the current category; curModel
			// stays until Load Model is pressed.
			if (CustomGUI.Slider (new Rect (50, 65, 200, 45), modelNames, ref curModelName, "Models", null)) {
				tempModel = sceneCategories.FirstOrDefault (x => x.Name == curCategory).Models.FirstOrDefault (x => x.Name == curModelName);
			}
		}

		if (tempModel != null) {
			GUILayout.BeginArea (new Rect (0, 115, 300, 285));
			GUILayout.BeginHorizontal ();
			GUILayout.FlexibleSpace ();
			// modelAngle is kept across loads, so a new model starts at the previous angle.
			if (GUILayout.Button ("Load Model")) {
				curModel = tempModel;
				LoadModel ();
			}

			GUILayout.FlexibleSpace ();
			GUILayout.EndHorizontal ();

			if (curModel != null) {
				if (curModel.movType == MovementType.Automatic) {
					GUILayout.BeginHorizontal ();
					GUILayout.FlexibleSpace ();
					autoRotate = GUILayout.Toggle (autoRotate, "Auto-rotate?");
					GUILayout.FlexibleSpace ();
					GUILayout.EndHorizontal ();

					if (!autoRotate) {
						GUILayout.BeginHorizontal ();
						GUILayout.FlexibleSpace ();
						GUILayout.BeginVertical ();
						GUILayout.Label ("Angle: " + modelAngle.ToString ("F2") + "º", GUILayout.Width (200));
						modelAngle = GUILayout.HorizontalSlider (modelAngle, 0, 360, GUILayout.Width (200));
						GUILayout.EndVertical ();
						GUILayout.FlexibleSpace ();
						GUILayout.EndHorizontal ();
					} else {
						GUILayout.BeginHorizontal ();
						GUILayout.FlexibleSpace ();
						GUILayout.BeginVertical ();
						GUILayout.Label ("Rotation velocity: " + angleDelta.ToString ("F2") + " degrees/sec", GUILayout.Width (200));
						angleDelta = GUILayout.HorizontalSlider (angleDelta, 10, 100, GUILayout.Width (200));
						GUILayout.EndVertical ();
						GUILayout.FlexibleSpace ();
						GUILayout.EndHorizontal ();

						GUILayout.BeginHorizontal ();
						GUILayout.FlexibleSpace ();
						if (GUILayout.Button (pauseAnimation ? "Play" : "Pause", GUILayout.Width (100), GUILayout.Height (25))) {
							pauseAnimation = !pauseAnimation;
						}
						GUILayout.FlexibleSpace ();
						GUILayout.EndHorizontal ();
					}
				} else if (curModel.movType == MovementType.Joystick) {
					var curAxis = new Vector2 ();

					if (CustomGUI.Joystick (new Rect (50, 25, 72, 93), posDelta, out curAxis, "Position", null)) {
						// Moves the stored camera position on the X–Z plane; because SceneModel is
						// a class, this edits the entry in sceneCategories, so the moved pose
						// survives reloading the model.
						curModel.camPos += new Vector3 (curAxis.x, 0, curAxis.y);
					}
					
					GUILayout.FlexibleSpace ();
					
					if (CustomGUI.Joystick (new Rect (178, 25, 72, 93), posRot, out curAxis, "Rotation", null)) {
						// Vertical stick input pitches and horizontal input yaws, so pushing
						// right turns right.
						curModel.camRot += new Vector3 (curAxis.y, curAxis.x);
					}
					
					GUILayout.BeginArea (new Rect (50, 128, 200, 100));
					GUILayout.BeginHorizontal ();
					GUILayout.FlexibleSpace ();
					GUILayout.BeginVertical ();

					GUILayout.Label ("Movement vel.: " + posDelta.ToString ("F2") + " m/sec", GUILayout.Width (200));
					posDelta = GUILayout.HorizontalSlider (posDelta, 10, 70, GUILayout.Width (200));
					
					GUILayout.Label ("Rotation vel.: " + posRot.ToString ("F2") + " degrees/sec", GUILayout.Width (200));
					posRot = GUILayout.HorizontalSlider (posRot, 10, 150, GUILayout.Width (200));

					GUILayout.EndVertical ();
					GUILayout.FlexibleSpace ();
					GUILayout.EndHorizontal ();
					GUILayout.EndArea ();
				}
			}
			
			GUILayout.EndArea ();
		}
	}

	/// <summary>
	/// Reads curModel, so it must be set before the call.
	/// </summary>
	private void LoadModel ()
	{
		if (lastModel != null) {
			Destroy (lastModel);
		}

		lastModel = Instantiate (curModel.Obj);
	}
}

[System.Serializable]
public class SceneCategory
{
	public string Name;
	public SceneModel[] Models;

	public SceneCategory (string n, SceneModel[] ms)
	{
		Name = n;
		Models = ms;
	}
}

[System.Serializable]
public class SceneModel
{
	public string Name;
	public GameObject Obj;
	public Vector3 camPos;
	public Vector3 camRot;
	public MovementType movType;

	public SceneModel (string n, GameObject o, Vector3 cp, Vector3 cr, MovementType mt)
	{
		Name = n;
		Obj = o;
		camPos = cp;
		camRot = cr;
		movType = mt;
	}
}
