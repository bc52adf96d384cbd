/*
 * Spawns and pools weak points on the current enemy. While a normal monster is alive, each timer
 * tick rolls against GetProbability and creates a weak point when none is active, reusing a pooled
 * object if there is one. Round-dependent helpers give the spawn chance, travel speed, lifetime
 * and size. Handlers return themselves to the pool when they end, and all are stopped when a
 * normal monster dies or leaves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CalviNor;

public class WeakPointGenerator : SceneInstance<WeakPointGenerator> {

	/// <summary>
	/// Inactive weak point objects ready for reuse; weakPointList holds every created handler,
	/// pooled or active.
	/// </summary>
	private Stack<GameObject> usableWeakPointObject = new Stack<GameObject>();
	private List<WeakPointHandler> weakPointList = new List<WeakPointHandler>();

    private bool isGenerate = false;
    private Vector2[] pointList = { new Vector2(0, 2.46f), new Vector2(0, 0.88f) };
    private float[] radiusList = { 0.95f, 1.04f };

    public static Vector2 WeakPointCenterPosition {
        get {
            TargetEnemyData data = DataCenter.Instance.CurrentEnemy.GetTargetEnemyData(-1);
            return PGMath.ToVector2(data.Position);
        }
    }
	
	void Awake () {
		instance = this;
	}

 	void OnEnable()
	{
        ActionController.OnMonsterBeKilled += OnMonsterBeKilled;
        // Leaving a boss battle goes through the same handler, which only acts for
        // EnemyType.Normal.
        ActionController.OnLeaveBossBattle += OnMonsterBeKilled;
        ActionController.OnMonsterGenerated += OnMonsterGenerated;
        InGameTimer.TimeUpdateEvent += TimeUpdateEvent;
	}

	void OnDisable()
	{
        ActionController.OnMonsterBeKilled -= OnMonsterBeKilled;
        ActionController.OnLeaveBossBattle -= OnMonsterBeKilled;
        ActionController.OnMonsterGenerated -= OnMonsterGenerated;
        InGameTimer.TimeUpdateEvent -= TimeUpdateEvent;
    }

    void OnMonsterGenerated(EnemyType type)
    {
        if (type == EnemyType.Normal) isGenerate = true;
    }

    void OnMonsterBeKilled(EnemyType type)
    {
        if (type == EnemyType.Normal)
        {
            isGenerate = false;
            StopAllWeakPoints();
        } 
    }

    void TimeUpdateEvent()
    {
        // Random.Range(0f, 1f) can return 1, so a probability of 1 or more always passes; the
        // WeakPointCount check allows only one active weak point.
        if (isGenerate && Random.Range(0f, 1f) <= GetProbability() && WeakPointCount < 1)
        {
            GenerateWeakPoint();
        }
    }

    /// <summary>
    /// 목록중에 사용중인 WeakPoint의 개수
    /// </summary>
    public int WeakPointCount {
        // Every handler is in the list, so subtracting the pooled ones leaves those in use: 3
        // created with 2 pooled gives 1.
        get { return weakPointList.Count - usableWeakPointObject.Count; }
    }

    public void GenerateWeakPoint()
    {
        Vector3 position = WeakPointCenterPosition;
        GameObject handler = null;
        // Reuses a pooled object if there is one; otherwise loads and instantiates the prefab and
        // adds its handler to the list.
        if (usableWeakPointObject.Count > 0)
        {
            handler = usableWeakPointObject.Pop();
        }
        if (handler != null)
        {
            handler.transform.localScale = GetSize() * Vector3.one;
            handler.transform.position = position;
            handler.SetActive(true);
        }
        else
        {
            handler = (Resources.Load("Prefab/Effect/WeakpointAnimation") as GameObject).ToInstantiate(transform);
            weakPointList.Add(handler.GetComponent<WeakPointHandler>());
            handler.transform.localScale = GetSize() * Vector3.one;
            handler.transform.position = position;
        }
        handler.GetComponent<WeakPointHandler>().StartWeakPoint();
    }

    public float GetProbability()
    {
        // Forced weak points return 2, above any roll, so one spawns on the first tick that has
        // none active.
        if (DataCenter.Instance.ActiveForceWeakPoint) return 2;
        int currentStage = DataCenter.Instance.CurrentStage.CurrentRound;

        float Function(int x) {
            // x / 10 is integer division, so the chance drops in steps of ten rounds: round 57
            // gives 0.25 * (1 - 5 * 0.04) = 0.2.
            return 0.25f * (1 - x / 10 * 0.04f);
        }

        float MAX = Function(200);
        float MIN = 0.8f;
        // The artifact frequency modifier adds a quarter of its value; the bounds passed are
        // Function(200) = 0.05 and 0.8.
        return Calculation.Clamp(Function(currentStage) + DataCenter.Instance.ArtifactEffect.WeakPointFrequencyModifier * 0.25f, MAX, MIN);
    }

    public float GetSpeed()
    {
        int currentStage = DataCenter.Instance.CurrentStage.CurrentRound;

        float Function(int x)
        {
            // Speed grows every five rounds: round 12 gives 2 * 0.08 = 0.16. The upper bound is
            // Function(200) = 3.2, and the artifact speed modifier divides the result.
            return 1 * (x / 5 * 0.08f);
        }

        float MIN = 0;
        float MAX = Function(200);
        return Calculation.Clamp(Function(currentStage) / (1 + DataCenter.Instance.ArtifactEffect.WeakPointSpeedModifier), MIN, MAX);
    }

    public float GetDuration()
    {
        int currentStage = DataCenter.Instance.CurrentStage.CurrentRound;

        float Function(int x)
        {
            // Lifetime shrinks every ten rounds: round 100 gives 7.5 * (1 - 0.3) = 5.25; the
            // bounds are Function(200) = 3 and 10.
            return 7.5f * (1 - x / 10 * 0.03f);
        }

        float MIN = Function(200);
        float MAX = 10;
        return Calculation.Clamp(Function(currentStage), MIN, MAX);
    }

    public float GetSize()
    {
        int currentStage = DataCenter.Instance.CurrentStage.CurrentRound;

        float Function(int x)
        {
            // Scale shrinks every ten rounds: round 35 gives 1 - 3 * 0.04 = 0.88, plus the
            // artifact area modifier; the bounds are Function(150) = 0.4 and 1.
            return 1 * (1 - x / 10 * 0.04f);
        }

        float MIN = Function(150);
        float MAX = 1;
        return Calculation.Clamp(Function(currentStage) + DataCenter.Instance.ArtifactEffect.WeakPointAreaModifier * 1, MIN, MAX);
    }

    public float GetRadius()
    {
        return 1.5f;
    }

    public void AddUsableWeakPointObject(GameObject go)
    {
        go.SetActive(false);
        usableWeakPointObject.Push(go);
    }

    public void RemoveWeakPoint(WeakPointHandler handler)
    {
        if (weakPointList.Contains(handler))
        {
            weakPointList.Remove(handler);
        }
    }

    public void StopAllWeakPoints()
    {
        for (int i = 0; i < weakPointList.Count; i++)
        {
            // Only moving points are ended, because ending one pushes it onto the pool and a
            // stopped one is already there.
            if (weakPointList[i].IsMoving)
            {
                weakPointList[i].EndWeakPoint();
            }
        }
    }

    public Vector3 GetFoucsPoint()
    {
        // Range with int bounds excludes the top, so the index is 0 or 1; the result is a random
        // point inside that circle, with z = 0.
        int index = Random.Range(0, pointList.Length);
        return (Vector3)Random.insideUnitCircle * radiusList[index] + (Vector3)pointList[index];
    }

}
