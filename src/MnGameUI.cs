/*
 * Runs the menu overlay: the money label, the avatar, the social buttons and the purchase restore
 * flow. UpdateAll refreshes every element from MnPlayer and is called after any change to money or
 * purchases. RestorePurchase registers success and failure callbacks on MnPurchase, starts the
 * restore, and reports the result in MnPopup.
 */
using UnityEngine;
using Prime31;

public class MnGameUI : Singleton<MnGameUI>
{
	public UILabel moneyLabel;
	public GameObject allUI, generalUI, storeUI, unlockAllCarsUI, freesUI;
	public BoxCollider facebookLike, tweetUs;
	public GameObject fbConnect;
	public TweenAlpha panelAlpha;
	public GameObject backButton, mapButton;
	public UI2DSprite playerAvatar;
	public static bool justStarted = true;

	void Start()
	{
		justStarted = true;
		Clean();
	}

	public void Clean()
	{
		UpdateAll();
		allUI.SetActive(true);
		generalUI.SetActive(true);
	}

	public void SetMapButton(bool value)
	{
		mapButton.SetActive(value);
		backButton.SetActive(!value);
	}

	public void SetFacebookButton()
	{
		fbConnect.SetActive(!Singleton<MnPlayer>.ins.profile.fbLog);
		// The connect button shows only while the player is not logged in, and only in scene index
		// 2.
		if (Application.loadedLevel != 2) { fbConnect.SetActive(false); }
	}

	public void UpdateAll()
	{
		moneyLabel.text = Singleton<MnPlayer>.ins.playerSave.money.ToString();
		playerAvatar.sprite2D = Singleton<MnPlayer>.ins.profile.pPicS;
		SetFacebookButton();
		// The level map may be absent from the current scene, so its button is updated only when
		// one exists.
		if (Singleton<MnLevelMap>.ins !=  null) {
			Singleton<MnLevelMap>.ins.unlockAllCars.SetActive(!Singleton<MnPlayer>.ins.playerSave.uCars);
		}
	}

	public void FreesMenu()
	{
		// Deactivating and then reactivating makes the panel's components run OnDisable and
		// OnEnable again. Each button stays clickable only while its stored flag is still 0.
		freesUI.SetActive(false);
		facebookLike.enabled = PlayerPrefs.GetInt("facebookLike", 0) == 0;
		tweetUs.enabled = PlayerPrefs.GetInt("tweetUs", 0) == 0;
		freesUI.SetActive(true);
	}

	public void UnlockAllCarsSuccess()
	{
		Singleton<MnPlayer>.ins.playerSave.uCars = true;
		Singleton<MnPlayer>.ins.Save();
		UpdateAll();
	}

	public void RestorePurchase()
	{
		// Replaces, rather than appends to, both callback lists, so only these handlers run for
		// this restore.
		Singleton<MnPurchase>.ins.onRestoreSuccess.Clear();
		System.Collections.Generic.List<EventDelegate> successDelegs = new System.Collections.Generic.List<EventDelegate>();
		EventDelegate.Set(successDelegs, () => {RestoreSuccess();});
		Singleton<MnPurchase>.ins.onRestoreSuccess = successDelegs;
		Singleton<MnPurchase>.ins.onRestoreFail.Clear();
		System.Collections.Generic.List<EventDelegate> failDelegs = new System.Collections.Generic.List<EventDelegate>();
		EventDelegate.Set(failDelegs, () => {RestoreFailed();});
		Singleton<MnPurchase>.ins.onRestoreFail = failDelegs;
		Singleton<MnPurchase>.ins.RestorePurchases();

		Singleton<MnPopup>.ins.Show(null);
		Singleton<MnPopup>.ins.infoLabel.text = Localization.Get("waiting");
	}

	private void RestoreSuccess()
	{
		// Ownership is taken from the purchase manager, so a restore can also clear the unlock.
		Singleton<MnPlayer>.ins.playerSave.uCars = SA_Singleton<UM_InAppPurchaseManager>.instance.IsProductPurchased("cd2_unlockallcars");
		Singleton<MnPopup>.ins.Show(null);
		Singleton<MnPopup>.ins.infoLabel.text = Localization.Get("restored");
		Singleton<MnPlayer>.ins.Save();
		UpdateAll();
	}

	private void RestoreFailed()
	{
		Singleton<MnPopup>.ins.Show(null);
		Singleton<MnPopup>.ins.infoLabel.text = Localization.Get("failed");
	}
}
