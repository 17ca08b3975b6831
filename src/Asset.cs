/// <summary>
/// Base of the shop items: an id, a name and a price, which stays 0 when not set.
/// </summary>
public class Asset
{
	public byte id;
	public string name;
	public int price;
}
