/*
 * On start, applies the cloud saved game through the PGCloudSavedGameManager singleton, then loads
 * BattleScene asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using CalviNor;
using System.Collections;

public class SetCloudSave : MonoBehaviour 
{
    private IEnumerator Start()
    {

        Singleton<PGCloudSavedGameManager>.Instance.SetGameSave();

        AsyncOperation async = SceneManager.LoadSceneAsync("BattleScene");

        yield return async;
    }
}
