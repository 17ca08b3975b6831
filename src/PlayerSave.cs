/// <summary>
/// Player save stored as JSON; a fresh save starts with 500 money.
/// </summary>
[System.Serializable]
public class PlayerSave
{
	public int money = 500;
	public bool uCars;
}
