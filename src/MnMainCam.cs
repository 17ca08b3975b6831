/*
 * Switches and shakes cameras: ChangeCam activates only the chosen camera, NextCam wraps (three
 * cameras, curCam 2 gives 0), and a "Shake" effect jiggles the current camera for half a second.
 */
using UnityEngine;

public class MnMainCam : Singleton<MnMainCam>
{
	public GameObject[] cams;
	public GameObject mirrorCamObject;
	int curCam;
	float shakeTime;
	Vector3 camPosition;

	void Awake()
	{
		base.Awake();
		Messenger<string>.AddListener("Effect", OnEffect);
	}

	public int NextCam()
	{
		return (curCam + 1) % cams.Length;
	}

	public void ChangeCam(int index)
	{
		curCam = index;
		for (int i = 0; i < cams.Length; i++) { cams[i].SetActive(i == index); }
	}

	void OnEffect(string effect)
	{
		if (effect != "Shake") { return; }
		// Only a shake starting from rest stores the position, so an overlapping shake still
		// returns to the true rest point.
		if (shakeTime <= 0) { camPosition = cams[curCam].transform.localPosition; }
		shakeTime = 0.5f;
	}

	void Update()
	{
		if (shakeTime <= 0) { return; }
		shakeTime -= Time.deltaTime;
		// Shakes the camera for half a second, then puts it back.
		cams[curCam].transform.localPosition = shakeTime > 0 ? camPosition + new Vector3(Mathf.Sin(shakeTime * 100) * 0.1f, 0, 0) : camPosition;
	}
}
