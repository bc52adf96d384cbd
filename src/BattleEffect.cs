/*
 * Scene singleton that spawns battle feedback. Floating damage and coin numbers come from a reuse
 * pool and are placed under TextEffectContainer. Skill hit effects are parented to this object,
 * and a shadow-clone attacker is built on first use. MainTankDamageEffect picks text size, start
 * point and camera shake from the attack type, and the Generate methods take one pooled text
 * object per repetition and play it.
 */
using System.Collections;
using UnityEngine;
using CalviNor;

public class BattleEffect : SceneInstance<BattleEffect>
{
    public const string PassiveEffectPath = "Prefab/Effect/PassiveSkills/";

    string damageTextPrefab = "Prefab/Effect/DamageEffectObject";
    string coinTextPrefab = "Prefab/Effect/DropCoinEffectObject";

    BombingHandler shadowClone;
    /// <summary>
    /// These values are cast to int and passed to FloatInEffect.Play as the font size, so Advance
    /// text is the largest at 50.
    /// </summary>
    public enum DamageLevel
    {
        Advance = 50,
        Critical = 40,
        Normal = 30
    }

    private void Awake()
    {
        instance = this;
    }
    public void MainTankDamageEffect(TankAttackData data)
    {
        switch (data.DamageType)
        {
            case AttackType.Normal:
                // Normal and Critical numbers rise one unit from the enemy position; only Critical
                // also shakes the camera.
                BattleEffect.Instance.GenerateDamageEffect(data.Damage,
                    data.EnemyData.Position,
                    data.EnemyData.Position + new Vector3(0, 1),
                    DamageLevel.Normal);
                break;
            case AttackType.Critical:
                CameraShaker.Instance.Shake(CameraShaker.IntensityLevel.Low);
                BattleEffect.Instance.GenerateDamageEffect(data.Damage,
                      data.EnemyData.Position,
                      data.EnemyData.Position + new Vector3(0, 1),
                      DamageLevel.Critical);
                break;
            case AttackType.WeakPoint:
            case AttackType.Advance:
                CameraShaker.Instance.Shake(CameraShaker.IntensityLevel.Middle);
                // The last pointer or touch position is converted through the main camera, so the
                // number appears where the player tapped rather than on the enemy.
                Vector3 coinFire = PGMath.ClearZ(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                BattleEffect.Instance.GenerateDamageEffect(data.Damage,
                    coinFire,
                    coinFire + new Vector3(0, 1),
                    DamageLevel.Advance);
                break;
        }
    }

    /// <summary>
    /// Only isLarger is passed on here: it picks the color, and placement is left to FloatInEffect.
    /// </summary>
    public void GenerateDamageEffect(double value, bool isLarger = false, int amount = 1)
    {
        string damage = value.ToDecimalDisplay();
        for (int i = 0; i < amount; i++)
        {
            FloatInEffect effect = GetDamageEffect(isLarger);
            effect.Play(damage, isLarger);
        }
    }

    public void GenerateShadowCloneDamageEffect(double value, Vector3 from, Vector3 to, DamageLevel level, int amount = 1)
    {
        // Unlike GenerateDamageEffect, this spreads the copies over time, one every 0.05 seconds,
        // in a coroutine that stops if this object is deactivated.
        StartCoroutine(GenerateShadowCloneDamageEffectInPeriod(value, from, to, (int)level, amount, 0.05f));
    }

    private IEnumerator GenerateShadowCloneDamageEffectInPeriod(double value, Vector3 from, Vector3 to, int fontSize, int amount, float peroid)
    {
        string text = value.ToDecimalDisplay();
        for (int i = 0; i < amount; i++)
        {
            FloatInEffect effect = GetDamageEffect(true);
            // Each copy gets the same random offset of at most 0.1 units on both ends, so stacked
            // numbers do not sit exactly on top of each other.
            var noise = (PGMath.ClearZ(Random.insideUnitSphere) * 0.1f);
            effect.transform.transform.position = from + noise;
            effect.Play(text, from + noise, to + noise, fontSize);
            yield return new WaitForSeconds(peroid);
        }
    }

    public void GenerateDamageEffect(double value, Vector3 from, Vector3 to, DamageLevel level, int amount = 1)
    {
        string damage = value.ToDecimalDisplay();
        for (int i = 0; i < amount; i++)
        {
            // This overload always passes true, so every level gets CriticalDamageColor.
            FloatInEffect effect = GetDamageEffect(true);
            effect.transform.transform.position = from;
            effect.Play(damage, from, to, (int)level);
        }
    }

    public void GenerateCoinTextEffect(double value, Vector3 positon)
    {
        // Rounds up before formatting, so 12.1 coins display as 13.
        string coin = System.Math.Ceiling(value).ToDecimalDisplay();
        FloatInEffect effect = GetCoinEffect();
        effect.PlayFrom(coin, false, positon);
    }

    private FloatInEffect GetCoinEffect()
    {
        // Pooled objects may be recycled, so parent, sibling order and scale are reset on every
        // call. Last sibling draws on top of the other texts, and the scale reset undoes the
        // adjustment SetParent makes to keep world scale.
        var effect = ReuseableObjectManager.Instantiate(coinTextPrefab, Vector3.zero, Quaternion.identity);
        effect.transform.SetParent(TextEffectContainer.Instance.transform);
        effect.transform.SetAsLastSibling();
        effect.transform.localScale = Vector3.one;
        return effect.GetComponent<FloatInEffect>();
    }

    private FloatInEffect GetDamageEffect(bool isCritical)
    {
        var effect = ReuseableObjectManager.Instantiate(damageTextPrefab, Vector3.zero, Quaternion.identity);
        var text = effect.GetComponent<TMPro.TextMeshProUGUI>();
        if (text != null)
        {
            // Color is applied only when the root has a TextMeshProUGUI; otherwise the prefab's
            // own color stays.
            text.color = isCritical ? (Color)GameSetting.CriticalDamageColor : (Color)GameSetting.NormalDamageColor;
        }
        effect.transform.SetParent(TextEffectContainer.Instance.transform);
        effect.transform.SetAsLastSibling();
        effect.transform.localScale = Vector3.one;
        return effect.GetComponent<FloatInEffect>();
    }

    public void HeroDieEffect(int heroId)
    {
      
    }

    public void HeavenlyStrikeEffect(Vector3 position)
    {
        // Position is set after parenting in world terms, so the requested spot holds whatever
        // transform this object has.
        var newObject = ReuseableObjectManager.Instantiate("Prefab/Effect/ActiveSKills/Skill_02", Vector3.zero, Quaternion.identity);
        newObject.transform.SetParent(transform);
        newObject.transform.localScale = Vector3.one;
        newObject.transform.position = position;
    }

    public void InstantlyKillHitEffect()
    {
        // This effect always lands at the current enemy's default position; it takes no target
        // argument.
        Vector3 spotlight = DataCenter.Instance.CurrentEnemy.GetDefaultEnemyPosition();
        var newObject = ReuseableObjectManager.Instantiate("Prefab/Effect/ActiveSKills/Skill_hit_09", Vector3.zero, Quaternion.identity);
        newObject.transform.SetParent(transform);
        newObject.transform.localScale = Vector3.one;
        newObject.transform.position = spotlight;
    }

    public void PointToEffect(string prefab, Vector3 target)
    {
        // The prefab name is appended to the ActiveSkills folder path.
        var projectileShootTarget = ReuseableObjectManager.Instantiate("Prefab/Effect/ActiveSkills/" + prefab, Vector3.zero, Quaternion.identity);
        projectileShootTarget.transform.SetParent(transform);
        projectileShootTarget.transform.localScale = Vector3.one;
        projectileShootTarget.transform.position = target;
    }

    /// <summary>
    /// Built once on first access and cached at the scene root. Activate receives the Skill_01
    /// bullet and explosion prefab paths, and SetDie follows immediately. Unity's null check
    /// rebuilds the clone if its GameObject has been destroyed.
    /// </summary>
    public BombingHandler ShadowClone
    {
        get
        {
            if (shadowClone == null)
            {
                GameObject Clone = new GameObject();
                shadowClone = Clone.AddComponent<BombingHandler>();
                Clone.name = "ShadowClone";
                Clone.transform.localScale = Vector3.one;
                shadowClone.Activate(-1, 0f, 0.167f, "Prefab/Effect/ActiveSKills/Skill_01_bullet", "Prefab/Effect/ActiveSKills/Skill_01_explosion", 5f, 0);
                shadowClone.SetDie();
            }
            return shadowClone;
        }
    }
}
