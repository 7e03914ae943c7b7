using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

// sends the run's results to Unity Analytics
public class UnityAnalyticsIntegration : MonoBehaviour {

	static UnityAnalyticsIntegration inst;
	public static UnityAnalyticsIntegration Inst
	{
		get
		{
			if(inst == null) {
				inst = FindObjectOfType<UnityAnalyticsIntegration>();
			}
			return inst;
		}
	}

	// one game-over event: wave reached, kills, gold and gems of the run
	public void GameOver()
	{
		Analytics.CustomEvent("gameOver", new Dictionary<string, object> {
			{ "wave", csSpawnManager.Inst.wave },
			{ "kills", csData.Inst.kill },
			{ "gold", csGameManager.Inst.ACC_GOLD },
			{ "gems", csGameManager.Inst.ACC_GEM }
		});
	}
}
