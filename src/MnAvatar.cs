/*
 * Drives the controlled vehicle from shared input and keeps the GPS widgets current.
 * SetClientAvatar must run first, because it fetches the vehicle components that every per-frame
 * method uses. Each physics step copies steering, throttle and brake from MnInput into the
 * controller. Each frame, outside free mode, updates the distance label and the arrow.
 */
using UnityEngine;
using Prime31;
using EVP;

public class MnAvatar : Singleton<MnAvatar>
{
	public VehicleController vehicleController;
	public VehicleAudio vehicleAudio;
	public EffectsBody effectsBody;
	public bool isEngine;
	public float horizontal, vertical, brake;
	Vector3 euler;

	void Awake()
	{
		base.Awake();
	}

	public void SetClientAvatar(GameObject clientAvatar)
	{
		vehicleController = clientAvatar.GetComponent<VehicleController>();
		vehicleAudio = clientAvatar.GetComponent<VehicleAudio>();
		effectsBody = clientAvatar.GetComponent<EffectsBody>();
		effectsBody.isMine = true;
		enabled = true;
		vehicleController.onImpact += OnImpact;
	}

	void Update()
	{
		if (!Singleton<MnPlayer>.ins.levelSave.freeMode) {
			// Scaling by 0.1, printing whole units and appending a zero rounds to tens: 347
			// becomes 34.7, printed as 35, shown as 350 m.
			Singleton<MnControlUI>.ins.gpsLabel.text = (Vector3.Distance(effectsBody.transform.position, Singleton<MnGPS>.ins.curPoint.position) * 0.1f).ToString("F0") + "0 m";
			euler.z = -Singleton<MnGPS>.ins.gpsArrow.localEulerAngles.y;
			// Snaps to quarter turns. A heading of 170 gives -1.89, which rounds to -2, so the
			// result is -180 and the wrong-way sign shows.
			euler.z = Mathf.RoundToInt(euler.z / 90f) * 90f;
			Singleton<MnControlUI>.ins.gpsArrow.localEulerAngles = euler;
			Singleton<MnControlUI>.ins.wrongWay.SetActive(euler.z == -180);
		}
	}

	void FixedUpdate()
	{
		horizontal = Singleton<MnInput>.ins.horizontal;
		vertical = Singleton<MnInput>.ins.vertical;
		brake = Singleton<MnInput>.ins.jump;
		vehicleController.steerInput = horizontal;
		vehicleController.brakeInput = brake;
		// With the engine off, throttle is forced to zero and brakeInput stays 0.01 above the raw
		// brake.
		if (isEngine) {
			vehicleController.throttleInput = vertical;
		} else { vehicleController.throttleInput = 0; vehicleController.brakeInput = brake + 0.01f; }
	}

	void LateUpdate()
	{
		effectsBody.backLights[1].SetActive(brake != 0);
	}

	public void Reset()
	{
		vehicleController.ResetVehicle();
	}

	public void OnImpact()
	{
		Messenger<string>.Broadcast("Effect", "Shake");
		// Level 0 only shakes the view. Other levels also lose damage and add a penalty.
		if (Singleton<MnPlayer>.ins.levelSave.curLevel == 0) { return; }
		Singleton<MnControlUI>.ins.OnImpact(1);
		Singleton<MnLevel>.ins.penalty++;
	}

	public void EngineStart()
	{
		effectsBody.engineStart.Play();
		vehicleAudio.engine.audioSource.enabled = true;
	}

	public void SetEngine(bool value)
	{
		isEngine = value;
		vehicleAudio.engine.audioSource.enabled = isEngine;
	}
}
