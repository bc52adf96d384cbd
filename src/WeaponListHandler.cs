/*
 * Drives the weapon screens through a static Instance: it builds parameter tables for the weapon
 * list and detail popups, queues the spin popup once, and performs draws. DrawWeapon spends up to
 * ten weapon points and rolls one seeded weapon id per point. It raises each drawn weapon's saved
 * level and modifier by its count, recomputes the collection level and returns the drawn
 * WeaponData in roll order.
 */
using UnityEngine;
using System.Collections;
using CalviNor;
using System.Collections.Generic;
using UnityEngine.UI;

public class WeaponListHandler : MonoBehaviour
{

    #region Getter and Setter
    public Camera MainCamera {
        get {
            return mainCamera;
        }
    }

    public string WeaponKey {
        get {
            return weaponKey;
        }
    }
    #endregion

    public const string weaponKey = "weapon_";

    [SerializeField]
    private Camera mainCamera;

    /// <summary>
    /// Set in Awake, so it is null before then; if several handlers exist, the last one awoken
    /// wins.
    /// </summary>
    public static WeaponListHandler Instance;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        if (DataCenter.Instance.WeaponPoint > 0)
        {
            SceneInstance<MainUIController>.Instance.ShowWeaponButton();
        }
    }

    /// <summary>
    /// Shows the weapon list popup.
    /// </summary>
    public void ShowWeaponListPopup()
    {
        // The weapon page reuses the hero detail popup for the hero at order 1, with id -1 and
        // WeaponPage set.
        HeroPassiveSkillTableView.SelectedHeroId = -1;
        Hero hero = DataCenter.Instance.GetHeroByOrder(1);

        Hashtable parameters = new Hashtable();
        parameters [PopupProperty.Prefab] = SceneInstance<PopupManager>.Instance.GetPopupPrefab(PopupPrefab.HeroDetailPopup);
        parameters ["title"] = Localization.Get("txt_weapon");
        parameters ["name"] = Localization.Get(hero.Data.Name);
        parameters ["lv"] = string.Format(Localization.Get("txt_level") + ". ", hero.Level);
        parameters ["dps"] = string.Format(Localization.Get("txt_dps_colon") + ". ", SystemExtensions.ToDecimalDisplay(hero.Damage));
        parameters ["description"] = Localization.Get(hero.Data.Description);
        parameters ["id"] = -1;
        parameters ["prefab"] = hero.Data.PrefabName;
        parameters ["isUnlocked"] = hero.Level > 0;
        parameters ["icon"] = hero.Data.DetailIcon;

        parameters ["WeaponPage"] = true;
        parameters ["weaponDesc"] = string.Format(Localization.Get("txt_weapon_level"), GameSave.GetWeaponLevel(1), SystemExtensions.ToPercentage(GameSave.GetWeaponModifier(1)));
        parameters ["DamageDescription"] = string.Format(Localization.Get("txt_weapon_full_sets"), GameSave.WeaponCollectionLevel);
        // The multiplier is 1 + 5 × collection level, so level 2 gives 11 before ToPercentage
        // formats it.
        parameters ["DamageModifier"] = string.Format(Localization.Get("txt_weapon_master_dps_x"), SystemExtensions.ToPercentage(1f + GameSave.WeaponCollectionLevel * 5f));
        parameters ["CollectionLevel"] = string.Format(Localization.Get("txt_weapon_upgrade_set"), GameSave.WeaponCollectionLevel + 1);
        SceneInstance<PopupManager>.Instance.AddPopupToQueueAndShow(parameters);
    }

    /// <summary>
    /// Shows the weapon detail.
    /// </summary>
    /// <param name="weaponId">Weapon identifier.</param>
    public void ShowWeaponDetail(int weaponId)
    {
        // weaponId must be a key in both dictionaries, otherwise the indexer throws
        // KeyNotFoundException.
        WeaponData currentData = DataCenter.WeaponDataDic[weaponId];
        HeroData heroData = DataCenter.HeroDataDic[weaponId];

        Hashtable parameters = new Hashtable();
        parameters [PopupProperty.Prefab] = SceneInstance<PopupManager>.Instance.GetPopupPrefab(PopupPrefab.WeaponDetailPopup);
        parameters ["weaponLevel"] = GameSave.GetWeaponLevel(weaponId);
        // The shown modifier is level × per-level Modifier, so level 4 with 0.05 gives 0.2, which
        // matches what DrawWeapon stores.
        parameters ["damageModifier"] = SystemExtensions.ToPercentage(GameSave.GetWeaponLevel(weaponId) * currentData.Modifier);
        parameters ["heroName"] = Localization.Get(heroData.Name);
        parameters ["iconId"] = currentData.Icon;
        parameters ["id"] = currentData.Id;

        SceneInstance<PopupManager>.Instance.ShowPopup(parameters);
    }

    /// <summary>
    /// Draws the weapon.
    /// </summary>
    /// <returns>The weapon.</returns>
    public List<WeaponData> DrawWeapon()
    {
        // Built once from the dictionary's values and reused for every roll; each WeaponData
        // serves as its own ProbabilitySet.
        List<ProbabilitySet> probabilities = new List<WeaponData>(DataCenter.WeaponDataDic.Values).ConvertAll<ProbabilitySet>(delegate(WeaponData data)
        {
            return data as ProbabilitySet;
        });

        List<WeaponData> newWeapon = new List<WeaponData>();
        Dictionary<int, int> weaponResults = new Dictionary<int, int>();
        int weaponAmount;

        // At most ten rolls per draw: 14 points roll 10, 3 points roll 3, and zero or negative
        // points roll none.
        if (DataCenter.Instance.WeaponPoint > 10)
            weaponAmount = 10;
        else
            weaponAmount = DataCenter.Instance.WeaponPoint;
        
        for (int i = 0; i < weaponAmount; i++)
        {
            // With no weapon data nothing is rolled, yet the seed still advances and the points
            // are still spent below.
            if (DataCenter.WeaponDataDic.Count > 0)
            {
                // The roll depends on the saved seed, which advances once per iteration, so each
                // roll and each later draw uses a new seed.
                int weaponId = Calculation.GetRandomIdInSet(probabilities, GameSave.WeaponRandomSeed);

                // Rolls of 3, 5 and 3 give counts {3: 2, 5: 1}, while newWeapon keeps all three
                // entries in roll order.
                if (!weaponResults.ContainsKey(weaponId))
                    weaponResults.Add(weaponId, 1);
                else
                    weaponResults[weaponId]++;

                newWeapon.Add(DataCenter.WeaponDataDic[weaponId]);
            }

            GameSave.WeaponRandomSeed++;
        }

        foreach (KeyValuePair<int, int> pair in weaponResults)
        {
            // Each distinct weapon levels once by its count: level 4 drawn twice becomes 6, and
            // its modifier is set to Modifier × 6 rather than added to.
            int currentLevel = GameSave.GetWeaponLevel(pair.Key);
            int levelUp = currentLevel + pair.Value;
            float modifier = DataCenter.WeaponDataDic[pair.Key].Modifier;

            GameSave.SetWeaponLevel(pair.Key, levelUp);
            GameSave.SetWeaponModifier(pair.Key, modifier * levelUp);

            DataCenter.Instance.HeroWeaponLevelUp(pair.Key);
        }

        // The collection level is the lowest weapon level across ids; the loop stops as soon as
        // that drops to or below the saved value, since it cannot rise again. It starts at id 1
        // and compares ids up to Count.
        int curCollectionLevel = GameSave.GetWeaponLevel(1);
        for (int i = 1; i <= DataCenter.WeaponDataDic.Count; i++)
        {
            if (GameSave.GetWeaponLevel(i) < curCollectionLevel)
            {
                curCollectionLevel = GameSave.GetWeaponLevel(i);
            }

            if (curCollectionLevel <= GameSave.WeaponCollectionLevel)
                break;
        }

        // Only a rise is saved. A saved level of 2 with every weapon at 3 or more becomes 3 and
        // recomputes hero damage; a break above leaves the value at or below the saved one, so
        // nothing changes.
        if (curCollectionLevel > GameSave.WeaponCollectionLevel)
        {
            GameSave.WeaponCollectionLevel = curCollectionLevel;
            DataCenter.Instance.UpdateAllHeroDamage();
        }
            

        // Deducts the number of rolls made, after the levels are saved.
        SceneInstance<ActionController>.Instance.GainWeaponPoints(-weaponAmount);

        Debug.Log("GameSave: " + DataCenter.Instance.WeaponPoint);
        return newWeapon;
    }

    public void ShowSpinPopup()
    {
        // Repeated calls add nothing while a spin popup is already in the queue.
        if (!QueueSystem.ExistenceInQueue(typeof(WeaponSpinPopup)))
        {
            Hashtable hashtable = new Hashtable();
            hashtable.Add(PopupProperty.Prefab, SceneInstance<PopupManager>.Instance.GetPopupPrefab(PopupPrefab.WeaponSpinPopup));
            SceneInstance<PopupManager>.Instance.AddPopupToQueueAndShow(hashtable, SceneInstance<SpinResultHandler>.Instance.SpinAnimationContainer);
        }
    }
}
