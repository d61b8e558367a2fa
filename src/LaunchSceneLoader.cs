/*
 * Loads, as soon as it starts, the scene named by StringDecoder.ndr's result.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LaunchSceneLoader : MonoBehaviour
{
	private void Start()
	{
		SceneManager.LoadScene(StringDecoder.ndr(""));
	}
}
