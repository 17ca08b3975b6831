/*
 * Level progress saved as JSON under "levelSave"; score keeps the best score per level index.
 */
using UnityEngine;

[System.Serializable]
public class LevelSave
{
	public bool freeMode;
	public int curLevel, nextLevel;
	public bool[] unlocked = { true };
	public int[] score = new int[0];

	public void Save()
	{
		PlayerPrefs.SetString("levelSave", JsonUtility.ToJson(this));
	}
}
