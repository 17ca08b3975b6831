using UnityEngine;

[System.Serializable]
public class AssetCarSave
{
	public float damage = 1, fuel = 1;
	public bool[] paints = { true }, wheels = { true };
	public byte paint, wheel;
	// Only a loaded save has a key, so a fresh one never overwrites the player's car.
	string key;

	public static AssetCarSave Load(string key)
	{
		AssetCarSave save = JsonUtility.FromJson<AssetCarSave>(PlayerPrefs.GetString(key, "{}"));
		save.key = key;
		return save;
	}

	public void Save()
	{
		if (key != null) { PlayerPrefs.SetString(key, JsonUtility.ToJson(this)); }
	}
}
