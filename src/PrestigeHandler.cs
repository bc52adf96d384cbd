/*
 * On start, plays the prestige voice-over. Prestige resets progress through GameSave and then
 * reloads BattleScene shortly before the voice-over ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CalviNor;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PrestigeHandler : MonoBehaviour
{
    private float voLength;
    private void Start()
    {
        AudioClip audio = VoiceOverController.Instance.PlayVoiceOverByName("time travel " + Mathf.Min(10, GameSave.PrestigeTimes));
        if (audio)
        {
            voLength = audio.length;
        }
    }

    public void Prestige()
    {
        GameSave.Prestige();
        StartCoroutine(LoadScene());
    }

    IEnumerator LoadScene()
    {
        // Loads two seconds before the clip ends. A 5.5 s clip waits 3.5 s, and a missing clip
        // waits zero.
        yield return new WaitForSeconds(Mathf.Max(0f, voLength - 2f));
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("BattleScene");
        yield return asyncLoad;
    }
}
