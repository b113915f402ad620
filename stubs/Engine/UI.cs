// Stand-in for the engine's UI, IMGUI, input, screen, application and scene manager (UnityEngine,
// UnityEngine.UI, UnityEngine.SceneManagement, UnityEngine.Events, UnityEngine.SocialPlatforms). UI components keep
// their values; IMGUI controls return what the host queued for them, else their value unchanged.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(1280, 720);
		public Vector2 anchoredPosition { get; set; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 in this stub whatever the host does, while Unity reports the size
		/// of the current window or screen.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
	}

	public static class Application
	{
		public static string persistentDataPath => Host.PersistentDataPath;
		public static void Quit() => Host.Quit();
	}

	public enum KeyCode { None, Q = 113, LeftShift = 304 }

	public static class Input
	{
		public static float GetAxis(string name) => Host.axes.TryGetValue(name, out var v) ? v : 0;
		public static bool GetButton(string name) => Host.buttons.TryGetValue(name, out var v) && v;
		public static bool GetButtonDown(string name) => GetButton(name) && !(Host.buttonsBefore.TryGetValue(name, out var b) && b);
		public static bool GetButtonUp(string name) => !GetButton(name) && Host.buttonsBefore.TryGetValue(name, out var b) && b;
		public static bool GetKey(KeyCode key) => Host.keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key) && !Host.keysBefore.Contains(key);
	}

	public enum CursorLockMode { None, Locked, Confined }
	public static class Cursor
	{
		public static CursorLockMode lockState { get; set; }
		public static bool visible { get; set; } = true;
	}

	public enum EventType { MouseDown, MouseUp, Repaint = 7, Layout = 8 }
	public class Event
	{
		public EventType type { get; internal set; } = EventType.Repaint;
		/// <summary>
		/// One shared event that stays a Repaint unless internal code changes it, while Unity
		/// points current at each event as it is being processed.
		/// </summary>
		public static Event current { get; } = new Event();
	}

	public class GUIStyle { }
	public sealed class GUILayoutOption { }

	public static class GUI
	{
		public delegate void WindowFunction(int id);
		internal static void BeginFrame() { }
		public static void Label(Rect position, string text) { }
		public static void Box(Rect position, string text) { }
		public static bool Button(Rect position, string text) => Host.TakeGUI(text, false);
		public static float HorizontalSlider(Rect position, float value, float left, float right) => Host.TakeGUI(FormattableString.Invariant($"{left}..{right}@{position.x},{position.y}"), value);
		public static float VerticalSlider(Rect position, float value, float top, float bottom) => Host.TakeGUI(FormattableString.Invariant($"{top}..{bottom}@{position.x},{position.y}"), value);
		/// <summary>
		/// Calls the window function once, straight away, and hands the rect back unchanged, while
		/// Unity runs the function during its own GUI event passes.
		/// </summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { func(id); return clientRect; }
	}

	public static class GUILayout
	{
		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options) { func(id); return screenRect; }
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static bool Button(string text, params GUILayoutOption[] options) => Host.TakeGUI(text, false);
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) => Host.TakeGUI(text, value);
		public static float HorizontalSlider(float value, float left, float right, params GUILayoutOption[] options) => Host.TakeGUI(FormattableString.Invariant($"{left}..{right}"), value);
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void FlexibleSpace() { }
		public static GUILayoutOption Width(float width) => new GUILayoutOption();
		public static GUILayoutOption Height(float height) => new GUILayoutOption();
	}

	public static class Graphics
	{
		/// <summary>The last texture drawn, for the host to read; nothing is drawn.</summary>
		public static Texture lastDrawn;
		public static void DrawTexture(Rect screenRect, Texture texture, Material mat) => lastDrawn = texture;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public RectTransform rectTransform => GetComponent<RectTransform>();
	}
	public class Text : Graphic { public string text { get; set; } = ""; }
	public class Image : Graphic
	{
		public float fillAmount { get; set; } = 1;
		public Sprite sprite { get; set; }
	}
	public class Slider : Behaviour
	{
		public float minValue { get; set; }
		public float maxValue { get; set; } = 1;
		float _value;
		public float value { get => _value; set => _value = Mathf.Clamp(value, minValue, maxValue); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { public int buildIndex { get; internal set; } }
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) => Host.RequestScene(sceneBuildIndex);
		public static Scene GetActiveScene() => new Scene { buildIndex = Host.sceneIndex };
	}
}

namespace UnityEngine.Events { public delegate void UnityAction(); }
namespace UnityEngine.SocialPlatforms { public interface ISocialPlatform { } }
