/*
 * Turns the GPS arrow toward the current point every frame.
 */
using UnityEngine;

public class MnGPS : Singleton<MnGPS>
{
	public Transform curPoint;
	public Transform gpsArrow;

	void Update()
	{
		gpsArrow.LookAt(curPoint);
	}
}
