/*
 * Serializable holder of a bool flag and a sprite, kept on MnPlayer.
 */
using UnityEngine;

[System.Serializable]
public class Profile
{
	public bool fbLog;
	public Sprite pPicS;
}
