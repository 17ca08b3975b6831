/*
 * Shows the lose panel, or the win panel with a score that updates the level's best score, the
 * player's money and, when connected, the leaderboard named after the level.
 */
using UnityEngine;

public class MnScorePanel : Singleton<MnScorePanel>
{
	public GameObject winPanel, losePanel;
	public UILabel scoreLabel;

	public void SetWinPanel()
	{
		LevelSave levelSave = Singleton<MnPlayer>.ins.levelSave;
		// 10 points for each second left, less 100 for each penalty.
		int score = Mathf.Max(0, (int)Singleton<MnLevel>.ins.levelTime * 10 - Singleton<MnLevel>.ins.penalty * 100);
		winPanel.SetActive(true);
		scoreLabel.text = score.ToString();
		// The cast truncates levelTime before the multiply: 120.7 with 2 penalties gives 1200 -
		// 200 = 1000. A level with no stored score reads 0, and Set grows the array.
		if (score > levelSave.score.Get(levelSave.curLevel)) { ArrayEx.Set(ref levelSave.score, levelSave.curLevel, score, true); }
		levelSave.Save();
		// Money grows by the whole score on every win, not only on a new best.
		Singleton<MnPlayer>.ins.playerSave.money += score;
		Singleton<MnPlayer>.ins.Save();
		if (SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
			SA_Singleton<UM_GameServiceManager>.instance.SubmitScore("Mission_" + levelSave.curLevel.ToString(), score);
		}
	}

	public void SetLosePanel()
	{
		losePanel.SetActive(true);
	}
}
