using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as the game does on a new install: no scene yet, the scripts' statics at their first
// values, no PlayerPrefs, time running. The game's log (standard error) is kept in Log.
public abstract class GameTest
{
	/// <summary>
	/// Captured once, before any test runs, so every test can be put back to the first values.
	/// Reference values are restored as references, so changes inside a shared object are not
	/// undone.
	/// </summary>
	static readonly FieldInfo[] statics = typeof(StaticVariables).GetFields(BindingFlags.Public | BindingFlags.Static);
	static readonly object[] firstValues = Array.ConvertAll(statics, f => f.GetValue(null));
	protected readonly StringWriter Log = new StringWriter();

	protected GameTest()
	{
		for (int i = 0; i < statics.Length; i++)
			statics[i].SetValue(null, firstValues[i]);
		Host.Reset();
		Scenes.Register();
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		AudioListener.pause = false;
		// A fixed seed makes the random tile contents repeat from run to run.
		UnityEngine.Random.InitState(7);
		// This replaces the process-wide error writer, which is why tests must not run in
		// parallel.
		Console.SetError(Log);
	}

	protected static string Scene => SceneManager.GetActiveScene().name;
	protected static GameObject Player => GameObject.FindGameObjectWithTag("Player");
	protected static dynamic Manager => GameObject.Find("GameManager").GetComponent<MonoBehaviour>();
	protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
	protected static string TextOf(string name) => Get<Text>(name).text;
	protected static void Move(GameObject go, float x, float z) => go.transform.position = new Vector3(x, 0, z);

	// Loads the scene as a button would and plays its first frame (Start, Update).
	protected static void Load(string scene, float step = 0.1f)
	{
		Application.LoadLevel(scene);
		Host.Frame(step);
	}
}
