/*
 * Kept across loads; Awake reads the level and player saves from PlayerPrefs, with defaults when a
 * key is missing, and Save writes only the player save.
 */
using UnityEngine;

public class MnPlayer : Singleton<MnPlayer>
{
	public LevelSave levelSave;
	public PlayerSave playerSave;
	public Profile profile = new Profile();

	void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
		levelSave = JsonUtility.FromJson<LevelSave>(PlayerPrefs.GetString("levelSave", "{}"));
		playerSave = JsonUtility.FromJson<PlayerSave>(PlayerPrefs.GetString("playerSave", "{}"));
	}

	public void Save()
	{
		PlayerPrefs.SetString("playerSave", JsonUtility.ToJson(playerSave));
	}
}
