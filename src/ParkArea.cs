/*
 * Detects level goals from trigger colliders on the car, matching them by object name. ParkArea
 * counts park triggers inside it and, once a sensor trigger has enabled it, declares a win when at
 * least four are inside and the car is nearly stopped. WaitArea counts down while the body stays
 * inside and invokes onFinish once.
 */
using UnityEngine;
using EVP;

public class ParkArea : MonoBehaviour
{
	public int triggerCount;
	EffectsBody effectsBody;
	public GameObject arrow;
	public SpriteRenderer areaSprite;
	public Color[] colors;

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "parkTrigger") {
			triggerCount++;
		} else if (other.name == "sensorTrigger") {
			SetSensor(other, true);
			Singleton<MnControlUI>.ins.SetInfoLabel(Localization.Get("infoPark"));
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name == "parkTrigger") {
			triggerCount--;
		} else if (other.name == "sensorTrigger") {
			SetSensor(other, false);
			Singleton<MnControlUI>.ins.SetInfoLabel(string.Empty);
		}
	}

	void SetSensor(Collider other, bool value)
	{
		effectsBody = other.transform.root.GetComponent<EffectsBody>();
		effectsBody.SetSensor(value);
		// The sensor trigger turns the win check in FixedUpdate on and off, and supplies the
		// effectsBody it reads.
		enabled = value;
		arrow.SetActive(!value);
	}

	void FixedUpdate()
	{
		// A win needs four or more park triggers inside and a speed below 0.1.
		if (triggerCount >= 4 && Mathf.Abs(effectsBody.engine.speed) < 0.1f) {
			MnDebug.Log("Win!");
			areaSprite.color = colors[1];
			Singleton<MnAvatar>.ins.effectsBody.SetSensor(false);
			Singleton<MnPlayer>.ins.levelSave.nextLevel++;
			// The level index is advanced first and then unlocked. For example, nextLevel 3
			// becomes 4 and unlocked[4] is set. Disabling the component stops repeat wins.
			ArrayEx.Set(ref Singleton<MnPlayer>.ins.levelSave.unlocked, Singleton<MnPlayer>.ins.levelSave.nextLevel, true, true);
			Singleton<MnPlayer>.ins.levelSave.Save();
			Singleton<MnScorePanel>.ins.SetWinPanel();
			enabled = false;
		}
	}
}

public class WaitArea : MonoBehaviour
{
	public GameObject arrow;
	public SpriteRenderer areaSprite;
	public Color[] colors;
	public float waitTime = 5;
	public UnityEngine.Events.UnityEvent onFinish;

	void OnTriggerEnter(Collider other)
	{
		if (other.name == "bodyTrigger") {
			arrow.SetActive(false);
			areaSprite.color = colors[1];
		}
	}

	void OnTriggerStay(Collider other)
	{
		// waitTime is never reset on exit, so leaving keeps the progress made. Once it reaches 0,
		// onFinish has fired exactly once.
		if (other.name == "bodyTrigger" && waitTime > 0) {
			Singleton<MnControlUI>.ins.SetInfoLabel(Localization.Get("infoWait") + "\n" + waitTime.ToString("F0"));
			waitTime -= Time.deltaTime;
			if (waitTime <= 0) {
				onFinish.Invoke();
				Singleton<MnControlUI>.ins.SetInfoLabel(string.Empty);
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.name == "bodyTrigger") {
			Singleton<MnControlUI>.ins.SetInfoLabel(string.Empty);
			arrow.SetActive(true);
			areaSprite.color = colors[0];
		}
	}
}
