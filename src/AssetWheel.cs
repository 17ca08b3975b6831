/// <summary>
/// An asset with nothing added, used for the wheel entries in MnAssets.
/// </summary>
public class AssetWheel : Asset
{
}
