/*
 * Wraps Google Play Games sign-in, leaderboard score submission and achievement unlocks behind a
 * singleton that is looked up lazily. Awake subscribes to the connection and achievement events,
 * and Start connects half a second later. A successful connection reloads achievements and submits
 * the stored highest score. The public methods act only while connected, and any exception they
 * raise is swallowed by an empty catch.
 */
using UnityEngine;
using System.Collections;

public class csGooglePlay : MonoBehaviour {

	private const string leaderboardId = "CgkIg-iiqMEZEAIQGw";

	private static csGooglePlay inst;
	public static csGooglePlay Inst
	{
		get
		{
			if(inst == null) {
				inst = FindObjectOfType<csGooglePlay>();
			}
			return inst;
		}
	}
	
	void Awake()
	{
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
		GooglePlayManager.ActionAchievementUpdated += OnAchievementUpdated;
	}
	
	IEnumerator Start()
	{
		yield return new WaitForSeconds(0.5f);
		GooglePlayConnection.Instance.Connect();
	}
	
	//        access to the leaderboard
	public void SummitScore(long score)
	{
		try {
			if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
				GooglePlayManager.Instance.SubmitScoreById(leaderboardId, score);
			}
		}
		catch {}
	}
	
	//          when conditions are met, achievement popup appears (unlocks an achievement)
	public void UnlockAcheive(string str)
	{
		try {
			if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
				// Unlocks only when the cached achievement is still in the revealed state, so one
				// that is already unlocked is not sent again.
				if (GooglePlayManager.Instance.GetAchievement(str).state == GPAchievementState.STATE_REVEALED) {
					GooglePlayManager.Instance.UnlockAchievementById(str);
				}
			}
		}
		catch {}
	}

	public void ShowAchievement()
	{
		try {
			if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
				GooglePlayManager.Instance.ShowAchievementsUI();
			}
			else {
				// When not connected, this starts a connection instead of showing the UI, so the
				// player must press again after signing in.
				GooglePlayConnection.Instance.Connect();
			}
		}
		catch {}
	}
	
	public void ShowLeaderBoards()
	{
		try {
			if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
				GooglePlayManager.Instance.ShowLeaderBoardById(leaderboardId);
			}
			else {
				GooglePlayConnection.Instance.Connect();
			}
		}
		catch {}
	}
	
	private void ActionConnectionResultReceived(GooglePlayConnectionResult result)
	{
		if (result.IsSuccess) {
			GooglePlayManager.Instance.LoadAchievements();
			SummitScore(csData.Inst.GetLong(csWords.HIGHEST));
		}
	}
	
	private void OnAchievementUpdated(GP_AchievementResult result)
	{
		GooglePlayManager.Instance.LoadAchievements();
	}
}
