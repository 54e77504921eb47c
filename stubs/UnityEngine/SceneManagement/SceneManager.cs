// Stand-in for Unity's scene management (UnityEngine.SceneManagement): the build's scenes are a
// list the host fills; loading one happens at the next frame (see Player).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
		public string name;

		public GameObject[] GetRootGameObjects() { return Player.live.Where(g => g.transform.parent == null).ToArray(); }
	}

	public class AsyncOperation { }

	public static class SceneManager
	{
		/// <summary>The build's scenes, in order: the host adds each with what builds it.</summary>
		public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static int active = -1;

		public static Scene GetActiveScene() { return new Scene { buildIndex = active, name = active < 0 ? "" : scenes[active].name }; }

		/// <summary>The load happens at the start of the next frame.</summary>
		public static void LoadScene(int index) { Player.pendingScene = index; }
		public static void LoadScene(string name) { LoadScene(scenes.FindIndex(s => s.name == name)); }
		public static AsyncOperation LoadSceneAsync(int index)
		{
			LoadScene(index);
			return new AsyncOperation();
		}
	}
}
