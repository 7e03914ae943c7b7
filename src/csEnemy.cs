/*
 * Drives one enemy: each time it is enabled, it walks right every frame unless attacking or
 * stunned, and is never left closer than 0.2 units past the player. It also polls, at a
 * stat-defined interval, for the player within range to start an attack. Death adds score, drops
 * coins, removes the enemy from the manager's list and counts the kill. When no enemies remain, it
 * calls Spawn and saves progress, then shows a soul and hides the body.
 */
using UnityEngine;
using System.Collections;
//몬스터 상태 및 이동
public class csEnemy : csUnit {
	//-----------상수-----------
	const float speed = 0.8f;
	//지속적으로 달린다!
	const string runMethod = "Run";
	//공격 애니메이션 트리거 이름
	const string attackStr = "ATTACK";
	//적을 찾는다!
	const string findtargetMethod = "FindTarget";	
	//상대 공격받았을때 넉백
	const string nuckbackMethod = "NuckBack";
	//넉백해주쟈
	const string nuckbackinitMethod = "NuckBackInit";
	//스턴발동
	const string stunMethod = "Stun2";
	//---------------------------

	//--------멤버변수------------
	[HideInInspector]
	public int line;
	public int id;
	public bool isBoss;
	
	//HpBar
	tk2dClippedSprite hpBar;
	Rect hpRect = new Rect(0, 0, 1, 1);
	Vector3 clampVec = Vector3.zero;
	//기본HP전체
	readonly Rect hpBasicRect = new Rect(0, 0, 1, 1);
	//---------------------------
	
	protected override void Awake() {
		base.Awake();
		hpBar = GetComponentInChildren<tk2dClippedSprite>();
	}

	
	protected override void OnEnable() {
		base.OnEnable();
		// Resets the HP bar to full each time the enemy is enabled.
		hpBar.ClipRect = hpBasicRect;
		StartCoroutine(runMethod);
		StartCoroutine(findtargetMethod);
	}


	IEnumerator Stun(float t) {
		// Stops any running Stun2 and restarts it a frame later with the new duration, so a fresh
		// stun replaces the old one and an earlier timer cannot restore movement early.
		StopCoroutine(stunMethod);
		yield return new WaitForEndOfFrame();
		StartCoroutine(stunMethod, t);
	}

	IEnumerator Stun2(float t) {
		canMove = false;
		yield return new WaitForSeconds(t);
		canMove = true;
	}

	IEnumerator Run() {
		while(true) {
			if(isAttack == false && canMove == true) {
				chTf.Translate(Vector3.right * speed * Time.deltaTime);
			}
			//플레이어보다 앞에서 멈추도록!
			float x = Mathf.Clamp(chTf.position.x, csGameManager.Inst.playerSc.chTf.position.x + 0.2f, float.MaxValue);
			clampVec.x = x;
			clampVec.y = chTf.position.y;
			clampVec.z = chTf.position.z;
			chTf.position = clampVec;

			yield return null;
		}
	}
	
	IEnumerator FindTarget() {
		while(true) {
			//주인공이 죽었다면 공격 하지 말아라다?
			if(csGameManager.Inst.playerSc.uState == csUnit.UNITSTATE.DEATH) {
				// Ends polling once the player is dead; only another OnEnable starts it again.
				break;
			}
			if(isAttack == false) {
				csPlayer cu = GetTarget();
				if(cu) {
					targetSc = cu;
					AniSwing();
					AttackTrue();
				}
			}
			yield return new WaitForSeconds( statSc.FindGap );
		}
	}
	/// <summary>
	/// 사정거리 안에 있으면 플레이어를, 없으면 null을 반환
	/// </summary>
	csPlayer GetTarget() {
		float f = Mathf.Abs(chTf.position.x - csGameManager.Inst.playerSc.chTf.position.x);
		if(f < statSc.Range) {
			return csGameManager.Inst.playerSc;
		}
		return null;
	}
	
	/// <summary>
	/// The enemy leaves enemyList before NumberOfEnemyCheck, so the last death sees an empty list
	/// and triggers the spawn and save. Score is wave times id, e.g. wave 10 and id 3 add 30.
	/// </summary>
	protected override void Death() {
		//스코어 더해주!
		csGameManager.Inst.scoreSc.ScoreUpdate(csSpawnManager.Inst.wave * id);

		//이런 골드를 드랍해주에에엥!
		csGameManager.Inst.DropCoins(statSc.Gold, chTf.position);

		//죽었으니 프인터야~잘가~
		csGameManager.Inst.enemyList.Remove(this);

		//킬수 추가버꾸궁~~~~~
		csData.Inst.kill++;

		//남은 몬스터 확인하고
		NumberOfEnemyCheck();

		//영혼표시하고
		ShowSoul();

		//사라져주고
		HideBody();

		base.Death();
	}

	public void ImmediateDeath() {
		Death();
	}
	
	void ShowSoul() {
		Transform soul = csObjectPool.Inst.GetSoul();
		soul.position = chTf.position;
		soul.gameObject.SetActive(true);
	}

	void HideBody() {
		chGo.SetActive(false);
	}
	
	protected override void UpdateHP() {
		// Clips the bar width to the HP ratio, e.g. 30 of 120 HP gives width 0.25.
		hpRect.width = (float)statSc.CHP / statSc.MHP;
		hpBar.ClipRect = hpRect;
	}
	
	//몬스터가 없다면 몬스터 소환!함@
	void NumberOfEnemyCheck() {
		if(csGameManager.Inst.enemyList.size == 0) {
			csSpawnManager.Inst.Spawn();
			//항상 킬수 차이 필수!
			csGameManager.Inst.ProgressSave();
		}
	}
	
	void AniSwing() {
		animator.SetTrigger(attackStr);
	}
	
	void OnEndAttackAnimation() {
		// Clearing isAttack lets Run move again and FindTarget look for a new target.
		isAttack = false;
	}
}
