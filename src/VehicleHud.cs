/*
 * Dashboard: a fuel needle from 0 to 1 and icons for the belt, signals and lights; SetIconLight
 * shows only the icon at the mode index, so mode 1 shows the second.
 */
using UnityEngine;

public class VehicleHud : Singleton<VehicleHud>
{
	public NormalizedAngle fuelNeedle;
	public GameObject iconBelt;
	public GameObject[] iconSignals;
	public GameObject[] iconLights;

	public void SetFuel(float value)
	{
		fuelNeedle.SetNormal(value);
	}

	public void SetIconBelt(bool value)
	{
		iconBelt.SetActive(value);
	}

	public void SetIconSignal(int index, bool value)
	{
		iconSignals[index].SetActive(value);
	}

	public void SetIconLight(byte mode)
	{
		for (int i = 0; i < iconLights.Length; i++) { iconLights[i].SetActive(i == mode); }
	}
}
