/*
 * Replaces the current car save with a new one at full damage and fuel.
 */
using UnityEngine;

public class QuestCar : MonoBehaviour
{
	void Start()
	{
		Singleton<MnAssets>.ins.currentCarSave = new AssetCarSave();
		Singleton<MnAssets>.ins.currentCarSave.damage = 1;
		Singleton<MnAssets>.ins.currentCarSave.fuel = 1;
	}
}
