using UnityEngine;

// base of the knight (csPlayer) and the monsters (csEnemy): state, numbers and the blow
public class csUnit : MonoBehaviour {
	public enum UNITSTATE { LIVE, DEATH }

	[HideInInspector] public UNITSTATE uState;
	[HideInInspector] public Transform chTf;
	[HideInInspector] public GameObject chGo;
	[HideInInspector] public csStat statSc;
	[HideInInspector] public Animator animator;
	[HideInInspector] public bool isAttack;
	[HideInInspector] public bool canMove;
	[HideInInspector] public csUnit targetSc;

	protected virtual void Awake() {
		chTf = transform;
		chGo = gameObject;
		statSc = GetComponent<csStat>();
		animator = GetComponent<Animator>();
	}

	// alive, full HP, free
	protected virtual void OnEnable() {
		uState = UNITSTATE.LIVE;
		statSc.CHP = statSc.MHP;
		isAttack = false;
		canMove = true;
		targetSc = null;
	}

	public void AttackTrue() {
		isAttack = true;
	}

	// ATTACK clip event: the blow lands on targetSc (0 miss, 1 critical, 2 hit)
	public virtual void OnHit() {
		csUnit t = targetSc;
		if(uState == UNITSTATE.DEATH || t == null || t.uState == UNITSTATE.DEATH) { return; }
		csStat ts = t.statSc;
		int code = 2, dmg = 0;
		if(Random.Range(0f, 100f) < ts.Lk + ts.Fa) {
			code = 0;
		}
		else {
			float f = Mathf.Max(1, statSc.At - ts.Df) * ts.DmgRate;
			if(Random.Range(0f, 100f) < statSc.Lk + statSc.Ct) {
				code = 1;
				f *= statSc.CtDmg;
			}
			dmg = Mathf.Max(1, Mathf.RoundToInt(f));
		}
		Transform hud = csObjectPool.Inst.GetHUD();
		hud.position = t.chTf.position;
		hud.gameObject.SetActive(true);	// first: an inactive object gets no message
		hud.SendMessage("SetColorCode", code);
		if(code == 0) { return; }
		hud.SendMessage("SetLabel", dmg);

		ts.CHP = Mathf.Max(0, ts.CHP - dmg);
		t.UpdateHP();
		if(ts.CHP == 0) { t.Death(); }
	}

	protected virtual void UpdateHP() {
	}

	protected virtual void Death() {
		uState = UNITSTATE.DEATH;
		isAttack = false;
	}
}
