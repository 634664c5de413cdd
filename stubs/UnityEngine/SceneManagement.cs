// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): a load clears every object
// but those kept with DontDestroyOnLoad and tells the host the scene's name; the host then builds
// the new scene.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Engine.LoadScene(sceneName);
		}
	}
}
