using UnityEngine;
using System.Collections;

// the knight: runs right, strikes the nearest monster in reach
public class csPlayer : csUnit {
	public float speed = 2f;	// run speed (monsters walk at 0.8)

	public void AniRun() {
		animator.SetTrigger("RUN");
	}

	// runs while it has no living target and is not swinging
	IEnumerator Run() {
		while(true) {
			if(!isAttack && (targetSc == null || targetSc.uState == UNITSTATE.DEATH)) {
				chTf.Translate(Vector3.right * speed * Time.deltaTime);
			}
			yield return null;
		}
	}

	IEnumerator FindTarget() {
		while(uState != UNITSTATE.DEATH) {
			if(!isAttack) {
				targetSc = GetTarget();
				if(targetSc) {
					animator.SetTrigger("ATTACK");
					AttackTrue();
				}
			}
			yield return new WaitForSeconds(statSc.FindGap);
		}
	}

	// nearest living monster within Range, or null
	csUnit GetTarget() {
		csUnit best = null;
		float min = statSc.Range;
		BetterList<csEnemy> l = csGameManager.Inst.enemyList;
		for(int i = 0; i < l.size; i++) {
			float f = Mathf.Abs(l[i].chTf.position.x - chTf.position.x);
			if(l[i].uState != UNITSTATE.DEATH && f < min) {
				min = f;
				best = l[i];
			}
		}
		return best;
	}

	// each blow charges the berserker gauge
	public override void OnHit() {
		base.OnHit();
		csGaugeManager.Inst.PlusSkillTime();
	}

	void OnEndAttackAnimation() {
		isAttack = false;
	}

	protected override void Death() {
		base.Death();
		StopAllCoroutines();
		animator.SetTrigger("DEATH");
		csGameManager.Inst.Fail();
		csGameManager.Inst.OpenFailBox();
	}
}
