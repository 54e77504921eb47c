// Stand-in for the Unity engine (UnityEngine): time, input, screen, application, random
// numbers, maths and the plain asset and component types the scripts name. No drawing or sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Fixed at a sixtieth of a second, unlike Unity, where it is measured each frame.
		/// </summary>
		public static float unscaledDeltaTime = 1f / 60;
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { Z }

	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		public static Vector3 mousePosition;

		/// <summary>The host presses a key; GetKeyDown sees it during the next frame.</summary>
		public static void Press(KeyCode key) { pressed.Add(key); }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		internal static void EndFrame() { pressed.Clear(); }
	}

	public static class Screen
	{
		/// <summary>
		/// Always 1920 unless the host sets it, unlike Unity, where it is the read-only width of
		/// the actual screen.
		/// </summary>
		public static int width = 1920;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static bool isPlaying { get { return true; } }
		public static bool quitting;

		public static NetworkReachability internetReachability
		{
			get { return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}

		public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		/// <summary>
		/// Only logs and sets quitting, unlike Unity, where Quit ends the player.
		/// </summary>
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			quitting = true;
		}
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random();
		/// <summary>The int overload excludes max, as Unity's does.</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static int RandomRange(int min, int max) { return Range(min, max); }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class Material : Object { }
	public class Sprite : Object { }
	public class Texture2D : Object { }
	public class TextAsset : Object { public string text; }
	public class Camera : Behaviour { }
	public class AudioSource : Behaviour { }
	public class AudioListener : Behaviour { }

	public class Renderer : Component
	{
		Material[] mats = new Material[1];
		/// <summary>
		/// Gives the shared material itself, unlike Unity, which gives each renderer its own copy.
		/// </summary>
		public Material material { get { return mats[0]; } set { mats[0] = value; } }
		/// <summary>Like Unity, both get and set copy the array.</summary>
		public Material[] materials { get { return (Material[])mats.Clone(); } set { mats = (Material[])value.Clone(); } }
	}

	public static class StaticBatchingUtility
	{
		/// <summary>
		/// Does nothing, unlike Unity, which combines the static meshes under root for batching.
		/// </summary>
		public static void Combine(GameObject root) { }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.Error.WriteLine(e); }
	}

	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	[AttributeUsage(AttributeTargets.Class)] public class CreateAssetMenuAttribute : Attribute
	{
		public string menuName { get; set; }
		public string fileName { get; set; }
	}
}
