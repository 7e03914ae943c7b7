using UnityEngine;

// puts each wave's monsters a little ahead of the knight
public class csSpawnManager : MonoBehaviour {
	public csEnemy[] enemies;	// monster prefabs, one picked at random
	public csEnemy boss;	// boss prefab (last wave of a stage)
	public int count = 3;	// monsters per wave
	public float ahead = 4f, gap = 1f;	// distance of the first from the knight, between them
	[HideInInspector] public int wave;

	static csSpawnManager inst;
	public static csSpawnManager Inst {
		get {
			if(inst == null) {
				inst = FindObjectOfType<csSpawnManager>();
			}
			return inst;
		}
	}

	void Start() {
		wave = csData.Inst.wave;
	}

	public void Spawn() {
		wave++;
		// WavePerStage must not be zero. On a boss wave the boss replaces only the last monster.
		bool bossWave = wave % csData.Inst.WavePerStage == 0;
		Vector3 pos = csGameManager.Inst.playerSc.chTf.position;
		for(int i = 0; i < count; i++) {
			bool b = bossWave && i == count - 1;
			csEnemy e = csObjectPool.Inst.Get((b ? boss : enemies[Random.Range(0, enemies.Length)]).transform, false).GetComponent<csEnemy>();
			e.isBoss = b;
			int m = b ? 5 : 1;
			csStat s = e.GetComponent<csStat>();
			// For example, at wave 5 a monster has MHP 60, At 8, Df 2 and Gold 30. A boss has MHP
			// 300, At 16 and Gold 150.
			s.MHP = (20 + 8 * wave) * m;
			s.At = (3 + wave) * (b ? 2 : 1);
			s.Df = wave / 2;
			s.Lk = 3;
			s.Gold = (5 + 5 * wave) * m;
			// With count 3, they stand 4, 5 and 6 units right of the knight.
			e.transform.position = pos + Vector3.right * (ahead + i * gap);
			csGameManager.Inst.enemyList.Add(e);
			e.gameObject.SetActive(true);
		}
	}
}
