/*
 * Passes a message on to Debug.Log.
 */
using UnityEngine;

public static class MnDebug
{
	public static void Log(object message)
	{
		Debug.Log(message);
	}
}
