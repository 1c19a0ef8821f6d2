// Stand-in for Unity's scene manager (not Unity itself): scenes are the ones the host example
// registers; a load happens at the end of the frame.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
		public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(sceneBuildIndex); }

		public static Scene GetActiveScene()
		{
			return new Scene { name = Engine.activeScene, buildIndex = Engine.sceneIndex };
		}
	}
}

// Imported by some scripts; nothing in it is used.
namespace UnityEngine.Networking { }
