/*
 * Awake copies nextLevel into curLevel, the level SetWinPanel scores; Start hands the car to the
 * avatar.
 */
using UnityEngine;

public class MnLevel : Singleton<MnLevel>
{
	public GameObject car;
	public int penalty;
	public float levelTime;
	public float maxSpeed;

	void Awake()
	{
		base.Awake();
		Singleton<MnPlayer>.ins.levelSave.curLevel = Singleton<MnPlayer>.ins.levelSave.nextLevel;
	}

	void Start()
	{
		Singleton<MnAvatar>.ins.SetClientAvatar(car);
	}
}
