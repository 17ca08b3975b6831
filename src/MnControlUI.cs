/*
 * Runs the in-car HUD and forwards the driver's button presses to MnAvatar, the vehicle effects
 * and VehicleHud. Every frame it counts down the level timer, updates the speed needle and burns
 * fuel. Running out of time, fuel or damage opens the lose panel through MnScorePanel. Fuel and
 * damage are written straight into the current car save and saved immediately. Level 0 skips the
 * timer, fuel use and damage.
 */
using UnityEngine;
using Prime31;

public class MnControlUI : Singleton<MnControlUI>
{
	public GameObject allUI;
	public GameObject controlUI;
	public GameObject pauseUI;
	public DemoUI demoUI;

	public bool isEngine;
	public GameObject engineLight;
	public GameObject infoObject;
	public UILabel infoLabel;
	public GameObject timerObj;
	public UILabel timerLabel;
	public GameObject navigationObj;

	public Transform gpsArrow;
	public UILabel gpsLabel;
	public GameObject wrongWay;

	public NormalizedAngle speedNeedle;
	public float speed;
	float speedNormal;

	public GameObject fuelInd;
	public float fuelTick = 120;
	public NormalizedAngle fuelNeedle;
	float lastImpactTime;

	public GameObject damageInd;
	public NormalizedAngle damageNeedle;

	public GameObject seatBeltButton;
	public GameObject[] frontLights;
	public GameObject[] signals;
	public GameObject[] gearValues;
	public SensorUI sensorUI;
	int frontLightNo;
	public GameObject mirrorObj;

	void Start()
	{
		Singleton<MnUltimate>.ins.LoadAd();
		// Shows this HUD and hides MnGameUI's menu. The demo UI appears only in level 0 and the
		// timer only in the other levels.
		SetControlUI(true);
		SetInfoLabel(Localization.Get("infoBelt"));
		navigationObj.SetActive(!Singleton<MnPlayer>.ins.levelSave.freeMode);
		Singleton<VehicleHud>.ins.SetFuel(Singleton<MnAssets>.ins.currentCarSave.fuel);
	}

	void SetControlUI(bool value)
	{
		allUI.SetActive(value);
		demoUI.gameObject.SetActive(Singleton<MnPlayer>.ins.levelSave.curLevel == 0);
		timerObj.SetActive(Singleton<MnPlayer>.ins.levelSave.curLevel != 0);
		Singleton<MnGameUI>.ins.allUI.SetActive(!value);
	}

	public void PauseButton()
	{
		bool isPause = !MnApplication.isGamePaused;
		Messenger<string, bool>.Broadcast("PausePhx", "0", isPause);
		MnApplication.OnGamePause(isPause);
		pauseUI.SetActive(isPause);
	}

	public void NextCam()
	{
		Singleton<MnMainCam>.ins.ChangeCam(Singleton<MnMainCam>.ins.NextCam());
	}

	public void StartStop()
	{
		isEngine = !isEngine;
		engineLight.SetActive(isEngine);
		// Clears any pending delayed call so only one is ever queued. Starting plays the start
		// effect at once but lets throttle through only after 0.5 s. Stopping cuts it at once.
		CancelInvoke("DelayedEngine");
		if (isEngine) {
			Singleton<MnAvatar>.ins.EngineStart();
			Invoke("DelayedEngine", 0.5f);
		} else {
			DelayedEngine();
		}
	}

	void DelayedEngine()
	{
		Singleton<MnAvatar>.ins.SetEngine(isEngine);
	}

	public void SeatBelt()
	{
		seatBeltButton.SetActive(false);
		Singleton<VehicleHud>.ins.SetIconBelt(false);
		SetInfoLabel(string.Empty);
	}

	void Update()
	{
		Timer();
		SpeedMeter();
		FuelMeter();
	}

	void Timer()
	{
		if (Singleton<MnPlayer>.ins.levelSave.curLevel == 0) { return; }
		if (MnApplication.isGamePaused) { return; }
		// A negative time means the countdown has finished, so the label and the lose check stop
		// updating.
		if (Singleton<MnLevel>.ins.levelTime < 0) { return; }
		Singleton<MnLevel>.ins.levelTime -= Time.deltaTime;
		if (Singleton<MnLevel>.ins.levelTime <= 0) {
			MnDebug.Log("Time End!!");
			Singleton<MnScorePanel>.ins.SetLosePanel();
		}
		timerLabel.text = Singleton<MnLevel>.ins.levelTime.ToString("F0");
	}

	void SpeedMeter()
	{
		speed = Singleton<MnAvatar>.ins.vehicleController.speed;
		// 75 maps to a full needle, so a speed of 37.5 gives 0.5. maxSpeed records this normalized
		// value, not the raw speed.
		speedNormal = speed / 75;
		speedNeedle.SetNormal(speedNormal);
		if (speedNormal > Singleton<MnLevel>.ins.maxSpeed) { Singleton<MnLevel>.ins.maxSpeed = speedNormal; }
	}

	void FuelMeter()
	{
		// Unlike Timer, this has no pause check. Every 120 s fuel drops by 0.25, so a full tank of
		// 1 lasts four ticks.
		if (Singleton<MnPlayer>.ins.levelSave.curLevel == 0) { return; }
		fuelTick -= Time.deltaTime;
		if (fuelTick <= 0) {
			fuelTick = 120;
			Singleton<MnAssets>.ins.currentCarSave.fuel -= 0.25f;
			Singleton<MnAssets>.ins.currentCarSave.Save();
			OnFuelDecrease();
			if (Singleton<MnAssets>.ins.currentCarSave.fuel <= 0) {
				MnDebug.Log("Out Of Fuel!");
				Singleton<MnScorePanel>.ins.SetLosePanel();
			}
		}
	}

	public void OnFuelDecrease()
	{
		fuelInd.SetActive(true);
		fuelNeedle.SetNormal(Singleton<MnAssets>.ins.currentCarSave.fuel);
		Singleton<VehicleHud>.ins.SetFuel(Singleton<MnAssets>.ins.currentCarSave.fuel);
		CancelInvoke("DisableFuelInd");
		// Calling again restarts the 4 s window instead of stacking hides.
		Invoke("DisableFuelInd", 4);
	}

	void DisableFuelInd()
	{
		fuelInd.SetActive(false);
	}

	public void OnImpact(int value)
	{
		// Impacts less than 2 s apart count once. Because lastImpactTime starts at 0, hits in the
		// first 2 s after load are ignored.
		if (Time.timeSinceLevelLoad - lastImpactTime < 2) { return; }
		lastImpactTime = Time.timeSinceLevelLoad;
		damageInd.SetActive(true);
		// damage holds what remains, from 1 down to 0. With value 1 each hit removes a sixth, and
		// the needle shows the amount lost.
		Singleton<MnAssets>.ins.currentCarSave.damage -= value / 6f;
		Singleton<MnAssets>.ins.currentCarSave.Save();
		damageNeedle.SetNormal(1 - Singleton<MnAssets>.ins.currentCarSave.damage);
		if (Singleton<MnAssets>.ins.currentCarSave.damage <= 0) {
			MnDebug.Log("Crashed!!");
			Singleton<MnScorePanel>.ins.SetLosePanel();
		}
		CancelInvoke("DisableDamageInd");
		Invoke("DisableDamageInd", 4);
	}

	void DisableDamageInd()
	{
		damageInd.SetActive(false);
	}

	public void SetInfoLabel(string value)
	{
		// An empty string hides the whole info box.
		infoObject.SetActive(value != string.Empty);
		infoLabel.text = value;
	}

	public void SetSignal(int value)
	{
		// Toggles one indicator and switches the opposite one off. For example, with 1 lit,
		// SetSignal(0) lights 0 and clears 1. Any other index only toggles itself.
		signals[value].SetActive(!signals[value].activeSelf);
		if (value == 0) { signals[1].SetActive(false); }
		else if (value == 1) { signals[0].SetActive(false); }
		Singleton<MnAvatar>.ins.effectsBody.signals[0].SetActive(signals[0].activeSelf);
		Singleton<MnAvatar>.ins.effectsBody.signals[1].SetActive(signals[1].activeSelf);
		Singleton<VehicleHud>.ins.SetIconSignal(0, signals[0].activeSelf);
		Singleton<VehicleHud>.ins.SetIconSignal(1, signals[1].activeSelf);
	}

	public void FrontLightChange()
	{
		frontLightNo++;
		// Cycles 0, 1, 2 and back to 0.
		frontLightNo %= 3;
		foreach (GameObject go in frontLights) { go.SetActive(false); }
		frontLights[frontLightNo].SetActive(true);
		Singleton<MnAvatar>.ins.effectsBody.SetFrontLight(frontLightNo);
		Singleton<VehicleHud>.ins.SetIconLight((byte)frontLightNo);
	}

	public void SetGear(float value)
	{
		// Maps 0, 0.5 and 1 to indexes 0, 1 and 2. Only index 0 shows the mirror, and index 2
		// advances demo step 2.
		value *= 2f;
		foreach (GameObject go in gearValues) { go.SetActive(false); }
		gearValues[(int)value].SetActive(true);
		if (Singleton<MnPlayer>.ins.levelSave.curLevel == 0 && value == 2) { demoUI.DemoNo(2);}
		SetMirror(value == 0);
	}

	public void SetSensor(bool value)
	{
		sensorUI.gameObject.SetActive(value);
	}

	public void SetMirror(bool value)
	{
		// At the lowest quality level the mirror state is left as it is.
		if (QualitySettings.GetQualityLevel() == 0) {
			return;
		}
		Singleton<MnMainCam>.ins.mirrorCamObject.gameObject.SetActive(value);
		mirrorObj.SetActive(value);
	}
}
