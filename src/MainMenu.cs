/*
 * Draws a Start button covering the middle quarter of the screen's width and height. Clicking it
 * loads LevelToLoad.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	public string LevelToLoad = "Sample_LevelTest";
	
	private void OnGUI()
	{
		if (GUI.Button(new Rect(Screen.width * 0.375f, Screen.height * 0.375f, Screen.width * 0.25f, Screen.height * 0.25f), "Start"))
		{
			Application.LoadLevel(LevelToLoad);
		}
	}
}
