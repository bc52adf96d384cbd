/*
 * Runs the first-play walkthrough as a numbered step machine. The step field holds the step being
 * awaited or shown. ActionController events fire a step's trigger, and SwitchToStep then builds
 * that step's overlay, mostly a copy of a real menu button with an indicator. Tapping the copy
 * advances the step, and the walkthrough either waits for the next trigger or builds the next
 * overlay at once. Progress goes to GameSave at a few checkpoints. Start reads it back and either
 * resumes one step past it or destroys the controller when the walkthrough is over. Finishing or
 * skipping the artifact steps clears the flag and destroys the extra UI and this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CalviNor;
using UnityEngine.Events;
using UnityEngine.UI;

using Tacticsoft;

public class TutorialController : SceneInstance<TutorialController>
{
    /// <summary>
    /// Set true in Start when a step remains, and false when the walkthrough is skipped or ended.
    /// </summary>
    public static bool IsTutorial;

    static SpriteReference sprites = null;
    /// <summary>
    /// Loaded from Resources on first access and cached in the static field, so later reads share
    /// one asset; the artifact hint popup takes its image from it.
    /// </summary>
    public static SpriteReference Sprites
    {
        get
        {
            if (sprites == null)
            {
                sprites = Resources.Load<SpriteReference>("ImageDic/HintsImages");
            }
            return sprites;
        }
    }

    /// <summary>
    /// The step awaited or on screen, from 1 to 13; new hides an inherited member of the same name
    /// from this class's code.
    /// </summary>
    protected new int step;
    /// <summary>
    /// Set when a step's trigger fires, so repeated events for the same step do not build its
    /// overlay twice; CompletedStep clears it.
    /// </summary>
    protected bool isTriger;
    protected bool pauseRountineTutorial;

    protected GameObject currentStep;

    protected GameObject extraUI;

    /// <summary>
    /// Handlers are attached while enabled and detached in OnDisable, which also runs when the
    /// controller destroys itself at the end.
    /// </summary>
    void OnEnable()
    {
        ActionController.OnMainCurrencyIncreased += OnMainCurrencyIncreased;
        ActionController.OnRelicsIncreased += OnRelicsIncreased;
        ActionController.OnLeaveBossBattle += OnLeaveBossBattle;
        ActionController.OnMonsterGenerated += OnMonsterGenerated;
        ActionController.OnMonsterBeKilled += OnMonsterBeKilled;
    }

    void OnDisable()
    {
        ActionController.OnMainCurrencyIncreased -= OnMainCurrencyIncreased;
        ActionController.OnRelicsIncreased -= OnRelicsIncreased;
        ActionController.OnLeaveBossBattle -= OnLeaveBossBattle;
        ActionController.OnMonsterGenerated -= OnMonsterGenerated;
        ActionController.OnMonsterBeKilled -= OnMonsterBeKilled;
    }

    /// <summary>
    /// The triggers for steps 2, 5 and 7 hang on currency gains. Each one fires once the player can
    /// afford the purchase that step teaches, and affordability is checked on every gain.
    /// </summary>
    void OnMainCurrencyIncreased(double n)
    {
        double cost;

        // Step 2 waits until CheckMainHeroPrice(1, ...) reports the price as affordable.
        if (step == 2 && !isTriger)
        {
            if (DataCenter.Instance.CheckMainHeroPrice(1, out cost))
            {
                isTriger = true;
                SwitchToStep();
            }
        }

        if (step == 5 && !isTriger)
        {
            if (DataCenter.Instance.CheckHeroPrice(1, 1, out cost))
            {
                isTriger = true;
                SwitchToStep();
            }
        }

        // Step 7 fires once the main hero has reached active skill 0's unlock level and the
        // currency covers its initial cost.
        if (step == 7 && !isTriger)
        {
            var skillData2 = DataCenter.ActiveSkillDataDic[0];
            double skillCost;

            if (DataCenter.Instance.Vellafen.Level >= skillData2.UnLockLevel &&
                DataCenter.Instance.MainCurrency >= skillData2.InitCost)
            {
                isTriger = true;
                SwitchToStep();
            }
        }
    }

    /// <summary>
    /// Step 11 opens the artifact part when a relic gain makes CheckArtifactPrice report an
    /// artifact as affordable.
    /// </summary>
    void OnRelicsIncreased(long n)
    {
        long cost;

        if (step == 11 && !isTriger)
        {
            if (DataCenter.Instance.CheckArtifactPrice(out cost))
            {
                isTriger = true;
                SwitchToStep();
            }
        }
    }

    /// <summary>
    /// Step 4 shows its overlay only when a Phase enemy spawns.
    /// </summary>
    void OnMonsterGenerated(EnemyType type)
    {
        if (step == 4 && !isTriger)
        {
            if (type == EnemyType.Phase)
            {
                isTriger = true;
                SwitchToStep();
            }
        }
    }

    /// <summary>
    /// Killing the Phase enemy completes step 4 and moves to step 5, which then waits for its
    /// currency trigger.
    /// </summary>
    void OnMonsterBeKilled(EnemyType type)
    {
        if (step == 4)
        {
            if (type == EnemyType.Phase)
            {
                OnStepCompleted();
            }
        }
    }

    /// <summary>
    /// Leaving the Phase boss battle completes step 4 the same way as a kill.
    /// </summary>
    void OnLeaveBossBattle(EnemyType type)
    {
        if (step == 4)
        {
            if (type == EnemyType.Phase)
            {
                OnStepCompleted();
            }
        }
    }

    void Start()
    {
        // GameSave.GeneralTutorial holds the last checkpoint, or -1 once finished, so the step to
        // resume is one past it: a saved 3 resumes at step 4.
        step = GameSave.GeneralTutorial;

        // The checkpoints SwitchToStep writes are 1, 3, 4, 6, 10 and -1, so a resumed run starts
        // at step 2, 4, 5, 7 or 11.
        if (step != -1 && step < 11) //11 is num of step in the initial time
        {
            step++;

            IsTutorial = true;

            PresetSence();

            // Step 1 is built at once; the resumed steps 2, 4, 5, 7 and 11 wait for their trigger
            // events in the handlers above.
            if (step == 1)
            {
                SwitchToStep();
            }
        }
        else
        {
            IsTutorial = false;
            Destroy(gameObject);
        }
    }

    public void PresetSence()
    {
        extraUI = (Resources.Load("Tutorial/TutorialExtraUI") as GameObject).ToInstantiateForUI(transform.parent, true);
        // Placed right after this object under the same parent, the extra UI draws above the
        // controller and its step overlays, since later UI siblings render on top.
        extraUI.transform.SetSiblingIndex(transform.GetSiblingIndex() + 1);
    }

    // step = ... is the previous step of the targeted step
    protected void SwitchToStep()
    {
        // Logged on each call with the step number, e.g. Tutorial_Step_5, including calls that
        // then skip ahead.
        PluginWrapper.Instance.LogFlurryEvent("Tutorial_Step_" + step);

        switch (step)
        {
            case 1:
                currentStep = (Resources.Load("Tutorial/StepTap") as GameObject).ToInstantiateForUI(gameObject.transform, true);
                // The tap overlay's button forwards the tap to MainUIController.TapAttack, then
                // completes the step, leaving step 2 to wait for currency.
                currentStep.GetComponentInChildren<Button>().onClick.AddListener(() =>
                {
                    SceneInstance<MainUIController>.Instance.TapAttack();

                    OnStepCompleted();
                });

                GameSave.GeneralTutorial = step;
                break;
            case 2:
                // If the main hero is already above level 1, the upgrade lesson is skipped: step
                // is set to 3 and completed, which lands on step 4 to wait for the Phase enemy.
                if (DataCenter.Instance.Vellafen.Level > 1)
                {
                    step = 3;
                    OnStepCompleted();
                }
                else
                {
                    // When the main hero menu is closed, a copy of its tab button goes on the
                    // overlay, and tapping it completes step 2 and builds step 3. With the menu
                    // already open, step 3 is built straight away.
                    if (MenuController.Instance.CurrentMenu != MenuContent.MainHero)
                    {
                        currentStep = (Resources.Load("Tutorial/GeneralStep") as GameObject).ToInstantiateForUI(gameObject.transform, true);

                        Button refButton = GameObject.Find("MenuButtons/ButtonBG/bg1/MainHero").GetComponent<Button>();
                        Button newButton = refButton.gameObject.CopyButton(currentStep.transform, true);

                        newButton.onClick.AddListener(OnStepCompletedAndNextImmediately);

                        GeneralTutorialSheet generalSheet = currentStep.GetComponent<GeneralTutorialSheet>();
                        var temT = newButton.transform as RectTransform;
                        generalSheet.SetIndicator(temT.position, IndicatorDirection.Left, new Vector3(temT.GetWidth(), 0), "txt_tutorial_text_2", true);
                    }
                    else
                    {
                        OnStepCompletedAndNextImmediately();
                    }
                }

                // Saved one step ahead of step 2, whatever step the branches above moved on to, so
                // after a restart the walkthrough waits at step 4's trigger and does not send the
                // player back to the tab.
                GameSave.GeneralTutorial = 3;
                // TaskTutorial moves alongside, getting 1, 2, 3 and -1 at steps 2, 5, 7 and 11.
                GameSave.TaskTutorial = 1;
                break;
            case 3:
                currentStep = (Resources.Load("Tutorial/GeneralStep") as GameObject).ToInstantiateForUI(gameObject.transform, true);

                // The table is scrolled to its top now, while its row 0 upgrade button is looked
                // up and copied 0.5 s later; tapping the copy completes step 3 without building
                // step 4.
                TableViewBase tableView = ScrollToTop("Menus/MainHeroMenu");
                StartCoroutine(WaitingForNext(() =>
                {
                    Button refButton = tableView.TableViewScript.GetCellAtRow(0).gameObject.GetComponentInChildren<MainHeroUpgradeButton>().MainButton;

                    Button newButton = refButton.gameObject.CopyButton(currentStep.transform, true);
                    newButton.onClick.AddListener(OnStepCompleted);

                    GeneralTutorialSheet generalSheet = currentStep.GetComponent<GeneralTutorialSheet>();
                    var temT = newButton.transform as RectTransform;
                    generalSheet.SetIndicator(temT.position, IndicatorDirection.Right, new Vector3(-temT.GetWidth() / 2, 0));
                }, 0.5f));
                break;
            case 4:
                currentStep = (Resources.Load("Tutorial/StepWeakPoint") as GameObject).ToInstantiateForUI(gameObject.transform, true);

                // Checkpoint 4 makes a restart resume at step 5, after the Phase fight.
                GameSave.GeneralTutorial = step;
                break;
            case 5:
                // Step 5 mirrors step 2 for the heroes tab: when hero 1 is already above level 1,
                // step is set to 6 and completed, landing on step 7.
                if (DataCenter.Instance.HeroDic.ContainsKey(1) && DataCenter.Instance.HeroDic[1].Level > 1)
                {
                    step = 6;
                    OnStepCompleted();
                }
                else
                {
                    if (MenuController.Instance.CurrentMenu != MenuContent.Heroes)
                    {
                        currentStep = (Resources.Load("Tutorial/GeneralStep") as GameObject).ToInstantiateForUI(gameObject.transform, true);

                        Button refButton = GameObject.Find("MenuButtons/ButtonBG/bg2/Heroes").GetComponent<Button>();
                        Button newButton = refButton.gameObject.CopyButton(currentStep.transform, true);

                        newButton.onClick.AddListener(OnStepCompletedAndNextImmediately);

                        GeneralTutorialSheet generalSheet = currentStep.GetComponent<GeneralTutorialSheet>();
                        var temT = newButton.transform as RectTransform;
                        generalSheet.SetIndicator(temT.position, IndicatorDirection.Left, new Vector3(temT.GetWidth(), 0), "txt_tutorial_text_3", true);
                    }
                    else
                    {
                        OnStepCompletedAndNextImmediately();
                    }
                }

                // Checkpoint 6 resumes at step 7, past both hero steps, whichever branch ran.
                GameSave.GeneralTutorial = 6;
                GameSave.TaskTutorial = 2;
                break;
            case 6:
                currentStep = (Resources.Load("Tutorial/GeneralStep") as GameObject).ToInstantiateForUI(gameObject.transform, true);

                tableView = ScrollToTop("Menus/Heroes");
                StartCoroutine(WaitingForNext(() =>
                {
                    GameObject refButton = tableView.TableViewScript.GetCellAtRow(0).gameObject.GetComponentInChildren<HeroUpgradeButton>().gameObject;
                    // The whole upgrade button object is copied, keeping its child objects, and
                    // the completion listener goes on the copy's MainButton.
                    GameObject newButton = refButton.CopyObject(currentStep.transform);
                    newButton.GetComponent<HeroUpgradeButton>().MainButton.onClick.AddListener(OnStepCompleted);

                    GeneralTutorialSheet generalSheet = currentStep.GetComponent<GeneralTutorialSheet>();
                    var temT = newButton.transform as RectTransform;
                    generalSheet.SetIndicator(temT.position, IndicatorDirection.Right, new Vector3(-temT.GetWidth(), 0));
                }, 0.5f));
                break;
            case 7:
                // When active skill 0 already has a level, steps 8 to 10 are skipped: step becomes
                // 10, and its completion leaves step 11 waiting for relics.
                if (DataCenter.Instance.ActiveSkillDynamicData.ContainsKey(0) && DataCenter.Instance.ActiveSkillDynamicData[0].Level > 0)
                {
                    step = 10;
                    OnStepCompleted();
                }
                else
                {
                    if (MenuController.Instance.CurrentMenu != MenuContent.MainHero)
                    {
                        currentStep = (Resources.Load("Tutorial/GeneralStep") as GameObject).ToInstantiateForUI(gameObject.transform, true);

                        Button refButton = GameObject.Find("MenuButtons/ButtonBG/bg1/MainHero").GetComponent<Button>();
                        Button newButton = refButton.gameObject.CopyButton(currentStep.transform, true);

                        newButton.onClick.AddListener(OnStepCompletedAndNextImmediately);

                        GeneralTutorialSheet generalSheet = currentStep.GetComponent<GeneralTutorialSheet>();
                        var temT = newButton.transform as RectTransform;

                        GameObject alert = (Resources.Load("Prefab/Effect/Alert") as GameObject).ToInstantiate(newButton.transform);
                        RectTransform alertRectTrans = alert.transform as RectTransform;
                        // Equal anchors at Vector2.one pin the alert to the copied tab's top-right
                        // corner, and (-3, -3) moves it 3 units in from that corner.
                        alertRectTrans.anchorMax = Vector2.one;
                        alertRectTrans.anchorMin = Vector2.one;
                        alertRectTrans.anchoredPosition = new Vector2(-3, -3);

                        generalSheet.SetIndicator(temT.position, IndicatorDirection.Left, new Vector3(temT.GetWidth(), 0), "txt_tutorial_text_6", true);
                    }
                    else
                    {
                        OnStepCompletedAndNextImmediately();
                    }
                }
                // Checkpoint 10 resumes at step 11, so steps 8 to 10 are not shown again after a
                // restart.
                GameSave.GeneralTutorial = 10;
                GameSave.TaskTutorial = 3;
                break;
            case 8:
                currentStep = (Resources.Load("Tutorial/GeneralStep") as GameObject).ToInstantiateForUI(gameObject.transform, true);

                tableView = ScrollToTop("Menus/MainHeroMenu");
                StartCoroutine(WaitingForNext(() =>
                {
                    // Row 1 of the main hero table is the active skill cell; tapping the copy of
                    // its level-up button builds step 9 at once.
                    Button refButton = tableView.TableViewScript.GetCellAtRow(1).GetComponent<ActiveSkillCell>().LevelupButton;

                    Button newButton = refButton.gameObject.CopyButton(currentStep.transform, true);
                    newButton.onClick.AddListener(OnStepCompletedAndNextImmediately);

                    GeneralTutorialSheet generalSheet = currentStep.GetComponent<GeneralTutorialSheet>();
                    var temT = newButton.transform as RectTransform;
                    generalSheet.SetIndicator(temT.position, IndicatorDirection.Right, new Vector3(-temT.GetWidth() / 2, 0));
                }, 0.5f));
                break;
            case 9:
                currentStep = (Resources.Load("Tutorial/GeneralStep") as GameObject).ToInstantiateForUI(gameObject.transform, true);

                StartCoroutine(WaitingForNext(() =>
                {
                    // Step 9 points at the skill tab, and its tap builds step 10 at once.
                    Button refButton = GameObject.Find("MenuButtons/ButtonBG/bg0/Skill").GetComponent<Button>();
                    Button newButton = refButton.gameObject.CopyButton(currentStep.transform, true);

                    newButton.onClick.AddListener(OnStepCompletedAndNextImmediately);

                    GeneralTutorialSheet generalSheet = currentStep.GetComponent<GeneralTutorialSheet>();
                    var temT = newButton.transform as RectTransform;
                    generalSheet.SetIndicator(temT.position, IndicatorDirection.Left, new Vector3(temT.GetWidth(), 0), "txt_tutorial_text_7", true);
                }, 0.5f));
                break;
            case 10:
                currentStep = (Resources.Load("Tutorial/GeneralStep") as GameObject).ToInstantiateForUI(gameObject.transform, true);

                StartCoroutine(WaitingForNext(() =>
                {
                    GameObject refButton = GameObject.Find("Menus/ActiveSkill").GetComponent<ActiveSkillButtonManager>().SkillBoxs[0].GetComponentInChildren<Button>().gameObject;

                    Button newButton = refButton.CopyButton(currentStep.transform, true);

                    // Tapping the first skill box completes step 10 and leaves step 11 to the
                    // relic trigger.
                    newButton.onClick.AddListener(OnStepCompleted);

                    GeneralTutorialSheet generalSheet = currentStep.GetComponent<GeneralTutorialSheet>();
                    var temT = newButton.transform as RectTransform;
                    generalSheet.SetIndicator(temT.position, IndicatorDirection.Left, new Vector3(temT.GetWidth() / 2, 0));
                }, 0.5f));
                break;
            //relic
            case 11:
                // Artifacts already owned skip the relic steps: step 13 is completed and the
                // walkthrough ends, as the tap on step 13 does.
                if (DataCenter.Instance.ArtifactsList.Count > 0) //already unlocked
                {
                    step = 13;
                    OnStepCompleted();
                    EndOfRountineTutorial();
                }
                else
                {
                    // With no artifacts, a hint popup stands in for a button copy; its OK button
                    // completes step 11 and builds step 12.
                    var hint = new Hashtable();
                    hint[PopupProperty.Prefab] = SceneInstance<CalviNor.PopupManager>.Instance.GetPopupPrefab(PopupPrefab.TutorialHints);
                    hint[PopupProperty.Image] = Sprites.GetSpriteByName("tut_icon_5_a");
                    hint[PopupProperty.Title] = "txt_tutorial_text_5_title";
                    hint[PopupProperty.Description] = "txt_tutorial_text_5";
                    hint[PopupProperty.ConfirmButton] = new ButtonFormat("txt_ok", () =>
                    {
                        OnStepCompletedAndNextImmediately();
                    }, SpriteAlignment.BottomCenter, false, new Vector3(0, 100));
                    SceneInstance<CalviNor.PopupManager>.Instance.ShowPopup(hint);
                }

                // The walkthrough is saved as finished as soon as step 11 starts, so a restart
                // during the artifact steps destroys the controller in Start instead of resuming.
                GameSave.GeneralTutorial = -1;
                GameSave.TaskTutorial = -1;
                break;
            case 12:
                currentStep = (Resources.Load("Tutorial/GeneralStep") as GameObject).ToInstantiateForUI(gameObject.transform, true);

                StartCoroutine(WaitingForNext(() =>
                {
                    // Step 12 points at the artifacts tab and builds step 13 when tapped.
                    Button refButton = GameObject.Find("MenuButtons/ButtonBG/bg3/Artifacts").GetComponent<Button>();
                    Button newButton = refButton.gameObject.CopyButton(currentStep.transform, true);

                    newButton.onClick.AddListener(OnStepCompletedAndNextImmediately);

                    GeneralTutorialSheet generalSheet = currentStep.GetComponent<GeneralTutorialSheet>();

                    var temT = newButton.transform as RectTransform;
                    generalSheet.SetIndicator(temT.position, IndicatorDirection.Left, new Vector3(temT.GetWidth(), 0));
                }, 0.5f));
                break;
            case 13:
                currentStep = (Resources.Load("Tutorial/GeneralStep") as GameObject).ToInstantiateForUI(gameObject.transform, true);

                StartCoroutine(WaitingForNext(() =>
                {
                    Button refButton = GameObject.Find("Menus/Artifacts/ArtifactButton/LevelUpButton").GetComponent<Button>();
                    Button newButton = refButton.gameObject.CopyButton(currentStep.transform, true);

                    newButton.onClick.AddListener(OnStepCompleted);
                    // Listeners run in the order added: step 13 is completed first, then
                    // EndOfRountineTutorial ends the walkthrough.
                    newButton.onClick.AddListener(EndOfRountineTutorial);

                    GeneralTutorialSheet generalSheet = currentStep.GetComponent<GeneralTutorialSheet>();

                    var temT = newButton.transform as RectTransform;
                    generalSheet.SetIndicator(temT.position, IndicatorDirection.Right, new Vector3(-temT.GetWidth() / 2, 0));
                }, 0.5f));

                break;
                //end of relic
        }
    }

    /// <summary>
    /// Used where the next step needs no trigger: the step is advanced first, so SwitchToStep
    /// builds the following case.
    /// </summary>
    public void OnStepCompletedAndNextImmediately()
    {
        CompletedStep();
        SwitchToStep();
    }

    public void OnStepCompleted()
    {
        CompletedStep();
    }

    protected void CompletedStep()
    {
        step++;
        isTriger = false;

        // Unity destroys the old overlay at the end of the frame, so a step built right away
        // briefly coexists with it while currentStep already points at the new one.
        DestroyCurrentStep();
    }

    IEnumerator WaitingForNext()
    {
        yield return new WaitForSeconds(0.5f);
        SwitchToStep();
    }

    protected void DestroyCurrentStep()
    {
        if (currentStep != null)
        {
            Destroy(currentStep);
        }
    }

    /// <summary>
    /// Steps use this to look up and copy menu buttons 0.5 s after they are built.
    /// </summary>
    IEnumerator WaitingForNext(MethodVoid callback, float duration)
    {
        yield return new WaitForSeconds(duration);
        callback();
    }

    public TableViewCell GetCell(string path, int row)
    {
        TableViewBase refTableView = GameObject.Find(path).GetComponent<TableViewBase>();

        return refTableView.TableViewScript.GetCellAtRow(row);
    }

    /// <summary>
    /// Sets the table's vertical scroll to 0 and returns the table for the delayed cell lookup;
    /// GameObject.Find matches only active objects, so the menu at path must be open.
    /// </summary>
    public TableViewBase ScrollToTop(string path)
    {
        TableViewBase refTableView = GameObject.Find(path).GetComponent<TableViewBase>();

        refTableView.TableViewScript.scrollY = 0;

        return refTableView;
    }

    /// <summary>
    /// Reached from the step 13 tap or the step 11 skip. It writes the finished checkpoint, calls
    /// InitFairy on FairyController, and destroys the extra UI and this controller.
    /// </summary>
    public void EndOfRountineTutorial()
    {
        IsTutorial = false;
        SceneInstance<FairyController>.Instance.InitFairy();
        GameSave.GeneralTutorial = -1;

        if (extraUI != null)
        {
            Destroy(extraUI);
        }

        Destroy(gameObject);
    }
}
