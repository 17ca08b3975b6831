/// <summary>
/// Connects the game service; SetWinPanel submits scores only once it is connected.
/// </summary>
public static class MnGameService
{
	public static void GameServiceLogin()
	{
		SA_Singleton<UM_GameServiceManager>.instance.Connect();
	}
}
