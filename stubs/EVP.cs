// Stand-in for Edy's Vehicle Physics (EVP): the vehicle moves as a point, with no physics engine.
using System;
using UnityEngine;

namespace EVP
{
	public class VehicleController : MonoBehaviour
	{
		public float steerInput, throttleInput, brakeInput, speed;
		public Action onImpact;

		void FixedUpdate()
		{
			float dt = Time.deltaTime;
			speed += throttleInput * 10 * dt;
			float slow = brakeInput * 20 * dt;
			speed = speed > 0 ? Math.Max(0, speed - slow) : Math.Min(0, speed + slow);
			transform.localEulerAngles += new Vector3(0, steerInput * speed * 2 * dt, 0);
			transform.position += transform.forward * (speed * dt);
		}

		void OnCollisionEnter()
		{
			onImpact?.Invoke();
		}

		public void ResetVehicle()
		{
			speed = 0;
			transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, 0);
		}
	}

	public class VehicleAudio : MonoBehaviour
	{
		public EngineAudio engine = new EngineAudio();

		public class EngineAudio
		{
			public AudioSource audioSource;
		}
	}
}
