/*
 * The player's tank. Tap attacks fire from the pointer's world position at the current target
 * enemy. Its bullet and explosion paths can be swapped and later restored from the values captured
 * at activation.
 */
using UnityEngine;

public class MainTank : BaseTank {

	protected string originalBullet = string.Empty;
	protected string originalExplosion = string.Empty;



	public MainTank () {

	}

	public override void Activate (int id, string effectName, string explsion, float speed, int pathType) {
		base.Activate (id, effectName, explsion, speed, pathType);

		// Kept so that SetBackOriginalBullet can undo a later SetBullet.
		this.originalBullet = effectName;
		this.originalExplosion = explsion;
	}

	public void SetActiveSkillAnimation (string skillName) {

	}

	public void SetGeneralAttackAnimation (AttackType type) {
		TargetEnemyData targetEnemy = SceneInstance<TankCenter>.Instance.GetTargetEnemyData ();

		// Shots start at the pointer converted to world space; the flight time is distance over
		// speed, so 6 units at speed 12 takes 0.5 s.
		Vector3 origin = PGMath.ClearZ (Camera.main.ScreenToWorldPoint (Input.mousePosition));
		Vector3 target = targetEnemy.Position;
		double damage = DataCenter.Instance.GetTapDamage (ref type);
		// AttackerId 0 marks the main tank, and TankCenter.TankHit uses it to route the hit to tap
		// damage.
		this.Attack (origin, target, Vector3.Distance (origin, target) / speed, new TankAttackData () { AttackerId = 0, AttackerFrequency = 1.0f, DamageType = type, Damage = damage, EnemyData = targetEnemy }, true);
	}

	public void SetBackOriginalBullet () {
		this.SetBullet ( this.originalBullet , this.originalExplosion);

	}

	public void SetBullet (string bulletPath, string explosionPath) {
		
		this.visualObjectPath = bulletPath;
		this.explsionObjectPath = explosionPath;
	}

	protected override void AttackAnimationHit (TankAttackData data) {
		base.AttackAnimationHit (data);
		CalviNor.Singleton<CalviNor.SoundManager>.Instance.Play ("Tap_Hit");
		SceneInstance<BattleEffect>.Instance.MainTankDamageEffect (data);
	}
}
