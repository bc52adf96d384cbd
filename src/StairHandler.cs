/*
 * Reveals stair objects as higher heroes are bought. It starts from the highest saved hero, then
 * reacts to each purchase event while enabled.
 */
using UnityEngine;
using CalviNor;

public class StairHandler : MonoBehaviour
{
    [SerializeField]
    GameObject[] stairs;

    int stairLevel = 0;


    #region monoBehavior
    void Start()
    {
        OnHeroPurchased(GameSave.HighestHero);
    }

    void OnEnable()
    {
        ActionController.OnHeroPurchased += OnHeroPurchased;
    }

    void OnDisable()
    {
        ActionController.OnHeroPurchased -= OnHeroPurchased;
    }
    #endregion

    void OnHeroPurchased(int heroId)
    {
        int n = heroId - 4;
        if (n > 0)
        {
            // Two stairs for every four heroes past the fourth, plus up to two for the remainder.
            // Hero 9 gives n=5 and 1*2+1 = 3 stairs; hero 11 gives n=7 and 2+2 = 4.
            int requiredStair = Mathf.FloorToInt(n / 4f) * 2 + Mathf.Min(n % 4, 2);
            ShowStair(requiredStair);
        }
    }

    void ShowStair(int requiredStair)
    {
        // Activates stairs up to the required count, capped at the array length. Stairs are only
        // switched on here.
        for (int i = stairLevel; i < requiredStair && i < stairs.Length; i++)
        {
            stairs[i].SetActive(true);
        }
    }
}
