// Stand-in for UnityEngine.SceneManagement (Unity engine): LoadScene runs the scene builder that the host
// registered for that name or index, at the end of the frame.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Engine.RequestScene(sceneName);
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			Engine.RequestScene(sceneBuildIndex);
		}
	}
}
