/*
 * Maps 0 to 1 onto a z angle from minAngle to maxAngle; with the defaults, 0.5 gives 0 degrees.
 */
using UnityEngine;

public class NormalizedAngle : MonoBehaviour
{
	public float minAngle = 135, maxAngle = -135;

	public void SetNormal(float value)
	{
		transform.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(minAngle, maxAngle, value));
	}
}
