/*
 * Debug helper that keeps the number of active tanks in PlayerPrefs, activates that many tanks
 * from the array on Start, and provides on-screen buttons to add or remove one.
 */
using UnityEngine;

public class TestManager : MonoBehaviour {
    public GameObject[] tanks;

    public int TankCount
    {
        get
        {
            return PlayerPrefs.GetInt("TANK_COUNT", 1);
        }
        set
        {
            // Clamped to the range 1 to tanks.Length. For example, with 4 tanks, 0 becomes 1 and
            // 10 becomes 4.
            PlayerPrefs.SetInt("TANK_COUNT", Mathf.Min(Mathf.Max(1, value), tanks.Length));
        }
    }

	// Use this for initialization
	void Start () {
        // i is shared by both loops: the first TankCount entries are enabled and the rest
        // disabled.
        int i = 0;
        for (; i < TankCount; i++)
        {
            tanks[i].SetActive(true);
        }
        for (; i < tanks.Length; i++)
        {
            tanks[i].SetActive(false);
        }
	}
    public void GainTank()
    {
        if (TankCount < tanks.Length)
        {
            tanks[TankCount].SetActive(true);
        }
        // The increment still runs at the maximum, but the setter clamps it back to tanks.Length.
        TankCount++;
    }

    public void ReduceTank()
    {
        if (TankCount > 1)
        {
            tanks[TankCount - 1].SetActive(false);
        }
        TankCount--;
    }


    void OnGUI()
    {
        GUI.Label(new Rect(0, 0, 200, 50), "Tank Count: " + TankCount);
        if(GUI.Button(new Rect(0, 60, 200, 50), "Gain"))
        {
            GainTank();
        }
        if (GUI.Button(new Rect(0, 120, 200, 50), "Reduce"))
        {
            ReduceTank();
        }
    }
}
