/*
 * When pressed, plays the shared button sound and opens the platform leaderboard.
 */
using UnityEngine;

public class RankingButton : GameButton {

	#region implemented abstract members of GameButton

	public override void PressAction () {

		SoundsManager.the.buttonsSound.Play();
		Social.ShowLeaderboardUI ();
	}

	#endregion
}
