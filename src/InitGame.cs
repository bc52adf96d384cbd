/*
 * On start, this caps a saved multiplier, sets an age policy through the plugin wrapper and runs a
 * coroutine that waits out the app-name voice-over and then loads a scene chosen from saved state.
 * EnterGame guards with a flag so the coroutine starts at most once per instance. A new game gets
 * fresh random seeds and a notification setting before the battle scene loads. A time-travelling
 * save loads the prestige scene, and any other save loads the battle scene. ShowDatePicker builds
 * a birthday popup under this object after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using CalviNor;


public class InitGame : SceneInstance<InitGame>
{
    private bool isEnteringGame = false;

    /// <summary>
    /// Sets the inherited instance reference to this component, and OnEnable calls it, so the
    /// reference is set on every enable.
    /// </summary>
    void Enable()
    {
        instance = this;
    }

    void OnEnable()
    {
        Enable();
    }
    
    void Start()
    {
        // Clamps from above only: a saved 15 becomes 10, while a saved 3 stays 3.
        GameSave.FairyDPSMultiplier = Mathf.Min(GameSave.FairyDPSMultiplier, 10f);

        PluginWrapper.Instance.SetAgePolicyByCOPPA(true);
        EnterGame();
    }

    public void EnterGame()
    {
        // The flag is never cleared here, so every call after the first does nothing for the life
        // of this instance.
        if (isEnteringGame == false)
        {
            isEnteringGame = true;
            StartCoroutine(StartGame());
        }
    }

    IEnumerator StartGame()
    {
        // With no clip returned the wait stays 0, so scene loading does not wait for any audio.
        float voLength = 0;
        AudioClip clip = VoiceOverController.Instance.PlayVoiceOverByName("txt_app_name");
        if (clip)
        {
            voLength = clip.length;
        }
        yield return new WaitForSeconds(voLength);

        // IsNewGame is tested before IsTimeTravelling, so a save with both set still goes to
        // BattleScene.
        if (GameSave.IsNewGame)
        {
            GameSave.IsNewGame = false;
            // The integer overload of Random.Range excludes its maximum, so each seed falls in
            // [-9653451, 9653450].
            GameSave.ArtifactRandomSeed = Random.Range(-9653451, 9653451);
            GameSave.WeaponRandomSeed = Random.Range(-9653451, 9653451);
            Debug.Log("Seed: " + GameSave.ArtifactRandomSeed);            
            GameSave.NotificationOn = PluginWrapper.Instance.IsValidAge;
            AsyncOperation async = SceneManager.LoadSceneAsync("BattleScene");
            // Yielding the AsyncOperation suspends the coroutine until the scene load completes.
            yield return async;
        }
        else if (GameSave.IsTimeTravelling)
        {
            AsyncOperation async = SceneManager.LoadSceneAsync("PrestigeScene");
            yield return async;
        }
        else
        {
            AsyncOperation async = SceneManager.LoadSceneAsync("BattleScene");
            yield return async;
        }
    }

    IEnumerator ShowDatePicker()
    {
        yield return new WaitForSeconds(1.5f);

        GameObject go = ReuseableObjectManager.Instantiate("Prefab/Popup/" + PopupPrefab.BirthdayPopup.ToString(),
                                                            Vector3.zero,
                                                            Quaternion.identity);
        // Passing false keeps the prefab's local values instead of preserving its world position,
        // and SetAsLastSibling places it over earlier siblings in UI draw order.
        go.transform.SetParent(transform, false);
        go.transform.localScale = Vector3.one;
        go.transform.SetAsLastSibling();
        BirthdayPopup popup = go.GetComponent<BirthdayPopup>();
        popup.Show();
    }

}
