/*
 * Awake publishes the component as ins, so a later component of the same type replaces it.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T ins;

	protected void Awake()
	{
		ins = this as T;
	}
}
