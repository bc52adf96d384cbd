/*
 * Manages the four hero tank slots on screen. At Start it spawns four tank movements, assigns the
 * top-DPS heroes to slots in MappingOrder, and keeps a map from hero id to slot. Ids queued in
 * refreshTankInfoList get their sprite and level redrawn by UpdateTankInfo, and each frame copies
 * hero cooldown progress to the slot bars. It also supplies jittered target positions and routes
 * attack and hit messages.
 */
using System.Collections.Generic;
using UnityEngine;
using CalviNor;

public class TankCenter : SceneInstance<TankCenter> {

	/// <summary>
	/// Slots are filled in this order, so the first hero takes slot 2, the second takes slot 1,
	/// then slots 3 and 0.
	/// </summary>
	public readonly List<int> MappingOrder = new List<int>(){2,1,3,0};
	public Dictionary<int, TankMovement> TankInstanceMapping = new Dictionary<int, TankMovement>();


	protected List<int> refreshTankInfoList = new List<int>();

	public int InstanceMappedCount = 0;

	/// <summary>
	/// Per-axis scale of the random aim offset; a zero vector disables the offset.
	/// </summary>
	public Vector3 TargetError = Vector3.zero;

	protected string[] layoutGroupName = new string[] {"EnemyGroupA", "EnemyGroupB"};
	protected int layoutOrderCount;

	List<TankMovement> MovementList;

	void Awake () {
		instance = this;
	}


	void Start () {
		BuildTankInstanceMapping ();
	}

	void OnEnable () {
		ActionController.OnHeroUpgraded += OnHeroUpgraded;
	}

	void OnHeroUpgraded (int id, int amount) {
		// The id stays queued even if it has no slot yet, until the next UpdateTankInfo clears the
		// queue.
		this.refreshTankInfoList.Add (id);
		TankMovement tankMovement;
		if(TankInstanceMapping.TryGetValue (id, out tankMovement)) {
			tankMovement.TankUI.AddLevelUpEffect ();
			UpdateTankInfo ();
		}
	}

	void OnDisable () {
		ActionController.OnHeroUpgraded -= OnHeroUpgraded;
	}



	/// <summary>
	/// Gets the pos for next attack.
	/// </summary>
	/// <returns>The (vector) position.</returns>
	public TargetEnemyData GetTargetEnemyData (int index = -1) {
		TargetEnemyData targetEnemyData = DataCenter.Instance.CurrentEnemy.GetTargetEnemyData (index);
		// Each call adds a fresh random error, so repeated calls for the same enemy give slightly
		// different points.
		targetEnemyData.Position += GetRandomEmitError ();

		return targetEnemyData;
	}

	public TargetEnemyData GetTargetHeroPosition () {
		if (TankInstanceMapping.Count > 0) {
			List<TankMovement> tankMovementList = new List<TankMovement>(TankInstanceMapping.Values);
			// Picks a random mapped hero slot; with no heroes mapped it returns the origin.
			return new TargetEnemyData() { Position = tankMovementList[Random.Range (0, tankMovementList.Count)].transform.position + GetRandomEmitError() };
		} else {
			return new TargetEnemyData() { Position = Vector3.zero };
		}
	}

	public Vector3 GetRandomEmitError () {		
		// The offset lies in an ellipse with radii TargetError.x and TargetError.y; for example,
		// TargetError (2,1) and a circle point (0.5,-0.5) give (1,-0.5,0).
		Vector2 circle = Random.insideUnitCircle;
		return new Vector3 (TargetError.x * circle.x, TargetError.y * circle.y);
	}

	/// <summary>
	/// Gets the layout group.
	/// </summary>
	/// <returns>The layout group.</returns>
	public Transform GetLayoutGroup () {
		// The counter is incremented before use, so the first call returns EnemyGroupB, the next
		// EnemyGroupA, and they alternate after that.
		layoutOrderCount++;
		return ContainerManager.Instance.GetContainerByName (layoutGroupName [layoutOrderCount % layoutGroupName.Length]);
	}

	public void BuildTankInstanceMapping () {
		TankInstanceMapping = new Dictionary<int, TankMovement> ();
		MovementList = new List<TankMovement> ();

		// All four slots are spawned and set moving even if fewer heroes exist;
		// InstanceMappedCount counts only the slots that get a hero.
		for (int i = 0; i < 4; i++) {
			GameObject tank = ReuseableObjectManager.Instantiate ("Prefab/Character/Tank", ContainerManager.Instance.GetContainerByName ("TankGroup"));
			tank.transform.localScale = new Vector3 (-1.0f, 1.0f, 1.0f);
			TankMovement movement = tank.GetComponent<TankMovement>();
			movement.OnAnimationEnd += OnAnimationEnd;
			MovementList.Add (movement);
			movement.Move ();
		}

		List<TankDPS> sortedList = DataCenter.Instance.TopDPSTank;
		int heroCount = 0; 
		for (heroCount = 0; heroCount < sortedList.Count && heroCount < 4; heroCount ++) {
			int iD = sortedList [heroCount].Id;
			TankMovement movement = MovementList [MappingOrder [heroCount]];
			TankInstanceMapping.Add (iD, movement);
			refreshTankInfoList.Add (iD);
			movement.Idle ();
			InstanceMappedCount++;
		}
		UpdateTankInfo ();
	}

	public void UpdateTankInstanceMapping (int originTank, int newTank) {
		Hero hero;
		// While a slot is free, the new hero takes the next slot in MappingOrder and shows up.
		// Once all four are filled, the new hero takes over the outgoing hero's slot, which plays
		// Disappear. The redraw then waits for that animation's end through OnAnimationEnd.
		if (this.InstanceMappedCount < 4) {
			TankMovement movement = MovementList [MappingOrder [InstanceMappedCount]];
			TankInstanceMapping.Add (newTank, movement);
			refreshTankInfoList.Add (newTank);
			UpdateTankInfo ();
			movement.ShowUp ();

			InstanceMappedCount++;
		} else {
			if (TankInstanceMapping.ContainsKey (originTank)) {
				
				TankMovement movement = TankInstanceMapping [originTank];
				if(DataCenter.Instance.HeroDic.TryGetValue(originTank, out hero)){
					hero.TankObject.SetSwitch(1.0f);
				}
				movement.Disappear ();
				TankInstanceMapping.Remove (originTank);
				TankInstanceMapping [newTank] = movement;
				refreshTankInfoList.Add (newTank);

			} else {
				Debug.Log ("Have calculation error");
			}
		}
		if(DataCenter.Instance.HeroDic.TryGetValue(newTank, out hero)){
			// Both the outgoing and incoming heroes restart a one-second switch wait, so neither
			// fires during the swap.
			hero.TankObject.SetSwitch(1.0f);
		}
	}

	public void UpdateTankInfo () {
		foreach (int i in refreshTankInfoList) {
			TankMovement movement;
			Hero hero;
			if (TankInstanceMapping.TryGetValue (i, out movement) && DataCenter.Instance.HeroDic.TryGetValue (i, out hero)) {
				if (movement.TankUI != null) {
					movement.TankUI.TankImage.sprite = Singleton<SpriteDicCenter>.Instance.GetTankImageDic ().GetSpriteByName (hero.Data.PrefabName);
					movement.TankUI.TankDes.text = hero.Level.ToString ();
				}
				else {
					Debug.Log ("Cannot find Tank UI");
				}
			}
		}
		// The queue is replaced after each pass, so each request redraws an id once.
		refreshTankInfoList = new List<int> ();
	}

	public void UpdateTankProgress () {
		foreach (int i in TankInstanceMapping.Keys) {
			Hero hero;
			if (DataCenter.Instance.HeroDic.TryGetValue (i, out hero)) {
				TankInstanceMapping [i].TankUI.ProgressBar.fillAmount = hero.TankObject.ReserveProgress;
			}
		}
	}

	public void OnAnimationEnd(string animation) {
		switch (animation) {
		case "Disappear":
			UpdateTankInfo ();
			break;
		}
	}

	public Vector3 GetEmitPosition (int id) {
		TankMovement position;
		HeroData emitPosition;
		// A mapped hero fires from its slot; an unmapped one falls back to its configured global
		// emit point, then to a fixed default.
		if (TankInstanceMapping.TryGetValue (id, out position)) {
			return position.transform.position;
		} else if (DataCenter.HeroDataDic.TryGetValue (id, out emitPosition)) {
			return emitPosition.GlobalEmitPoint;
		} else {
			Debug.Log ("Cannot find tank id - " + id);
			return new Vector3 (-5.0f, 1.5f);
		}
	}

	public void Attack (object message) {
		// The message must be a TankAttackData, or the cast throws.
		TankAttackData data = (TankAttackData)message;
		// heroes tank attack
		TankMovement tankMovement;
		if (TankInstanceMapping.TryGetValue (data.AttackerId, out tankMovement))
			tankMovement.Attack ();
	}

	public void TankHit (object message) {
		TankAttackData data = (TankAttackData)message;
		// Attacker id 0 is the main tank's tap attack, which hurts the enemy at its stand index;
		// any other id is a hero, whose attack and unique skill are applied.
		if (data.AttackerId == 0) {
			// Main Tank
			DataCenter.Instance.CurrentEnemy.EnemyAnimation.Hurt (data.DamageType, data.EnemyData.StandIndex);
			SceneInstance<ActionController>.Instance.TapAttack (data.DamageType, data.Damage);

		} else {
			// heroes tank
			SceneInstance<ActionController>.Instance.HeroAttack (data.AttackerId, data.AttackerFrequency);
			DataCenter.Instance.ExecuteUniqueSkill ();
		}
	}

	void Update () {
		UpdateTankProgress ();
	}
}
