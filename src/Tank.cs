/*
 * Hero tank that fires on its own. After Activate, Update advances a timer; once the timer reaches
 * the target time, Repeat fires at the current target and restarts the timer with the attack
 * frequency. Idle, Cooling and Switching all wait this way, and SetSwitch restarts the wait with
 * its own time.
 */
using UnityEngine;
using CalviNor;

public class Tank : BaseTank {
	public enum TankStatus {Idle, Attacking, Cooling, End, Switching};

	public TankStatus CurrentStatus;

	protected float targetTime = 1.0f;
	[SerializeField]
	protected float startTime;
	[SerializeField]
	protected float attackFrequency;
	protected float waitingTime;

	public void SetSwitch (float switchTime = 1.0f) {
		CurrentStatus = TankStatus.Switching;
		waitingTime = 0.0f;
		targetTime = switchTime;
	}

	/// <summary>
	/// Interface for UI progress 
	/// </summary>
	/// <value>The reserve progress.</value>
	public float ReserveProgress {
		get {
			if (CurrentStatus == TankStatus.Cooling) {
				// Cooling progress rises from 0 to 1, so 0.5 s into a 2 s frequency gives 0.25;
				// every other state reports 0.
				return waitingTime / targetTime;
			}
			return 0.0f;
		}
	}

	/// <summary>
	/// Sets the configurations for this tank.
	/// </summary>
	/// <param name="id">Tool's Id.</param>
	/// <param name="startTime">Time to start first attack.</param>
	/// <param name="frequency">Frequency between each attack.</param>
	/// <param name="bullet">Bullet prefab path.</param>
	/// <param name="explsion">Explsion prefab path</param>
	/// <param name="curveType">Bullet curve type.</param>
	public virtual void Activate (int id, float startTime, float frequency, string bullet, string explsion, float speed, int curveType) {
		// Before the first shot the wait is startTime; Repeat then changes it to the frequency.
		this.startTime = startTime;
		this.attackFrequency = frequency;
		CurrentStatus = TankStatus.Idle;
		waitingTime = 0.0f;
		targetTime = startTime;
		base.Activate (id, bullet, explsion, speed, curveType);
	}

	/// <summary>
	/// This overload only logs and skips the base setup, so timing values come in only through the
	/// longer overload.
	/// </summary>
	public override void Activate (int id, string bullet, string explsion, float speed, int pathType) {
		Debug.Log ("Dont use this for init tank!");
	}


	protected virtual void Update () {
		waitingTime += Time.deltaTime;
		switch (CurrentStatus) {
		case TankStatus.Idle:
			if (waitingTime >= targetTime) {
				Repeat ();
			}
			break;
		case TankStatus.Cooling:
			if (waitingTime >= targetTime) {
				Repeat ();
			}
			break;	
		case TankStatus.Switching:
			if (waitingTime >= targetTime) {
				Repeat ();
			}
			break;
		}
	}

	public virtual void Repeat () {
		TargetEnemyData targetEnemy = GetTarget ();
		Vector3 origin = GetOriginPosition ();
		// The origin is the tank's slot position from TankCenter, and the damage type is always
		// Heroes.
		float duration = Vector3.Distance (origin, targetEnemy.Position) / speed;
		Attack (origin, targetEnemy.Position, duration, new TankAttackData () { AttackerId = id, AttackerFrequency = attackFrequency, DamageType = AttackType.Heroes, EnemyData = targetEnemy }, true);
		CurrentStatus = TankStatus.Cooling;
		waitingTime = 0.0f;
		targetTime = attackFrequency;
	}

	public virtual TargetEnemyData GetTarget () {
		return  SceneInstance<TankCenter>.Instance.GetTargetEnemyData();
	}

	public virtual Vector3 GetOriginPosition () {
		return SceneInstance<TankCenter>.Instance.GetEmitPosition (id);
	}
}
