/*
 * Spawns pooled coin effects that burst from a point, then after a short delay sends them all
 * flying to the currency display, where each one credits its value. The two drop methods differ in
 * prefab choice, spread and flight speed, and ManualCollect is their shared delayed step. Coins
 * the player already tapped are skipped because each effect collects only once. The instance
 * registers itself in Awake so other code reaches it through SceneInstance.
 */
using System.Collections;
using System.Collections.Generic;
using CalviNor;
using UnityEngine;

/// <summary>
/// Coin controller.
/// </summary>
public class CoinController : SceneInstance<CoinController>
{
    /// <summary>
    /// The monster gold drop position.
    /// </summary>
    public static readonly Vector3 monsterGoldDropPosition = new Vector3(0f, 2.0f, 0f);

    /// <summary>
    /// The currency icons.
    /// </summary>
    [SerializeField]
    private GameObject[] currencyIcons;

    /// <summary>
    /// The x range.
    /// 硬幣爆炸時候出現範圍.
    /// </summary>
    [SerializeField]
    private Vector2 xRange = new Vector2(-0.5f, 0.5f);

    /// <summary>
    /// The y range.
    /// 硬幣爆炸時候出現範圍.
    /// </summary>
    [SerializeField]
    private Vector2 yRange = new Vector2(1.7f, 2.0f);

    /// <summary>
    /// The coin colllect time.
    /// </summary>
    [SerializeField]
    private float coinCollectTime = 0.3f;

    /// <summary>
    /// The offline claim collect time.
    /// 收集離線資源時間.
    /// </summary>
    [SerializeField]
    private float offlineClaimCollectTime = 0.5f;

    /// <summary>
    /// Registers this object as the scene instance.
    /// </summary>
    private void Awake()
    {
        SceneInstance<CoinController>.instance = this;
    }

    #region Properties

    /// <summary>
    /// Gets the monster gold drop position.
    /// 怪物金幣掉落座標.
    /// </summary>
    /// <value>The monster gold drop position.</value>
    public static Vector3 MonsterGoldDropPosition
    {
        get
        {
            // Adds a random offset within a radius of 0.5, so each read gives a slightly different
            // point around (0, 2, 0).
            return monsterGoldDropPosition + (Vector3)Random.insideUnitCircle * 0.5f;
        }
    }

    /// <summary>
    /// Gets data with currency icons object.
    /// </summary>
    /// <value>The currency icons.</value>
    public GameObject[] CurrencyIcons
    {
        get
        {
            return currencyIcons;
        }
    }

    #endregion

    /// <summary>
    /// 啟動時候運行.
    /// </summary>
    // Use this for initialization
    private void Start()
    {
        // Objects on layer 8 ignore 2D physics collisions with each other.
        Physics2D.IgnoreLayerCollision(8, 8);
    }

    /// <summary>
    /// 於當前目標位置掉落硬幣爆炸動畫.
    /// </summary>
    /// <param name="amount">Amount.</param>
    /// <param name="coinValue">Coin Value.</param>
    /// <param name="isContainSpecial">Is contain special.</param>
    public void DropCoin(int amount, double coinValue, bool isContainSpecial)
    {
        // Drops Coin-type coins at the targeted enemy's position.
        var currentTank = SceneInstance<TankCenter>.Instance.GetTargetEnemyData(-1);
        DropCoin(amount, coinValue, currentTank.Position, Currency.Coin, isContainSpecial);
    }

    /// <summary>
    /// 硬幣掉落爆炸動畫.
    /// </summary>
    /// <param name="amount">設計掉落.</param>
    /// <param name="coinValue">硬幣價值.</param>
    /// <param name="position">創造物件與開始爆炸位置.</param>
    /// <param name="type">硬幣類型.</param>
    /// <param name="isContainSpecial">是否包含特殊硬幣.</param>
    public void DropCoin(int amount, double coinValue, Vector3 position, Currency type, bool isContainSpecial = false)
    {
        List<CoinEffect> effectList = new List<CoinEffect>();
        for (int index = 0; index < amount; index++)
        {
            CoinEffect coinEffect;
            Currency coinType = type;
            // Each coin has its own 0.005 chance, so 200 coins give one blue coin on average.
            if (isContainSpecial && Random.Range(0.0f, 1.0f) <= 0.005f) // 0.5% blue coin
            {
                coinType = Currency.BlueCoin;
            }
            // The prefab is picked by type, so CurrencyIcons must follow the Currency enum order.
            // A blue coin keeps that prefab, and only its currency reaches Explsion. The coin is
            // created at Vector3.one, and Explsion then moves it.
            GameObject coin = ReuseableObjectManager.Instantiate(CurrencyIcons[(int)type], Vector3.one, Quaternion.identity);
            coinEffect = coin.GetComponent<CoinEffect>();
            effectList.Add(coinEffect);
            coinEffect.Explsion(position, new Vector2(Random.Range(xRange.x, xRange.y), Random.Range(yRange.x, yRange.y)), coinValue, coinType);
        }
        // All coins from this drop are collected together after coinCollectTime seconds.
        StartCoroutine(ManualCollect(effectList, coinCollectTime));
    }

    /// <summary>
    /// 收集離線資源時候.
    /// </summary>
    /// <param name="amount">顯示金幣數量.</param>
    /// <param name="coinValue">金幣價值.</param>
    /// <param name="position">爆炸位置.</param>
    public void OfflineClaimCoinExplsion(int amount, double coinValue, Vector3 position)
    {
        List<CoinEffect> effectList = new List<CoinEffect>();
        for (int index = 0; index < amount; index++)
        {
            CoinEffect coinEffect;
            GameObject coin = ReuseableObjectManager.Instantiate(CurrencyIcons[0], Vector3.one, Quaternion.identity);
            coinEffect = coin.GetComponent<CoinEffect>();
            effectList.Add(coinEffect);
            // Offline coins always use the first prefab and spread wider and higher; a
            // timeModifier of 0.5 halves their flight time.
            coinEffect.Explsion(position, new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 2.0f)), coinValue, Currency.Coin, 0.5f);
        }
        StartCoroutine(ManualCollect(effectList, offlineClaimCollectTime));
    }

    /// <summary>
    /// 收集算是爆炸金幣.如果硬幣過多會在短時間內大量取得錢.
    /// 基本上應該要開始緩步取得爆炸硬幣.
    /// </summary>
    /// <returns>The collect.</returns>
    /// <param name="coinEffectList">Coin effect list.</param>
    /// <param name="collectTime">Collect time.</param>
    private IEnumerator ManualCollect(List<CoinEffect> coinEffectList, float collectTime)
    {
        // The delay lets the burst play out before collection starts.
        yield return new WaitForSeconds(collectTime);
        for (int index = 0; index < coinEffectList.Count; index++)
        {
            // Coins tapped during the wait are already collected, so AutoCollect leaves them
            // alone.
            coinEffectList[index].AutoCollect();
        }
    }
}
