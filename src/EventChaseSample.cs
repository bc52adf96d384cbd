/*
 * Subscribes to every static ActionController event while enabled and removes the same
 * subscriptions when disabled, so a disabled or destroyed object is no longer called. Each handler
 * is an empty place to add a reaction.
 */
using UnityEngine;
using CalviNor;

public class EventChaseSample : MonoBehaviour {
    /// <summary>
    /// Each handler's parameter list must match its event's delegate. Main currency arrives as a
    /// double, while premium currency, relics and prestige amounts arrive as longs.
    /// </summary>
    private void OnEnable()
    {
        ActionController.OnTap += OnTap;
        ActionController.OnAttacked += OnAttacked;
        ActionController.OnMonsterBeKilled += OnMonsterBeKilled;
        ActionController.OnMonsterGenerated += OnMonsterGenerated;
        ActionController.OnActiveSkillUsed += OnActiveSkillUsed;
        ActionController.OnPremiumCurrencyIncreased += OnPremiumCurrencyIncreased;
        ActionController.OnMainCurrencyIncreased += OnMainCurrencyIncreased;
        ActionController.OnRelicsIncreased += OnRelicsIncreased;
        ActionController.OnHeroUpgraded += OnHeroUpgraded;
        ActionController.OnHeroPurchased += OnHeroPurchased;
        ActionController.OnHeroRevived += OnHeroRevived;
        ActionController.OnActiveSkillUpgraded += OnActiveSkillUpgraded;
        ActionController.OnPassiveSkillUpgraded += OnPassiveSkillUpgraded;
        ActionController.OnArtifactUpgraded += OnArtifactPurchased;
        ActionController.OnArtifactPurchased += OnArtifactPurchased;
        ActionController.OnStorePurchased += OnStorePurchased;
        ActionController.OnStageCompleted += OnStageCompleted;
        ActionController.OnGamePrestiged += OnGamePrestiged;
        ActionController.OnFairyPresentCollected += OnFairyPresentCollected;
    }
    /// <summary>
    /// Each unsubscription must name the same handler as its subscription in OnEnable, or the
    /// delegate stays attached to the static event.
    /// </summary>
    private void OnDisable()
    {
        ActionController.OnTap -= OnTap;
        ActionController.OnAttacked -= OnAttacked;
        ActionController.OnMonsterBeKilled -= OnMonsterBeKilled;
        ActionController.OnMonsterGenerated -= OnMonsterGenerated;
        ActionController.OnActiveSkillUsed -= OnActiveSkillUsed;
        ActionController.OnPremiumCurrencyIncreased -= OnPremiumCurrencyIncreased;
        ActionController.OnMainCurrencyIncreased -= OnMainCurrencyIncreased;
        ActionController.OnRelicsIncreased -= OnRelicsIncreased;
        ActionController.OnHeroUpgraded -= OnHeroUpgraded;
        ActionController.OnHeroPurchased -= OnHeroPurchased;
        ActionController.OnHeroRevived -= OnHeroRevived;
        ActionController.OnActiveSkillUpgraded -= OnActiveSkillUpgraded;
        ActionController.OnPassiveSkillUpgraded -= OnPassiveSkillUpgraded;
        ActionController.OnArtifactUpgraded -= OnArtifactPurchased;
        ActionController.OnArtifactPurchased -= OnArtifactPurchased;
        ActionController.OnStorePurchased -= OnStorePurchased;
        ActionController.OnStageCompleted -= OnStageCompleted;
        ActionController.OnGamePrestiged -= OnGamePrestiged;
        ActionController.OnFairyPresentCollected -= OnFairyPresentCollected;
    }

    /// <summary>
    /// Raised with no arguments, so nothing about the tap is available here.
    /// </summary>
    private void OnTap()
    {

    }

    /// <summary>
    /// Receives the attack type, the same enum the enemy animation code uses to skip hurt
    /// animations for Heroes attacks.
    /// </summary>
    private void OnAttacked(AttackType type)
    {

    }

    /// <summary>
    /// Generation and kill events both pass an EnemyType, so one handler body can be shared if the
    /// reaction is the same.
    /// </summary>
    private void OnMonsterGenerated(EnemyType type)
    {
        
    }

    private void OnMonsterBeKilled(EnemyType type)
    {

    }

    private void OnActiveSkillUsed(int id)
    {

    }

    private void OnPremiumCurrencyIncreased(long amount)
    {
        
    }

    private void OnMainCurrencyIncreased(double amount)
    {

    }

    private void OnRelicsIncreased(long amount)
    {
        
    }

    /// <summary>
    /// Receives an id and an amount, the only hero event here with two arguments.
    /// </summary>
    private void OnHeroUpgraded(int id, int amount)
    {

    }

    private void OnHeroPurchased(int id)
    {

    }

    private void OnHeroRevived(int id)
    {

    }

    private void OnActiveSkillUpgraded(int id)
    {

    }

    private void OnPassiveSkillUpgraded(int id)
    {

    }

    private void OnArtifactUpgraded(int id)
    {

    }

    private void OnArtifactPurchased(int id)
    {

    }

    private void OnStorePurchased(int id)
    {

    }

    /// <summary>
    /// Receives the level as an int.
    /// </summary>
    private void OnStageCompleted(int level)
    {

    }

    private void OnGamePrestiged(long amount)
    {

    }

    private void OnFairyPresentCollected()
    {

    }
}
