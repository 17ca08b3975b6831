/*
 * Drives the level-select map and the tutorial hints. Each level button reads its unlocked state,
 * score and highlight from MnPlayer's level save when enabled. A click opens MnPopup with
 * level-specific texts and colors. Accepting shows an ad, records the chosen level and free-mode
 * flag in the level save, and loads either the garage or the driving scene.
 */
using UnityEngine;
using Prime31;

public class DemoUI : MonoBehaviour
{
	public int count;
	public GameObject[] infoObjects;

	public void DemoNo(int value)
	{
		// Advances only for the step it expects, so repeated or out-of-order calls are ignored.
		// With count 2, DemoNo(2) hides all hints, shows hint 3 if it exists, and sets count to 3.
		if (value == count) {
			foreach (GameObject go in infoObjects) {
				go.SetActive(false);
			}
			if (infoObjects.Length > (value + 1)) {
				infoObjects[value + 1].SetActive(true);
			}
			count++;
		}
	}
}

public class FreeLevelButton : MonoBehaviour
{
	public bool isUnlocked;
	public GameObject lockObj, unlockObj;
	public UI2DSprite sprite;
	public string acceptKey = "selectLevel";
	public TweenRotation fx1, fx2;
	public Color headerColor, bgColor, acceptColor;

	void OnEnable()
	{
		// Free mode unlocks together with the last level slot.
		SetUnlocked(Singleton<MnPlayer>.ins.levelSave.unlocked.Get(Singleton<MnLevelMap>.ins.levelButtons.Length - 1));
	}

	public void SetUnlocked(bool value)
	{
		isUnlocked = value;
		lockObj.SetActive(!value);
		unlockObj.SetActive(value);
		fx1.enabled = value;
		fx1.enabled = value;
		fx2.gameObject.SetActive(value);
		fx2.gameObject.SetActive(value);
		fx2.enabled = value;
	}

	public void ButtonClick()
	{
		Singleton<MnAssets>.ins.questCharacterSprite = sprite.sprite2D;
		System.Collections.Generic.List<EventDelegate> acceptDelegs = new System.Collections.Generic.List<EventDelegate>();
		EventDelegate.Set(acceptDelegs, () => {AcceptDelegs();});
		Singleton<MnPopup>.ins.Show(acceptDelegs, null);
		Singleton<MnPopup>.ins.headerLabel.text = Localization.Get("headerLevelFreeMode");
		Singleton<MnPopup>.ins.infoLabel.text = Localization.Get("infoLevelFreeMode");
		Singleton<MnPopup>.ins.headerLabel.color = headerColor;
		Singleton<MnPopup>.ins.bgSprite.color = bgColor;
		Singleton<MnPopup>.ins.SetSprite(sprite.sprite2D);
		Singleton<MnPopup>.ins.acceptSprite.color = acceptColor;
		Singleton<MnPopup>.ins.acceptLabel.text = Localization.Get(acceptKey);
	}

	public void AcceptDelegs()
	{
		Singleton<MnUltimate>.ins.ShowAd();
		Singleton<MnPlayer>.ins.levelSave.freeMode = true;
		// Free mode always starts from level 0 and goes through the garage.
		Singleton<MnPlayer>.ins.levelSave.nextLevel = 0;
		Singleton<MnLoader>.ins.LoadLevel("3_Garage", true);
	}
}

public class LevelButton : MonoBehaviour
{
	public byte id;
	public QuestType questType;
	public bool isUnlocked;
	public GameObject lockObj, unlockObj;
	public UI2DSprite sprite;
	public string acceptKey = "selectLevel";
	public TweenRotation fx1, fx2;
	public GameObject scoreObject;
	public UILabel scoreLabel;
	public string leaderBoard;
	public GameObject rankObject;
	public UILabel rankLabel;
	public GameObject leaderBoardbutton;
	public Color headerColor, bgColor, acceptColor;

	void OnEnable()
	{
		SetUnlocked(Singleton<MnPlayer>.ins.levelSave.unlocked.Get(id));
	}

	public void SetUnlocked(bool value)
	{
		isUnlocked = value;
		lockObj.SetActive(!value);
		unlockObj.SetActive(value);
		fx1.enabled = value;
		// The rotation effects end up following only whether this is the next level to play. Score
		// and leaderboard show whenever the level is unlocked.
		fx1.enabled = id == Singleton<MnPlayer>.ins.levelSave.nextLevel;
		fx2.gameObject.SetActive(value);
		fx2.gameObject.SetActive(id == Singleton<MnPlayer>.ins.levelSave.nextLevel);
		fx2.enabled = id == Singleton<MnPlayer>.ins.levelSave.nextLevel;

		scoreObject.SetActive(value);
		leaderBoardbutton.SetActive(value);
		if (value) {
			scoreLabel.text = Singleton<MnPlayer>.ins.levelSave.score.Get(id).ToString();
		}
	}

	public void LeaderBoard()
	{
		if (SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
			SA_Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardUI("Mission_" + id.ToString());
			// The rank is read 1 s after the board opens.
			Invoke("LateRank", 1);
		} else {
			MnGameService.GameServiceLogin();
		}
	}

	void LateRank()
	{
		leaderBoardbutton.SetActive(false);
		rankObject.gameObject.SetActive(true);
		rankLabel.text = SA_Singleton<UM_GameServiceManager>.Instance.GetCurrentPlayerScore("Mission_" + id.ToString(), UM_TimeSpan.ALL_TIME, UM_CollectionType.GLOBAL).Rank.ToString();
		// A rank of -1 is shown as 0.
		if (rankLabel.text == "-1") { rankLabel.text = "0"; }
	}

	public void ButtonClick()
	{
		Singleton<MnAssets>.ins.questCharacterSprite = sprite.sprite2D;
		System.Collections.Generic.List<EventDelegate> acceptDelegs = new System.Collections.Generic.List<EventDelegate>();
		EventDelegate.Set(acceptDelegs, () => {AcceptDelegs();});
		Singleton<MnPopup>.ins.Show(acceptDelegs, null);
		Singleton<MnPopup>.ins.headerLabel.text = Localization.Get("headerLevel" + id.ToString());
		Singleton<MnPopup>.ins.infoLabel.text = Localization.Get("infoLevel" + id.ToString());
		Singleton<MnPopup>.ins.headerLabel.color = headerColor;
		Singleton<MnPopup>.ins.bgSprite.color = bgColor;
		Singleton<MnPopup>.ins.SetSprite(sprite.sprite2D);
		Singleton<MnPopup>.ins.acceptSprite.color = acceptColor;
		Singleton<MnPopup>.ins.acceptLabel.text = Localization.Get(acceptKey);
	}

	public void AcceptDelegs()
	{
		Singleton<MnUltimate>.ins.ShowAd();
		Singleton<MnPlayer>.ins.levelSave.freeMode = false;
		Singleton<MnPlayer>.ins.levelSave.nextLevel = id;
		// Car quests go through the garage. Every other type loads scene index 4 directly, as
		// MnGarageUI.Play does.
		if (questType == QuestType.Car) {
			Singleton<MnLoader>.ins.LoadLevel("3_Garage", true);
		} else {
			Singleton<MnLoader>.ins.LoadLevel(4, true);
		}
	}
}

public class MnLevelMap : Singleton<MnLevelMap>
{
	public GameObject unlockAllCars;
	public LevelButton[] levelButtons;
}
