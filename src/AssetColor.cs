/*
 * A shop asset that also carries a color, used for the paint list in MnAssets.
 */
using UnityEngine;

public class AssetColor : Asset
{
	public Color color;
}
