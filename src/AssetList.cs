/// <summary>
/// Wraps an asset array; GetByIndex indexes it directly, so an index out of range throws.
/// </summary>
public class AssetList
{
	public Asset[] assets;

	public Asset GetByIndex(int index)
	{
		return assets[index];
	}
}
