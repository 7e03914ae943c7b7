using UnityEngine;

// the run's score; the best is kept and sent to the leaderboard
public class csScoreManager : MonoBehaviour {
	public UILabel scoreLbl;
	long score;

	public void ScoreUpdate(int s) {
		score += s;
		scoreLbl.text = score.ToString("n0");
	}

	public void SummitScore() {
		if(score > csData.Inst.GetLong(csWords.HIGHEST)) {
			csData.Inst.Set(csWords.HIGHEST, score);
		}
		csGooglePlay.Inst.SummitScore(csData.Inst.GetLong(csWords.HIGHEST));
	}
}
