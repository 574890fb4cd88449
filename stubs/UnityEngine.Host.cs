// Stand-in for the Unity engine's device side (UnityEngine.Input, Screen, Time, Application, Debug,
// iPhoneSettings, AndroidJavaObject and their enums). There is no device: the host (the example or a test)
// sets the input, the screen and the network for each frame, and reads what the game asked of the application.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum iPhoneGeneration { Unknown, iPhone, iPhone3G, iPhone3GS, iPodTouch1Gen, iPodTouch2Gen, iPodTouch3Gen, iPad1Gen, iPhone4, iPodTouch4Gen }

	/// <summary>Unity's key codes, with Unity's numbers, for the keys a host can press.</summary>
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		RightShift = 303, LeftShift = 304, Menu = 319,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
		JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
		public int tapCount;
	}

	/// <summary>Input as the host sets it for the coming frame; "down" means held now and not in the frame before.</summary>
	public static class Input
	{
		static readonly List<Touch> touch_list = new List<Touch>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keys_before = new HashSet<KeyCode>();
		static readonly bool[] mouse = new bool[3], mouse_before = new bool[3];
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static DeviceOrientation deviceOrientation = DeviceOrientation.LandscapeLeft;

		public static int touchCount { get { return touch_list.Count; } }
		public static Touch[] touches { get { return touch_list.ToArray(); } }
		public static Touch GetTouch(int index) { return touch_list[index]; }

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !keys_before.Contains(key); }
		public static bool GetMouseButton(int button) { return mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return mouse[button] && !mouse_before[button]; }
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
		public static float GetAxisRaw(string name) { return GetAxis(name); }

		// The host's side.
		public static void AddTouch(Touch touch) { touch_list.Add(touch); }
		public static void SetKey(KeyCode key, bool held) { if (held) keys.Add(key); else keys.Remove(key); }
		public static void SetMouseButton(int button, bool held) { mouse[button] = held; }
		public static void SetAxis(string name, float value) { axes[name] = value; }

		/// <summary>Ends a frame: touches last one frame, held keys and buttons become the frame before.</summary>
		internal static void EndFrame()
		{
			touch_list.Clear();
			keys_before.Clear();
			keys_before.UnionWith(keys);
			Array.Copy(mouse, mouse_before, mouse.Length);
		}

		internal static void Reset()
		{
			EndFrame();
			keys.Clear();
			keys_before.Clear();
			Array.Clear(mouse, 0, mouse.Length);
			Array.Clear(mouse_before, 0, mouse.Length);
			axes.Clear();
			mousePosition = acceleration = Vector3.zero;
			deviceOrientation = DeviceOrientation.LandscapeLeft;
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	}

	/// <summary>Game time: advanced by the frame driver, never by the wall clock.</summary>
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			deltaTime = dt;
			time += dt;
			realtimeSinceStartup += dt;
			frameCount++;
		}

		internal static void Reset() { deltaTime = time = realtimeSinceStartup = 0f; frameCount = 0; }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string persistentDataPath = "save";
		public static string loadedLevelName = "";

		/// <summary>Set by LoadLevel and Quit for the host; the frame driver loads the level on the next frame.</summary>
		public static string requested_level;
		public static bool quit_requested;

		public static void LoadLevel(string name) { requested_level = name; }
		public static void Quit() { quit_requested = true; Debug.Log("[Application] Quit"); }

		internal static void Reset()
		{
			requested_level = null;
			quit_requested = false;
			loadedLevelName = "";
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}
	}

	/// <summary>A development build: every line goes to standard output.</summary>
	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	/// <summary>Not an iPhone: the game rates an unlisted device as the most powerful.</summary>
	public static class iPhoneSettings
	{
		public static iPhoneGeneration generation { get { return iPhoneGeneration.Unknown; } }
	}

	/// <summary>
	/// No Android device here: a Java object reads the fields the host put in `fields` (by name) and every call
	/// returns another such object, so the game reads a device configuration only when the host sets one.
	/// </summary>
	public class AndroidJavaObject : IDisposable
	{
		public static readonly Dictionary<string, object> fields = new Dictionary<string, object>();

		public AndroidJavaObject(string className, params object[] args) { }

		public T Get<T>(string fieldName) { return fields.TryGetValue(fieldName, out object v) ? (T)v : default(T); }

		public T Call<T>(string methodName, params object[] args)
		{
			if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)))
				return (T)(object)new AndroidJavaObject(methodName);
			return Get<T>(methodName);
		}

		public void Call(string methodName, params object[] args) { }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName) { return Call<T>(fieldName); }
	}
}
