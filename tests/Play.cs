using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh install with an empty engine.</summary>
public abstract class Play
{
	protected Play()
	{
		Engine.Reset();
		LoadScreenManager.SceneToLoad = -1;
		GameController.ISGetReward = false;
		GameController.CurrentLevel = 0;
	}

	/// <summary>Runs frames of 0.02 s covering the given game time.</summary>
	protected static void Seconds(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / 0.02f); i++) Engine.Frame(0.02f);
	}

	protected static void Frame() => Engine.Frame(0.02f);

	/// <summary>The settings object, then the mission's camera, UI and player ship at the origin.</summary>
	protected static Player3D Ship()
	{
		Scenes.Settings();
		return Scenes.Flight();
	}

	/// <summary>How many live objects have this name.</summary>
	protected static int Count(string name) => Array.FindAll(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == name).Length;
}
