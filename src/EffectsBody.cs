/*
 * Car effects: light and signal objects plus an engine reference; SetSensor reaches the control UI
 * only when isMine is set.
 */
using UnityEngine;
using EVP;

public class EffectsBody : MonoBehaviour
{
	public bool isMine;
	public VehicleController engine;
	public AudioSource engineStart;
	public GameObject[] backLights, signals, frontLights;

	public void SetSensor(bool value)
	{
		if (isMine) { Singleton<MnControlUI>.ins.SetSensor(value); }
	}

	// 0 off, 1 dipped (the first light), 2 full (both).
	public void SetFrontLight(int mode)
	{
		frontLights[0].SetActive(mode > 0);
		frontLights[1].SetActive(mode == 2);
	}
}
