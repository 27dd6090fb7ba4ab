using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test ends with no exception logged by the scripts.</summary>
public abstract class GameTest : IDisposable
{
	public void Dispose() { Assert.Equal(0, Engine.exceptions); }
}

/// <summary>Starts the game afresh for one test: its own PlayerPrefs file, the example's scenes.</summary>
public static class Game
{
	public static string prefsFile;

	/// <summary>seed writes PlayerPrefs before the scene loads; a null scene gives storage only.</summary>
	public static void Start(string scene, Action seed = null)
	{
		string folder = Path.Combine(Path.GetTempPath(), "shooter-tests");
		Directory.CreateDirectory(folder);
		if (prefsFile != null) File.Delete(prefsFile);
		prefsFile = Path.Combine(folder, Guid.NewGuid() + ".txt");
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
		UnityEngine.Random.InitState(1);
		Engine.Reset();
		if (seed != null) seed();
		if (scene == null) return;
		Scenes.Register();
		SceneManager.LoadScene(scene);
		Engine.Run(1);
	}

	/// <summary>Level n (0 = endless) with the given plane, as level select leaves it.</summary>
	public static GameController Level(int n, int plane = 0, Action seed = null)
	{
		Start("Level" + n, () =>
		{
			GameConstant.setLevelSelected(n);
			GameConstant.setCurrentSelectedAirCraft(plane);
			if (seed != null) seed();
		});
		return GameController.instance;
	}

	public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
	public static int Count<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType<T>().Length; }

	/// <summary>The object at a path of child names, e.g. "dialogbg/Score/Text".</summary>
	public static GameObject Child(GameObject root, string path)
	{
		Transform t = root.transform;
		foreach (string name in path.Split('/')) t = t.FindChild(name);
		return t.gameObject;
	}

	public static string Text(GameObject go, string path = null) { return (path == null ? go : Child(go, path)).GetComponent<Text>().text; }

	public static int StarsShown(GameObject dialog) { return Enumerable.Range(1, 3).Count(i => Child(dialog, "dialogbg/Star/bg/" + i).activeSelf); }

	public static string[] AndroidSince(int mark) { return AndroidJavaObject.log.Skip(mark).ToArray(); }

	public static string Music()
	{
		AudioSource music = AudioManager.instance.GetComponents<AudioSource>()[0];
		return music.isPlaying ? music.clip.name : "stopped";
	}

	/// <summary>The value written to the PlayerPrefs file for key, or null.</summary>
	public static string Saved(string key)
	{
		return File.ReadAllLines(prefsFile).Select(l => l.Split('\t')).Where(p => p[0] == key).Select(p => p[2]).FirstOrDefault();
	}
}
