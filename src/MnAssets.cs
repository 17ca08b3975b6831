/*
 * Scene catalogue: three paint colors and two part groups (group 0 empty, group 1 two wheels), the
 * first item of each free; Awake loads the car save.
 */
using UnityEngine;

public class MnAssets : Singleton<MnAssets>
{
	public AssetCarSave currentCarSave;
	public Sprite questCharacterSprite;
	public AssetList dbColors = new AssetList { assets = new Asset[] {
		new AssetColor { id = 0, name = "White", color = new Color(1, 1, 1) },
		new AssetColor { id = 1, name = "Red", price = 200, color = new Color(1, 0, 0) },
		new AssetColor { id = 2, name = "Black", price = 1000, color = new Color(0, 0, 0) } } };
	public AssetParts dbParts = new AssetParts { db0 = new AssetList[] {
		new AssetList { assets = new Asset[0] },
		new AssetList { assets = new Asset[] { new AssetWheel { id = 0, name = "wheel0" }, new AssetWheel { id = 1, name = "wheel1", price = 300 } } } } };

	void Awake()
	{
		// Only this Awake receives the message, so this base call is what sets ins.
		base.Awake();
		currentCarSave = AssetCarSave.Load("carSave");
	}
}
