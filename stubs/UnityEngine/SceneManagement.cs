// Stands in for UnityEngine.SceneManagement: scenes registered with Engine.AddScene, loaded at the end of the frame.
using System;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) => Engine.RequestScene(sceneBuildIndex);

		public static void LoadScene(string sceneName)
		{
			int index = Engine.SceneIndex(sceneName);
			if (index < 0) Console.Error.WriteLine($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings.");
			else Engine.RequestScene(index);
		}

		public static Scene GetActiveScene() => new Scene { name = Engine.SceneName(Engine.activeScene) };

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) =>
			Engine.LoadAsync(sceneBuildIndex, mode == LoadSceneMode.Additive);

		/// <summary>Scenes are not tracked one by one here: a Single load already removed the old one.</summary>
		public static bool UnloadScene(string sceneName) => Engine.SceneIndex(sceneName) >= 0;
	}
}
