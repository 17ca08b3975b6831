/*
 * Array helpers: Get reads an index past the end as the default value, Set can first grow the
 * array to index + 1, and Reset restores identity local values.
 */
using UnityEngine;

public static class ArrayEx
{
	public static T Get<T>(this T[] array, int index)
	{
		return index < array.Length ? array[index] : default(T);
	}

	public static void Set<T>(ref T[] array, int index, T value, bool grow)
	{
		if (grow && index >= array.Length) { System.Array.Resize(ref array, index + 1); }
		array[index] = value;
	}

	public static void Reset(this Transform transform)
	{
		transform.localPosition = Vector3.zero;
		transform.localEulerAngles = Vector3.zero;
		transform.localScale = Vector3.one;
	}
}
