/*
 * Groups the tanks of one enemy encounter and forwards lifecycle commands to each member. Attacks
 * are accepted only after the first member reports the end of its Idle animation, which also tells
 * the action controller that the enemy is ready.
 */
using UnityEngine;

public class MassEvilTank :object{
	public EvilTank[] EvilTankTeam;
	protected bool isAllowAttack;

	public MassEvilTank () {
	}
	/// <summary>
	/// A valid index returns that member's position. Otherwise a random member is picked and its
	/// index is written back through ref, so the caller learns which one was used. Any exception,
	/// such as an empty or null team, falls back to the default container position.
	/// </summary>
	public Vector3 GetPosition (ref int index) {
		try {
		if (index >= 0 && index < this.EvilTankTeam.Length)
			return this.EvilTankTeam [index].EvilTankUI.GetPosition ();
		else
		{
			
				index = Random.Range (0, EvilTankTeam.Length);
				return this.EvilTankTeam [index].EvilTankUI.GetPosition ();
		}
		}
		catch {
			return DefaultPosition;
		}
	}
	public Vector3 DefaultPosition{
		get{ 
			return ContainerManager.Instance.GetContainerByName ("DefaultEnemyPosition").position;
		}
	}

	public bool IsAllowAttack {
		get {
			return isAllowAttack;
		}
	}

	public void Init () {
		foreach (EvilTank tank in EvilTankTeam) {
			tank.Init ();
		}
		// Only the first member's animation-end events are followed, so its timing stands for the
		// whole group.
		EvilTankTeam [0].movement.OnAnimationEnd += OnAnimationEnd;
	}
	public void Idle () {
		EvilTankTeam.Invoke ("Idle", 0.0f);
	}
	public void Move () {
		EvilTankTeam.Invoke ("Move", 0.0f);
	}

	public void ShowUp () {
		EvilTankTeam.Invoke ("ShowUp", 0.0f);

	}

	public void TankReady () {
		SceneInstance<ActionController>.Instance.MonsterReadyForFight ();
	}

	public void Hurt (AttackType type,int enemyIndex) {
		// Hits are ignored before the group is ready, after Die, or when the index is past the end
		// of the team.
		if(IsAllowAttack && this.EvilTankTeam.Length>enemyIndex)
		this.EvilTankTeam [enemyIndex].Hurt (type);
	}

	public void Die () {
		SetActiveGoldEffect (false);
		SetActiveForceMonsterGoldEffect (false);
		isAllowAttack = false;
		EvilTankTeam [0].movement.OnAnimationEnd -= OnAnimationEnd;
		// In a larger group every member gets SetDie at once, then each Die runs after a random
		// delay of up to 0.3 s so the deaths are staggered.
		if (EvilTankTeam.Length > 1) {
			EvilTankTeam.Invoke("SetDie", 0.0f);
			foreach (EvilTank tank in EvilTankTeam) {
				tank.Invoke ("Die", Random.Range (0, 0.3f));
			}
		} else {
			EvilTankTeam.Invoke ("Die", 0.0f);
		}
	}

	public void SetActiveGoldEffect (bool active) {
		foreach(EvilTank tank in EvilTankTeam) {
			tank.SetActiveGoldEffect (active);
		}
	}

	public void SetActiveForceMonsterGoldEffect (bool active) {
		foreach(EvilTank tank in EvilTankTeam) {
			tank.SetActiveForceMonsterGoldEffect (active);
		}
	}



	public void DestroyCurrentTank () {
		for (int i =0; i < EvilTankTeam.Length; i ++) {
			EvilTankTeam [i].DestroyTank ();
		}
	}

	public void OnAnimationEnd(string animation) {
		switch (animation) {
		case "Hurt":
			break;
		case "Die":
			break;
		case "ShowUp":
			break;
		case "Idle":
			isAllowAttack = true;
			TankReady ();
			break;
		}
	}

}
