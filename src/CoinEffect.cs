/*
 * Handles one pooled coin. Explsion places it and pushes it with a physics force, and Collect
 * sends it along a curved path to its currency's display target. The animator's callback End
 * credits the value through ActionController and deactivates the object. isCollected makes the
 * automatic and the tapped path collect each coin only once.
 */
using UnityEngine;

/// <summary>
/// 硬幣特效.
/// </summary>
public class CoinEffect : MonoBehaviour
{
    /// <summary>
    /// 硬幣剛體.
    /// </summary>
    [SerializeField]
    private Rigidbody coinRigidbody;
    /// <summary>
    /// 這個硬幣的收集判定.
    /// </summary>
    [SerializeField]
    private Collider coinCollider;
    /// <summary>
    /// 硬幣動畫.
    /// </summary>
    [SerializeField]
    private PointToPointAnimator animator;
    /// <summary>
    /// 硬幣渲染.
    /// </summary>
    [SerializeField]
    private Renderer coinRenderer;

    /// <summary>
    /// 是否已收集.
    /// </summary>
    private bool isCollected;
    /// <summary>
    /// 硬幣價值.
    /// </summary>
    private double coinValue;
    /// <summary>
    /// 硬幣目標位置.
    /// </summary>
    private Vector3 target;
    /// <summary>
    /// 硬幣類型.
    /// </summary>
    private Currency currencyType = Currency.NA;
    /// <summary>
    /// 播放時間修正.
    /// </summary>
    private float timeModifier = 1.0f;

    /// <summary>
    /// 添加硬幣移動目標結束時候回呼.
    /// </summary>
    private void Start()
    {
        // Registered once; End then runs every time the animator finishes a path.
        animator.SetCallback(End);
    }

    /// <summary>
    /// 爆炸效果.
    /// </summary>
    /// <param name="position">硬幣發射位置.</param>
    /// <param name="force">硬幣分散方向與力量.</param>
    /// <param name="coinValue">硬幣價值.</param>
    /// <param name="type">硬幣類型種類.</param>
    /// <param name="timeModifier">Time modifier.</param>
    public void Explsion(Vector3 position, Vector2 force, double coinValue, Currency type, float timeModifier = 1)
    {
        transform.position = position;
        this.coinValue = coinValue;
        this.timeModifier = timeModifier;
        SetType(type);
        // State is reset because the object is reused. Zeroing the velocity keeps a previous
        // flight's motion from adding to the new force.
        isCollected = false;
        coinRigidbody.velocity = Vector2.zero;
        AddForce(force);
    }

    /// <summary>
    /// 設置硬幣種類.
    /// </summary>
    /// <param name="type">Type.</param>
    public void SetType(Currency type)
    {
        // The work is skipped when the type is unchanged, which keeps the cached target for a
        // reused coin. Starting at NA makes the first call run it. The sorting order is ten times
        // the enum value; for example, value 2 gives 20.
        if (currencyType != type)
        {
            currencyType = type;
            int sorting = (int)type;
            coinRenderer.sortingLayerName = "UI";
            coinRenderer.sortingOrder = sorting * 10;
            target = SceneInstance<CurrencyAnimation>.Instance.GetTarget(type);
        }
    }

    /// <summary>
    /// 設置硬幣離散力量.
    /// </summary>
    /// <param name="force">Force.</param>
    public void AddForce(Vector2 force)
    {
        coinRigidbody.AddForce(force);
    }

    /// <summary>
    /// 自動收集.
    /// </summary>
    public void AutoCollect()
    {
        if (!isCollected)
        {
            isCollected = true;
            Collect();
        }
    }

    /// <summary>
    /// 主動收集.
    /// </summary>
    /// <param name="isClick">If set to <c>true</c> is click.</param>
    public void ActiveCollect(bool isClick)
    {
        if (!isCollected)
        {
            isCollected = true;
            Collect();
            // A tap also plays a sound and shows the value as floating text; automatic collection
            // does neither.
            CalviNor.SoundManager.Instance.Play("Coin");
            SceneInstance<BattleEffect>.Instance.GenerateCoinTextEffect(coinValue, transform.position);
        }
    }

    /// <summary>
    /// 收集.將硬幣移動至目標.並開啟收集明細.
    /// </summary>
    private void Collect()
    {
        SceneInstance<CurrencyAnimation>.Instance.FadeIn(currencyType);
        // Flight time is 0.8 to 1.2 seconds times timeModifier, for example 0.4 to 0.6 for offline
        // coins. The end point is the target shifted by -5 on z.
        animator.Play(transform.position, target + new Vector3(0f, 0f, -5.0f), Random.Range(0.8f, 1.2f) * timeModifier, PointToPointAnimator.PathType.RandomCurve);
    }

    /// <summary>
    /// 移動/收集結束.
    /// </summary>
    private void End()
    {
        switch (currencyType)
        {
            case Currency.Coin:
            case Currency.BlueCoin:
                SceneInstance<ActionController>.Instance.GainMainCurrency(coinValue);
                break;
            case Currency.Gem:
                // Gems and keys are credited as whole numbers with Math.Round, which rounds halves
                // to even, so 2.5 gives 2. Other currencies credit nothing here but still play the
                // animation.
                SceneInstance<ActionController>.Instance.GainRainPremiumCurrency((int)System.Math.Round(coinValue));
                break;
            case Currency.Key:
                SceneInstance<ActionController>.Instance.GainRainRelics((int)System.Math.Round(coinValue));
                break;
        }
        SceneInstance<CurrencyAnimation>.Instance.Play(currencyType);
        // Deactivated so it no longer shows; a later Explsion readies it again.
        gameObject.SetActive(false);
    }
}
