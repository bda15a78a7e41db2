/*
 * Connects to Google Play Games through Unity's Social API. Start activates the Play Games
 * platform with debug logging, LogIn authenticates the local user, and the leaderboard methods
 * show the board or post scores, logging the result. Scores are sent only while authenticated, to
 * the ID stored at leaderboardIndex in leaderboard.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class GPlayManager : MonoBehaviour{

	public List<string> leaderboard;

	void Start(){
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
	}
	public void LogIn(){
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				Debug.Log("Login Sucess");
			} else {
				Debug.Log("Login failed");
			}
		});
	}

	public bool IsLoggedIn(){
		return Social.localUser.authenticated;
	}

	public void OnShowLeaderBoard() {
		Social.ShowLeaderboardUI();
	}

	public void OnAddScoreToLeaderBoard(int score, int leaderboardIndex) {
		if (Social.localUser.authenticated) {
			Social.ReportScore(score, leaderboard[leaderboardIndex], (bool success) => {
				if (success) {
					Debug.Log("Update Score Success");
				} else {
					Debug.Log("Update Score Fail");
				}
			});
		}
	}

	public void OnAddScoreToLeaderBoard(float score, int leaderboardIndex) {
		if (Social.localUser.authenticated) {
			// Float scores are sent as truncated hundredths, so 12.345 becomes 1234.
			Social.ReportScore((long)(score*100), leaderboard[leaderboardIndex], (bool success) => {
				if (success) {
					Debug.Log("Update Score Success");
				} else {
					Debug.Log("Update Score Fail");
				}
			});
		}
	}

	/// <summary>
	/// The cast relies on PlayGamesPlatform being the active Social platform, which Activate in
	/// Start sets.
	/// </summary>
	public void OnLogOut() {
		((PlayGamesPlatform)Social.Active).SignOut();
	}
}
