public class AssetParts
{
	// Parts by group; group 1 is the wheels.
	public AssetList[] db0;
}
