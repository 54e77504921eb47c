using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-ins keep static state (prefs, the scene, the event bus): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts scenes the way the example does, on a fresh save.</summary>
public static class Host
{
	public static void Fresh(string scene, Action prepare = null)
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		CloudStorage.isLoaded = false;
		foreach (var f in typeof(GlobalStack).GetFields()) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		if (prepare != null) prepare();
		Load(scene);
	}

	public static void Load(string scene)
	{
		Scenes.Register();
		SceneManager.LoadScene(scene);
		Player.Frame();
	}

	public static T Live<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	public static T Field<T>(object target, string name)
	{
		return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
	}

	/// <summary>What the action writes to the log.</summary>
	public static string Log(Action action)
	{
		var old = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(old); }
		return log.ToString();
	}
}
