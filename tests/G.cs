using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in's state is global, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scenes from a fresh engine and drives them with the example's commands.</summary>
static class G
{
	public static StringWriter Out;
	static string prefs;

	/// <summary>A fresh engine and an empty PlayerPrefs file holding only the given values, then the scene.</summary>
	public static void Start(string scene, params (string key, int value)[] values)
	{
		if (prefs != null) File.Delete(prefs);
		prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		PlayerPrefs.UseFile(prefs);
		foreach (var v in values) PlayerPrefs.SetInt(v.key, v.value);
		Restart(scene);
	}

	/// <summary>Starts the game again with the PlayerPrefs that are kept in the file.</summary>
	public static void Restart(string scene)
	{
		Scenes.Register();
		Engine.Reset();
		PlayerPrefs.UseFile(prefs);
		myGameConstants.status = "GamePlay";
		myGameConstants.adCountLevelPause = 0;
		Out = new StringWriter();
		Console.SetOut(Out);
		Engine.LoadNow(scene);
	}

	public static void Run(params string[] lines) { foreach (var line in lines) Host.Run(line); }
	public static GameObject O(string name) { return Engine.FindAny(name); }
	public static T C<T>(string name) where T : Component { return O(name).GetComponent<T>(); }
	public static bool On(string name) { return O(name).activeInHierarchy; }
	public static bool Playing(string name) { return C<AudioSource>(name).isPlaying; }
	public static int Pref(string key) { return PlayerPrefs.GetInt(key, -1); }
	public static bool Frozen { get { return Time.timeScale < 0.001f; } }
}
