/*
 * Pause flag: pausing sets Time.timeScale to 0 so scaled time stops, and resuming sets it back to
 * 1.
 */
using UnityEngine;

public static class MnApplication
{
	public static bool isGamePaused;

	public static void OnGamePause(bool value)
	{
		isGamePaused = value;
		Time.timeScale = value ? 0 : 1;
	}
}
