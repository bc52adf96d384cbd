/*
 * Base health bar: UpdateContent writes the localized name, the hp text and the fill of the front
 * bar in one call, and subclasses override it to add more.
 */
using CalviNor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 數值條樣板.用於顯示血量條.
/// </summary>
public class BarHandler : MonoBehaviour
{
    /// <summary>
    /// 前景條.
    /// </summary>
    [SerializeField]
    protected Image bar;

    /// <summary>
    /// 說明文字.
    /// </summary>
    [SerializeField]
    protected Text description;

    /// <summary>
    /// 翻譯用名稱.
    /// </summary>
    [SerializeField]
    protected Localize monsterName;

    /// <summary>
    /// 更新顯示.
    /// </summary>
    /// <param name="nameKey">顯示名稱字串key.</param>
    /// <param name="hp">血量</param>
    /// <param name="progress">進度.</param>
    /// <param name="nameParameters">顯示名稱插值.</param>
    public virtual void UpdateContent(string nameKey, string hp, float progress, params object[] nameParameters)
    {
        // With params, a call with no name arguments passes an empty array, so the else branch
        // runs only when null is passed explicitly.
        if (nameParameters != null)
        {
            monsterName.Set(nameKey, nameParameters);
        }
        else
        {
            monsterName.Set(nameKey);
        }
        description.text = hp;
        bar.fillAmount = progress;
    }
}
