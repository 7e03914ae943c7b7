using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// hands out hidden copies of coins, items, souls and csHUD labels; makes one when none is free
public class csObjectPool : MonoBehaviour {
	public Transform[] coins;	// 6 coin prefabs, small to big
	public Transform[] items;	// 0 gem, 1 key
	public Transform soul;
	public Transform hud;	// label prefab (UILabel + csHUD), hides itself
	public float life = 1f;	// coins, items, souls and potions hide after this

	Dictionary<Transform, List<Transform>> pools = new Dictionary<Transform, List<Transform>>();

	static csObjectPool inst;
	public static csObjectPool Inst {
		get {
			if(inst == null) {
				inst = FindObjectOfType<csObjectPool>();
			}
			return inst;
		}
	}

	public Transform GetCoins(int i) { return Get(coins[i], true); }
	public Transform GetItem(int i) { return Get(items[i], true); }
	public Transform GetSoul() { return Get(soul, true); }
	public Transform GetHUD() { return Get(hud, false); }

	// an inactive copy of prefab p (beside it); hide: put away after life seconds
	public Transform Get(Transform p, bool hide) {
		List<Transform> l;
		if(!pools.TryGetValue(p, out l)) {
			pools[p] = l = new List<Transform>();
		}
		Transform t = l.Find(x => !x.gameObject.activeSelf);
		if(t == null) {
			t = Instantiate(p);
			t.gameObject.SetActive(false);
			t.parent = p.parent;
			l.Add(t);
		}
		if(hide) { StartCoroutine(Hide(t.gameObject)); }
		return t;
	}

	IEnumerator Hide(GameObject go) {
		yield return new WaitForSeconds(life);
		go.SetActive(false);
	}
}
