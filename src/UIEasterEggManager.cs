/*
 * Keeps the collected flag of each egg id, saved to GameSave as a JSON dictionary and read back in
 * Load. UIEasterEgg reads and sets the flags, and ids never set count as not collected. On each
 * new day every stored id is set back to false, so eggs can be collected again.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using CalviNor;
using Newtonsoft.Json;

public class UIEasterEggManager : GameSaveObject
{
    public static UIEasterEggManager Instance;

    private Dictionary<int, bool> easterEggCollectedDict = new Dictionary<int, bool>();
    
    protected override void Awake()
    {
        base.Awake();
        Instance = this;
    }

    public override void Save()
    {
        var json = JsonConvert.SerializeObject(easterEggCollectedDict);
        GameSave.EasterEggCollected = json;
    }

    public override void Load()
    {
        var json = GameSave.EasterEggCollected;
        // A parse that throws is logged and keeps the current dictionary; a null result is
        // replaced by an empty one.
        try
        {
            easterEggCollectedDict = JsonConvert.DeserializeObject<Dictionary<int, bool>>(json);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }

        if (easterEggCollectedDict == null)
        {
            easterEggCollectedDict = new Dictionary<int, bool>();
        }
    }

    public bool GetEasterEggCollected(int id)
    {
        bool result;
        if (easterEggCollectedDict.TryGetValue(id, out result))
        {
            return result;
        }
        return false;
    }

    public void SetEasterEggCollected(int id, bool collected)
    {
        easterEggCollectedDict[id] = collected;
    }

    void OnEnable()
    {
        InGameTimer.OnNewDay += OnNewDay;
    }

    void OnDisable()
    {
        InGameTimer.OnNewDay -= OnNewDay;
    }

    void OnNewDay(DateTime date)
    {
        // The keys are copied to a list first because SetEasterEggCollected writes to the
        // dictionary inside the loop.
        foreach (var key in easterEggCollectedDict.Keys.ToList())
        {
            SetEasterEggCollected(key, false);
        }
    }
}
