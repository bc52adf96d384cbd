/*
 * Fills one row of a hero skill list with an icon, a name, a description and a lock state. When
 * HeroPassiveSkillTableView.SelectedHeroId is 0, the row number picks an active skill by display
 * order, and the lock follows that skill's dynamic level. Otherwise the row indexes the selected
 * hero's passive skill arrays, and the lock follows how many skills the hero owns. Row 7 of a hero
 * is a special slot whose value and unlock depend on the hero's evolution count.
 */
using UnityEngine;
using UnityEngine.UI;

public class PassiveSkillDetailCell : GameTableViewCell
{
    [SerializeField]
    private Image skillIcon;

    [SerializeField]
    private Image skillBg;

    [SerializeField]
    private Image lockImage;

    [SerializeField]
    private Text skillName;

    [SerializeField]
    private Text skillDescription;

    [SerializeField]
    private Text unlockLevel;

    public PassiveSkillDetailCell() { }

    public override void UpdateInformations()
    {
        int id = HeroPassiveSkillTableView.SelectedHeroId;
        // SelectedHeroId is a static value shared by every cell, so changing it and refreshing the
        // table switches all rows between the two modes at once.
        if (id == 0)    // Hero Skills
        {
            ActiveSkillData skillData = DataCenter.Instance.GetActiveSkillDataByOrder(this.RowNumber);
            id = skillData.Id;
            skillName.text = CalviNor.Localization.Get(skillData.Name);
            ActiveSkill skill = DataCenter.Instance.ActiveSkillDynamicData[id];
            string desc = CalviNor.Localization.Get(skillData.Description);
            // && binds tighter than ||, so the skill counts as unlocked when its level is
            // positive, or when it is skill 10 and Vellafen has reached its UnLockLevel.
            if (skill.Level > 0 || skill.Id == 10 && DataCenter.Instance.Vellafen.Level >= skillData.UnLockLevel)
            {
                lockImage.gameObject.SetActive(false);
                skillIcon.sprite = MainHeroTableView.Sprites.GetSpriteByName(skillData.SmallMenuIcon);
            }
            else
            {
                lockImage.gameObject.SetActive(true);
                skillIcon.sprite = HeroPassiveSkillTableView.Sprites.GetSpriteByName("hero_skill_lock");
                unlockLevel.text = string.Format("{0}", skillData.UnLockLevel);
            }

            string description = "";
            // DescriptionVariable is the number of format placeholders to fill. For example, Power
            // 5 with VariableDisplayMultiplier 100 puts 500 into {0}, and case 2 also puts Peroid
            // into {1}.
            switch (skillData.DescriptionVariable)
            {
                case 2: description = string.Format(desc, skill.Power * skillData.VariableDisplayMultiplier, skill.Peroid); break;
                case 1: description = string.Format(desc, skill.Power * skillData.VariableDisplayMultiplier); break;
                default: description = desc; break;
            }

            skillDescription.text = description;
        }
        else    // Passive Skills
        {
            Hero hero;
            // If the selected hero id is not in HeroDic, the cell keeps whatever it showed before.
            if (DataCenter.Instance.HeroDic.TryGetValue(id, out hero))
            {
                // RowNumber indexes Skills, SkillName and SkillValues in parallel, so every row
                // must exist in all three arrays.
                int passiveId = hero.Data.Skills[this.RowNumber];
                PassiveSkillTypeData skillData = DataCenter.PassiveSkillTypeDataDic[passiveId];
                skillName.text = CalviNor.Localization.Get(hero.Data.SkillName[this.RowNumber]);
                if (RowNumber == 7)
                {
                    // Row 7 shows (EvolveCount + 1) * 1000, for example 3000 at EvolveCount 2, in
                    // place of a per-skill value.
                    skillDescription.text = string.Format(CalviNor.Localization.Get(skillData.Description), (hero.EvolveCount + 1) * 1000);
                }
                else
                {
                    // Skill values are fractions scaled by 100 for display, so 0.25 shows as 25.
                    skillDescription.text = string.Format(CalviNor.Localization.Get(skillData.Description), hero.Data.SkillValues[this.RowNumber] * 100);
                }

                // Skills are owned in row order: with 3 owned skills, rows 0 to 2 unlock. Row 7
                // also unlocks once the hero has evolved at least once.
                if ((hero.OwnedSkill.Count > RowNumber) || ((RowNumber == 7) && hero.EvolveCount > 0))
                {
                    skillIcon.sprite = HeroPassiveSkillTableView.Sprites.GetSpriteByName(skillData.PopupIcon);
                    skillBg.color = hero.Data.SkillColor;
                    lockImage.gameObject.SetActive(false);
                }
                else
                {
                    skillIcon.sprite = HeroPassiveSkillTableView.Sprites.GetSpriteByName("hero_skill_lock");
                    lockImage.gameObject.SetActive(true);
                    // Cells are reused across rows, so the tint set by the unlocked branch has to
                    // be reset here.
                    skillBg.color = Color.white;
                    if (RowNumber == 7)
                    {
                        unlockLevel.text = CalviNor.Localization.Get("txt_level") + 1000;
                    }
                    else
                    {
                        // Other rows take their required level from GameSetting.PassiveUnlockLevel
                        // at the same index.
                        unlockLevel.text = CalviNor.Localization.Get("txt_level") + GameSetting.PassiveUnlockLevel[RowNumber];
                    }
                }
            }
        }
    }

    public override void UpdateProgressiveInformations()
    {
        // Don't have it
    }
}
