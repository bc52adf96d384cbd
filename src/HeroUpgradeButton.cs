/*
 * A three-step upgrade button whose steps buy 1, 10 and 100 levels, capped at MaxUpgradeLevel.
 * GetActiveButtonCount fills the level and price arrays while counting how many steps are
 * affordable. UpdateActiveButton then styles the buttons and writes "+levels" and the price on the
 * steps after the first. id and MaxUpgradeLevel must be set before either runs.
 */
using UnityEngine;
using CalviNor;
using UnityEngine.UI;

public class HeroUpgradeButton : MultiButton
{
    protected const int buttonSize = 3;

    [SerializeField]
    protected Text[] priceTags;

    protected double[] price = new double[buttonSize];

    protected int[] level = new int[buttonSize];

    /// <summary>
    /// The id of the hero.
    /// </summary>
    public int id
    {
        get;
        set;
    }

    /// <summary>
    /// The maximum level this hero can be upgraded to.
    /// </summary>
    public int MaxUpgradeLevel
    {
        get; set;
    }

    protected override int GetActiveButtonCount()
    {
        // With MaxUpgradeLevel 25 and all steps affordable, the levels are 1, 10 and 25, and the
        // step capped from 100 returns 3. With MaxUpgradeLevel 5, the second step is capped to 5
        // and 2 is returned. If 10 levels are unaffordable, 1 is returned.
        int i;
        bool isReachedMaximum = false;
        for(i = 0; i < buttonSize; i++)
        {
            this.level[i] = (int)Mathf.Pow(10, i);
            if (this.level[i] > MaxUpgradeLevel)
            {
                this.level[i] = MaxUpgradeLevel;
                isReachedMaximum = true;
            }

            if(!DataCenter.Instance.CheckHeroPrice(this.id, this.level[i], out price[i]))
            {
                return i;
            }

            if (isReachedMaximum)
            {
                return i + 1;
            }
        }
        return i;
    }

    protected override void UpdateActiveButton(int activeButton)
    {
        // Button 0 is never restyled here; only the multi-level buttons from index 1 change.
        for(int i = 1; i < activeButton; i++)
        {
            this.buttons[i].SetApparenceActive(true);
        }

        for(int i = Mathf.Max(1, activeButton); i < showingButton; i++)
        {
            this.buttons[i].SetApparenceActive(false);
        }

        // Price tags are written for indices 1 through activeButton, stopping at buttons.Length,
        // using the levels and prices filled in by the last count.
        for(int i = 1; i < activeButton + 1 && i < this.buttons.Length; i++)
        {
            this.priceTags[i].text = "+" + this.level[i] + "\n" + this.price[i].ToDecimalDisplay();
        }
    }
}
