// Stand-in for the Unity engine's services, not the engine itself: time, logging, scene loads,
// PlayerPrefs kept in a file, input set by the host, vibration and Resources, as far as src/ calls them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1, fixedDeltaTime = 0.02f, deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		internal static NetworkReachability? reachability;
		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>Whether this machine has a network route, unless the host has set it.</summary>
		public static NetworkReachability internetReachability
		{
			get { return reachability ?? (NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable); }
			set { reachability = value; }
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			if (Engine.HasScene(name)) Engine.pending = name;
			else Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
		}

		public static void OpenURL(string url) { Console.WriteLine("[opens " + url + "]"); }
	}

	public static class PlayerPrefs
	{
		static string file = "playerprefs.txt";
		static Dictionary<string, int> values;

		/// <summary>Points the stand-in at another file (the host's choice); its values are read again.</summary>
		public static void UseFile(string path) { file = path; values = null; }

		internal static Dictionary<string, int> All
		{
			get
			{
				if (values == null)
					values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { int v; return All.TryGetValue(key, out v) ? v : defaultValue; }

		public static void SetInt(string key, int value)
		{
			All[key] = value;
			File.WriteAllLines(file, All.Select(p => p.Key + "=" + p.Value));
		}
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 acceleration { get; set; }
		/// <summary>The host presses a key for the next frame.</summary>
		public static void Press(KeyCode key) { keys.Add(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}

	public static class Handheld
	{
		public static void Vibrate() { Console.WriteLine("[the phone vibrates]"); }
	}

	public static class Resources
	{
		/// <summary>A file of that name in the Resources folder beside the program, else null.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			var dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(dir) || Directory.GetFiles(dir, path + ".*").Length == 0) return null;
			var o = (Object)Activator.CreateInstance(systemTypeInstance);
			o.name = path;
			return o;
		}
	}
}
