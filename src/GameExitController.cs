using UnityEngine;

public class GameExitController : MonoBehaviour
{
	public static bool isExiting = false;
	public static bool IsExiting => isExiting;
	public static void ExitGame()
	{
		isExiting = true;
#if UNITY_EDITOR
		UnityEditor.EditorApplication.isPlaying = false;
#else
		Application.Quit();
#endif
	}

	public static void MarkAsExiting()
	{
		isExiting = true;
	}

	public void OnApplicationQuit()
	{
		isExiting = true;
#if UNITY_EDITOR
		Debug.Log("Application quit. Quitting game.");
#endif
	}
}
