/*
 * Copies the Horizontal, Vertical and Jump axes into fields each frame.
 */
using UnityEngine;

public class MnInput : Singleton<MnInput>
{
	public float horizontal, vertical, jump;

	void Update()
	{
		horizontal = Input.GetAxis("Horizontal");
		vertical = Input.GetAxis("Vertical");
		jump = Input.GetAxis("Jump");
	}
}
