/*
 * Kept across loads; shows the loading screen if asked, loads a level by name or index, then hides
 * the screen.
 */
using UnityEngine;

public class MnLoader : Singleton<MnLoader>
{
	public GameObject loadingScreen;

	void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}

	public void LoadLevel(string name, bool showLoading)
	{
		loadingScreen.SetActive(showLoading);
		Application.LoadLevel(name);
		loadingScreen.SetActive(false);
	}

	public void LoadLevel(int index, bool showLoading)
	{
		loadingScreen.SetActive(showLoading);
		Application.LoadLevel(index);
		loadingScreen.SetActive(false);
	}
}
