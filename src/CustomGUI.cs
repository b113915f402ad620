using UnityEngine;

/// <summary>
/// Small IMGUI controls for the model viewer, drawn with GUI calls inside the current window.
/// The style argument is accepted for the callers' signature; the controls draw with the skin.
/// </summary>
public static class CustomGUI
{
	/// <summary>
	/// A label showing the current option and two buttons, label + " &lt;" and label + " &gt;",
	/// that step through the options and wrap around. True in the frame either button was pressed.
	/// </summary>
	public static bool Slider (Rect rect, string[] options, ref string current, string label, GUIStyle style)
	{
		float half = rect.height / 2;
		GUI.Label (new Rect (rect.x, rect.y, rect.width, half), label + ": " + current);

		if (options == null || options.Length == 0) {
			return false;
		}

		int index = System.Array.IndexOf (options, current);
		int next = -1;
		if (GUI.Button (new Rect (rect.x, rect.y + half, rect.width / 2, half), label + " <")) {
			// An unknown current value steps to the last option.
			next = index < 0 ? options.Length - 1 : (index + options.Length - 1) % options.Length;
		}
		if (GUI.Button (new Rect (rect.x + rect.width / 2, rect.y + half, rect.width / 2, half), label + " >")) {
			next = (index + 1) % options.Length;
		}

		if (next < 0) {
			return false;
		}

		current = options [next];
		return true;
	}

	/// <summary>
	/// A box titled with the label holding a horizontal (x) and a vertical (y, top is +1) slider in
	/// -1..1 that spring back to the centre every frame. The axis is the stick scaled by
	/// speed * Time.deltaTime, so speed is units per second. True while the stick is off centre.
	/// </summary>
	public static bool Joystick (Rect rect, float speed, out Vector2 axis, string label, GUIStyle style)
	{
		GUI.Box (rect, label);

		float x = GUI.HorizontalSlider (new Rect (rect.x, rect.y + rect.height - 20, rect.width - 20, 20), 0f, -1f, 1f);
		float y = GUI.VerticalSlider (new Rect (rect.x + rect.width - 20, rect.y + 20, 20, rect.height - 40), 0f, 1f, -1f);

		axis = new Vector2 (Mathf.Clamp (x, -1f, 1f), Mathf.Clamp (y, -1f, 1f)) * speed * Time.deltaTime;
		return x != 0 || y != 0;
	}
}
