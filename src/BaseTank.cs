/*
 * Fires a pooled projectile from one point to another and reports the attack through two events.
 * Activate must run first to set the id, effect paths, speed and path type. Attack then spawns the
 * projectile, plays it along the chosen path and raises OnAttackAnimationStart. When the animator
 * reports arrival, it spawns the explosion, deactivates the projectile and raises
 * OnAttackAnimationHit with the same TankAttackData.
 */
using CalviNor;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A concrete subclass, so the generic UnityEvent can be serialized and wired up in the inspector.
/// </summary>
[System.Serializable]
public class TankAnimationCallback : UnityEvent<object>
{

}


public class BaseTank : MonoBehaviour
{
    [SerializeField]
    protected int id;
    [SerializeField]
    protected string visualObjectPath;
    [SerializeField]
    protected string explsionObjectPath;
    [SerializeField]
    protected PointToPointAnimator.PathType pathType;
    [SerializeField]
    protected float speed = 1f;

    /// <summary>
    /// Set only by Activate; while it is false, Attack only logs and returns null.
    /// </summary>
    protected bool isInit = false;

    /// <summary>
    /// Callback when attack animation start and
    /// callback object should be a TankAttackData(Attacker data and target data)
    /// </summary>
    public TankAnimationCallback OnAttackAnimationStart = new TankAnimationCallback();

    /// <summary>
    /// Callback when attack animation finish(hit target) and
    /// callback object should be a TankAttackData(Attacker data and target data)
    /// </summary>
    public TankAnimationCallback OnAttackAnimationHit = new TankAnimationCallback();

    public virtual void Activate(int id, string effectName, string explsion, float speed, int pathType)
    {
        this.id = id;
        this.visualObjectPath = effectName;
        this.explsionObjectPath = explsion;
        this.speed = speed;
        // The int must match a PointToPointAnimator.PathType value.
        this.pathType = (PointToPointAnimator.PathType) pathType;
        isInit = true;
    }

    public virtual PointToPointAnimator Attack(Vector3 origin, Vector3 target, float duration, TankAttackData data, bool autoDirection = true)
    {
        if (isInit)
        {
            // Spawned at origin through ReuseableObjectManager, under the battle effect container;
            // an animator is added if the object lacks one.
            var go = ReuseableObjectManager.Instantiate(visualObjectPath, origin, Quaternion.identity);
            go.transform.SetParent(SceneInstance<BattleEffect>.Instance.transform);
            var pp = go.GetComponent<PointToPointAnimator>();

            if (pp == null)
            {
                pp = go.AddComponent<PointToPointAnimator>();
            }
            pp.SetAutoDirection(autoDirection, 90f);
            pp.SetCallback(delegate {
                // The explosion uses the projectile's position on arrival, and the projectile is
                // hidden before the hit event runs.
                TriggerExplsion(go.transform.position);
                go.SetActive(false);

                AttackAnimationHit(data);

            });
            pp.Play(origin, target, duration, pathType);

            // The start event fires in the same call, after Play, and always before the hit event.
            AttackAnimationStart(data);
            return pp;
        }

        Debug.Log("Please init animation data!");
        return null;
    }

    protected virtual void AttackAnimationStart(TankAttackData data)
    {        
        OnAttackAnimationStart.Invoke(data);
    }

    protected virtual void AttackAnimationHit(TankAttackData data)
    {      
        OnAttackAnimationHit.Invoke(data);
    }

    /// <summary>
    /// No explosion is spawned when the explosion path is empty.
    /// </summary>
    public virtual void TriggerExplsion(Vector3 p)
    {
        if (!string.IsNullOrEmpty(explsionObjectPath))
        {
            var ex = ReuseableObjectManager.Instantiate(explsionObjectPath, SceneInstance<BattleEffect>.Instance.transform);
            ex.transform.position = p;
            ex.SetActive(true);
        }
    }

}

public class TankAttackData
{
    /// <summary>
    /// Attacker id
    /// </summary>
    public int AttackerId { get; set; }

    /// <summary>
    /// Reserver reserve bar elapse speed(Progress per second)
    /// </summary>
    public float AttackerFrequency { get; set; }

    /// <summary>
    /// Attacker damage type
    /// </summary>
    public AttackType DamageType { get; set; }

    /// <summary>
    /// Attacker damage
    /// </summary>
    public double Damage { get; set; }

    /// <summary>
    /// Target data
    /// </summary>
    public TargetEnemyData EnemyData { get; set; }
}

public class TargetEnemyData
{
    public EnemyType EvilTankType { get; set; }
    public int StandIndex { get; set; }
    public Vector3 Position { get; set; }
}
