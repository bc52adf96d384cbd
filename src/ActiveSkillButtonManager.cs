/*
 * Builds an on-screen timer button for each active skill whose saved level is above zero. Each
 * button goes into the slot whose index equals the skill id, and the manager keeps a map from id
 * to timer for other code to use. At Start it tries every id once. Later, each skill upgrade event
 * retries that id, so a skill unlocked during play gets its button then. The time-travel button is
 * shown or hidden from the unlock check at Start, on every hero purchase, and when hero 0 is
 * upgraded.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

using CalviNor;

public class ActiveSkillButtonManager : MonoBehaviour {
    [SerializeField]
    private GameObject activeSkillPrefab;

    [SerializeField]
    private RectTransform[] skillBoxs;

    public RectTransform[] SkillBoxs {
        get {
            return skillBoxs;
        }
    }

    /// <summary>
    /// Assigned in Awake, so it points to whichever manager awoke last.
    /// </summary>
    public static ActiveSkillButtonManager Instance;

    private static SpriteReference sprites;

    private Dictionary<int, ActiveSkillTimer> activeSkillTimerDic = new Dictionary<int, ActiveSkillTimer>();

    private List<int> skillList = new List<int>();

    /// <summary>
    /// The sprite table is loaded from Resources on first access and cached in a static field
    /// shared by all instances.
    /// </summary>
    public static SpriteReference Sprites {
        get {
            if(sprites == null) {
                sprites = Resources.Load<SpriteReference>("ImageDic/ActiveSkillIcon");
            }
            return sprites;
        }
    }

    [SerializeField]
    private Button timeTravelSkillButton;

    void Awake() {
        Instance = this;
    }

    public Dictionary<int, ActiveSkillTimer> ActiveSkillTimerDic {
        get {
            return activeSkillTimerDic;
        }
    }

    private void OnEnable() {
        ActionController.OnActiveSkillUpgraded += OnActiveSkillUpgraded;
        ActionController.OnHeroPurchased += OnHeroPurchased;
        ActionController.OnHeroUpgraded += OnHeroUpgraded;
    }

    private void OnDisable() {
        ActionController.OnActiveSkillUpgraded -= OnActiveSkillUpgraded;
        ActionController.OnHeroPurchased -= OnHeroPurchased;
        ActionController.OnHeroUpgraded -= OnHeroUpgraded;
    }

    void OnActiveSkillUpgraded(int id) {
        GenerateActiveSkillTimer(id);
    }

    private void OnHeroUpgraded(int n, int m) {
        // Only upgrades of hero 0 recheck the time-travel unlock; upgrades of other heroes leave
        // the button alone.
        if(n == 0) {
            RefreshTimeTravelSkill();
        }
    }

    private void OnHeroPurchased(int n) {
        RefreshTimeTravelSkill();
    }

    void Start() {
        // This assumes skill ids run from 0 to count - 1. Ids still at level 0 are skipped here
        // and picked up later by the upgrade event.
        int count = DataCenter.ActiveSkillDataDic.Count;

        for(int i = 0; i < count; ++i) {
            GenerateActiveSkillTimer(i);
        }
        RefreshTimeTravelSkill();

    }

    public void GenerateActiveSkillTimer(int id) {
        // skillList keeps repeat upgrades of the same id from creating a second button.
        if(!skillList.Contains(id)) {
            if(GameSave.GetActiveSkillLevel(id) <= 0)
                return;

            skillList.Add(id);
            // skillBoxs is indexed directly by id, so it needs a slot for every skill id that can
            // reach level 1.
            GameObject go = activeSkillPrefab.ToInstantiate(skillBoxs[id]);
            go.rectTransform().anchoredPosition = Vector2.zero;
            ActiveSkillTimer timer = go.GetComponent<ActiveSkillTimer>();
            timer.Icon.sprite = Sprites.GetSpriteByName(DataCenter.ActiveSkillDataDic[id].IconName);
            timer.Id = id;
            activeSkillTimerDic[id] = timer;
        }
    }

    public void RefreshTimeTravelSkill() {
        timeTravelSkillButton.gameObject.SetActive(DataCenter.Instance.CheckIsTimeTravelUnlocked());
    }

    public void TimeTravelSkill() {
        ActionController.Instance.ShowPrestige();
    }
}
