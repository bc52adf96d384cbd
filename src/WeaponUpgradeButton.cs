/*
 * Shows the player's weapon point total as "x" plus the number, set on enable and refreshed
 * whenever weapon points increase while the button is enabled.
 */
using CalviNor;
using UnityEngine;
using TMPro;

public class WeaponUpgradeButton : MonoBehaviour {

    [SerializeField]
    private TextMeshProUGUI weaponPoints;

    private void OnEnable()
    {
        ActionController.OnWeaponPointsIncreased += OnWeaponPointsIncreased;
        weaponPoints.text = "x"+DataCenter.Instance.WeaponPoint;
    }

    private void OnDisable()
    {
        ActionController.OnWeaponPointsIncreased -= OnWeaponPointsIncreased;
    }

    private void OnWeaponPointsIncreased(int amount)
    {
        // The amount is ignored, and the total is read again from DataCenter.
        weaponPoints.text = "x"+DataCenter.Instance.WeaponPoint;
    }
}
