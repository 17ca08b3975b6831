/*
 * Plays the game through scripted command strings and checks scene objects, labels and saved
 * state. The constructor clears PlayerPrefs and restarts the game, so every test begins from the
 * menu with fresh saves. Run splits each argument on '|' and hands each piece to Host.Run in
 * order; Play opens a level through its popup and, when that lands in the garage scene (index 3),
 * also presses Play there. The static properties read shared singletons fresh on every access, so
 * they follow scene loads and the restart inside a test.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Starts the engine and waits 0.6 s before full throttle, which is past the half-second the
	/// first test shows the engine needs before the car moves.
	/// </summary>
	static readonly string drive = "click MnControlUI StartStop|wait 0.6|axis Vertical 1";

	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		Host.Start();
		// Lets the menu run a 0.02 s step first, so the menu test can read labels with no wait of
		// its own.
		Run("wait 0.02");
	}

	static void Run(params string[] lines)
	{
		foreach (string line in lines) { foreach (string command in line.Split('|')) { Host.Run(command); } }
	}

	// Even levels are Car missions, through the garage.
	static void Play(int level, params string[] then)
	{
		// The 0.04 s wait lets the next scene load before the loaded-level check below reads it.
		Run("click Level" + level + " ButtonClick", "click MnPopup Accept", "wait 0.04");
		if (Application.loadedLevel == 3) { Run("click MnGarageUI Play", "wait 0.04"); }
		Run(then);
	}

	static bool Active(string path) => Host.Find(path).activeInHierarchy;
	static string Text(string path) => Host.Find(path).GetComponent<UILabel>().text;
	static MnAvatar Avatar => Singleton<MnAvatar>.ins;
	static MnControlUI Controls => Singleton<MnControlUI>.ins;
	static MnLevel Level => Singleton<MnLevel>.ins;
	static PlayerSave Player => Singleton<MnPlayer>.ins.playerSave;
	static AssetCarSave Car => Singleton<MnAssets>.ins.currentCarSave;

	[Fact]
	public void DrivingNeedsTheEngineStartedHalfASecondBefore()
	{
		Play(1, "axis Vertical 1|click MnControlUI StartStop|wait 0.4");
		// Throttle is already held here, yet 0.4 s after starting the engine the car has not moved
		// and only the start sound plays.
		Assert.True(Avatar.effectsBody.engineStart.isPlaying && Avatar.vehicleController.speed == 0);
		Run("wait 0.2|axis Horizontal 1|wait 1");
		Transform car = Avatar.effectsBody.transform;
		Assert.True(car.position.z > 0 && car.localEulerAngles.y > 0 && !Active("car/backLights1"));
		Run("click MnControlUI StartStop|axis Jump 1|wait 0.04");
		Assert.True(!Avatar.isEngine && Active("car/backLights1"));
	}

	[Fact]
	public void GpsShowsTensOfMetresAndWrongWay()
	{
		Play(1, drive);
		Assert.True(Text("gpsLabel") == "100 m" && !Active("wrongWay"));
		Run("wait 5");
		Assert.True(Controls.gpsArrow.localEulerAngles.z == -180 && Active("wrongWay"));
	}

	[Fact]
	public void ImpactsShakeAndCountOnceInTwoSecondsAndWreckTheGivenCarOnly()
	{
		Play(1, "wait 2|hit|wait 0.1");
		Transform cam = Singleton<MnMainCam>.ins.cams[0].transform;
		Assert.NotEqual(0, cam.localPosition.x);
		Run("hit|wait 0.6");
		// Two hits count toward the penalty, but the camera shake is over by 0.6 s after the
		// second one.
		Assert.True(cam.localPosition.x == 0 && Level.penalty == 2);
		// The first hit leaves 5/6 of the car. Four more hits 2.1 s apart bring it to 1/6 without
		// a loss, and a fifth reaches zero and shows the lose panel.
		Assert.Equal(5 / 6f, Car.damage, 4);
		Run("wait 2.1|hit|wait 2.1|hit|wait 2.1|hit|wait 2.1|hit");
		Assert.False(Active("losePanel"));
		Run("wait 2.1|hit");
		Assert.True(Active("losePanel"));
		Run("load 2_Menu");
		Play(0, "wait 2|hit");
		// Level 0 uses another car, which still has full health and no penalty.
		Assert.True(Car.damage == 1 && Level.penalty == 0);
	}

	[Fact]
	public void TimerHaltsInThePauseAndLosesAtZero()
	{
		Play(1, drive, "wait 1|click MnControlUI PauseButton");
		float z = Avatar.effectsBody.transform.position.z;
		Run("wait 5");
		// The pause comes about 1.6 s in (0.02 + 0.04 + 0.6 + 1), so the label shows 298. Both the
		// car and the timer are frozen during the 5 s wait.
		Assert.True(Active("pauseUI") && Avatar.effectsBody.transform.position.z == z && Text("timerLabel") == "298");
		// After resuming, about 298.6 s of play have passed and the level is not lost. The next
		// 1.5 s passes the limit.
		Run("click MnControlUI PauseButton|wait 297");
		Assert.False(Active("losePanel"));
		Run("wait 1.5");
		Assert.True(Active("losePanel"));
	}

	[Fact]
	public void SpeedometerKeepsTheTopSpeedAndResetStops()
	{
		Play(1, drive, "wait 3|axis Vertical 0|wait 0.04");
		Assert.Equal(0.4f, Level.maxSpeed, 1);
		Run("click MnAvatar Reset|wait 0.02");
		// After a reset the needle rests at 135 degrees, its stopped position.
		Assert.Equal(135, Controls.speedNeedle.transform.localEulerAngles.z);
	}

	[Fact]
	public void FuelDropsAQuarterEvery120SecondsIsSavedAndLosesWhenEmpty()
	{
		Play(2, "wait 120");
		// 120 s takes one quarter, and the low-fuel indicator is shown at 0.75.
		Assert.True(Car.fuel == 0.75f && Active("fuelInd"));
		Run("wait 180|load 2_Menu");
		Play(2);
		// At 300 s only two full 120 s steps have passed, so 0.5 is saved and reloaded on the next
		// visit.
		Assert.Equal(0.5f, Car.fuel);
		Run("wait 240");
		// 240 s more takes the last two quarters, and the level is lost while time remains.
		Assert.True(Active("losePanel") && Level.levelTime > 0);
	}

	[Fact]
	public void DashboardBeltSignalsLightsGearsCamerasAndMirror()
	{
		Play(1);
		Assert.Equal("Fasten your seat belt", Text("MnControlUI/infoLabel"));
		Run("click MnControlUI SeatBelt|click MnControlUI SetSignal 0");
		Assert.False(Active("seatBeltButton") || Active("iconBelt") || Active("infoObject"));
		Assert.True(Active("car/signals0") && Active("iconSignals0") && !Active("iconSignals1"));
		Run("click MnControlUI SetSignal 1|click MnControlUI FrontLightChange");
		Assert.True(Active("car/signals1") && !Active("MnControlUI/signals0"));
		Assert.True(Active("car/frontLights0") && !Active("car/frontLights1") && Active("iconLights1") && !Active("iconLights0"));
		Run("click MnControlUI FrontLightChange|click MnControlUI FrontLightChange");
		Assert.False(Active("car/frontLights0"));
		Run("click MnControlUI SetGear 0|click MnControlUI NextCam");
		Assert.True(Active("gearValues0") && Active("mirrorObj") && Active("cams1") && !Active("cams0"));
		QualitySettings.SetQualityLevel(0);
		Run("click MnControlUI SetGear 1|click MnControlUI SetGear 0");
		Assert.True(Active("mirrorCamObject") && Active("gearValues0"));
	}

	[Fact]
	public void ParkingWinsWithFourTriggersAndTheCarStopped()
	{
		// Three parkTrigger entries with the sensor only show the sensor UI and hide the arrow; a
		// win needs a fourth.
		Play(1, "wait 2|hit|enter ParkArea sensorTrigger|enter ParkArea parkTrigger|enter ParkArea parkTrigger|enter ParkArea parkTrigger|wait 0.1");
		Assert.True(Active("sensorUI") && !Active("ParkArea/arrow") && !Active("winPanel"));
		// The fourth entry happens while the car is moving, so it does not win.
		Run(drive, "wait 0.5|enter ParkArea parkTrigger|wait 0.5");
		Assert.False(Active("winPanel"));
		Run("axis Vertical 0|axis Jump 1|wait 2");
		// The money is the starting 500 plus the 2850 score.
		Assert.True(Active("winPanel") && !Active("sensorUI") && Text("MnScorePanel/scoreLabel") == "2850" && Player.money == 3350);
		// Restarting the game without clearing PlayerPrefs shows that the unlock and the level 1
		// score at index 1 were saved.
		Host.Start();
		Run("wait 0.02");
		Assert.True(Active("Level2/unlockObj") && Singleton<MnPlayer>.ins.levelSave.score[1] == 2850);
	}

	[Fact]
	public void WaitingAreaCountsDownAndFinishesOnce()
	{
		Play(1, "enter WaitArea bodyTrigger|wait 2");
		// After 2 of 5 seconds the label counts 3.
		Assert.True(Text("MnControlUI/infoLabel") == "Wait here\n3" && !Active("WaitArea/arrow"));
		Run("exit WaitArea bodyTrigger");
		Assert.True(Active("WaitArea/arrow") && !Active("infoObject"));
		// The 2 s before leaving plus these 3.1 s total 5.1 s, the same wait that finishes the
		// area in the leaderboard test, so the elapsed time survives the exit.
		Run("enter WaitArea bodyTrigger|wait 3.1");
		int money = Player.money;
		Run("wait 1");
		// One more second adds no money, so the finish pays once.
		Assert.True(Active("winPanel") && money > 500 && Player.money == money);
	}

	[Fact]
	public void DemoStepsGoInOrder()
	{
		Play(0, "click demoUI DemoNo 1");
		// Pressing step 1 before step 0 leaves the count at 0.
		Assert.True(Active("demoUI") && !Active("timerObj") && Controls.demoUI.count == 0);
		Run("click demoUI DemoNo 0|click demoUI DemoNo 1");
		Assert.True(Active("infoObjects2"));
		Run("click MnControlUI SetGear 1");
		Assert.True(!Active("infoObjects2") && Controls.demoUI.count == 3);
	}

	[Fact]
	public void MenuMoneyFacebookMapFreesAndUnlockAllCars()
	{
		Assert.True(Text("moneyLabel") == "500" && Active("fbConnect") && Active("unlockAllCars"));
		// With tweetUs already set, the frees menu disables the tweet button but keeps the
		// Facebook like.
		PlayerPrefs.SetInt("tweetUs", 1);
		Run("click MnGameUI SetMapButton true|click MnGameUI FreesMenu|click MnGameUI UnlockAllCarsSuccess");
		Assert.True(Active("mapButton") && !Active("backButton") && Active("freesUI") && !Active("unlockAllCars"));
		Assert.True(Singleton<MnGameUI>.ins.facebookLike.enabled && !Singleton<MnGameUI>.ins.tweetUs.enabled);
		// The unlock is written right away as JSON into the playerSave preference.
		Assert.Contains("\"uCars\":true", PlayerPrefs.GetString("playerSave"));
		Run("load 3_Garage|wait 0.02");
		Assert.False(Active("fbConnect"));
	}

	[Fact]
	public void RestorePurchasesReportsSuccessOrFailure()
	{
		SA_Singleton<UM_InAppPurchaseManager>.instance.MarkPurchased("cd2_unlockallcars");
		Run("click MnGameUI RestorePurchase");
		// The popup shows the wait text at once, and the result arrives only after the next step.
		Assert.Equal("Please wait...", Text("MnPopup/infoLabel"));
		Run("wait 0.02");
		Assert.True(Text("MnPopup/infoLabel") == "Purchases restored" && Player.uCars);
		SA_Singleton<UM_InAppPurchaseManager>.instance.restoreFails = true;
		Run("click MnGameUI RestorePurchase|wait 0.02");
		Assert.Equal("Restoring failed", Text("MnPopup/infoLabel"));
	}

	[Fact]
	public void LevelButtonsPopupAndAccept()
	{
		Assert.True(Active("Level0/fx2") && Active("Level1/lockObj") && !Active("Level1/scoreObject"));
		Run("click Level2 ButtonClick");
		Assert.True(Active("window") && Text("headerLabel") == "Lesson 2: Town");
		Run("click MnPopup Accept");
		// Lesson 2, an even level, goes to the garage (scene 3), while level 1 goes straight to
		// scene 4.
		Assert.Equal(3, Application.loadedLevel);
		Run("load 2_Menu|click Level1 ButtonClick|click MnPopup Accept");
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void LeaderboardSignsInThenShowsTheRank()
	{
		Run("click Level1 LeaderBoard|click Level0 LeaderBoard|wait 1.1");
		// The first sign-in click alone shows the rank, 0 before any score.
		Assert.True(Active("Level0/rankObject") && !Active("Level0/leaderBoardbutton") && Text("Level0/rankLabel") == "0");
		Play(1, "enter WaitArea bodyTrigger|wait 5.1|load 2_Menu|click Level1 LeaderBoard|wait 1.1");
		Assert.Equal("1", Text("Level1/rankLabel"));
	}

	[Fact]
	public void FreeModeGoesThroughTheGarageWithoutNavigation()
	{
		Run("click FreeLevel ButtonClick|click MnPopup Accept");
		Assert.True(Singleton<MnPlayer>.ins.levelSave.freeMode && Application.loadedLevel == 3);
		Run("wait 0.02|click MnGarageUI Play|wait 0.02");
		Assert.False(Active("navigationObj"));
	}

	[Fact]
	public void GarageBuysWithEnoughMoneyAndPicks()
	{
		Run("load 3_Garage|wait 0.02");
		ColorButton[] buttons = Singleton<MnGarageUI>.ins.colorSelect.colorButtons;
		// Color 0 is owned, so it shows no price; color 1 costs $200.
		Assert.True(!buttons[0].priceObj.activeSelf && buttons[1].priceObj.activeSelf && buttons[1].priceLabel.text == "$200");
		Run("click colorSelect SelectColor 1|click colorSelect SelectColor 2");
		// Buying color 1 leaves 300 of the 500, which is too little for color 2.
		Assert.True(Car.paint == 1 && !buttons[1].priceObj.activeSelf && Text("moneyLabel") == "300");
		Assert.Equal("Not enough money", Text("MnPopup/infoLabel"));
		Run("click wheelSelect SelectWheel 1|click colorSelect SelectColor 0|click MnGarageUI Play");
		// The wheel spends the last 300, while owned color 0 is free and color 1 stays owned.
		Assert.True(Player.money == 0 && Car.wheel == 1 && Car.paint == 0 && Car.paints[1] && Application.loadedLevel == 4);
	}
}
