/*
 * Shows one skill row with level indicators and an upgrade button. `ShowSkill` binds a
 * `CharacterSkill`, takes the price table from `ShopDatabase.skills` at the slot's index and
 * records whether upgrades are allowed. `UpdateLevels` shows or hides the buy and cost controls,
 * stores the next level's price under a per-slot variable and sets each indicator sprite.
 * `Upgrade` spends money, raises the skill level and raises `BUY`, which makes `SkillsShopPage`
 * redraw.
 */
using UnityEngine;
using UnityEngine.UI;

using RennoRel.Storefront;

public class SkillSlot : MonoBehaviour
{
    public Sprite activeLevel;
    public Sprite availableLevel;
    public Sprite disabledLevel;

    public Image[] levelIndicators;

    public ShopVariableLabel descriptionText;
    public ShopVariableLabel costText;

    public GameObject buyButton;
    public GameObject costObject;

    private CharacterSkill skill;
    private SkillBalance balance;
    private string varCost;
    private string varDescription;

    private bool upgradeable;

    void Start()
    {
    
    }

    void Update()
    {
    
    }

    public void ShowSkill(CharacterSkill characterSkill, int index, bool canUpgrade)
    {
        upgradeable = canUpgrade;

        skill = characterSkill;
        // Prices are looked up by slot index, not by skill, so slot 0 of every character uses the
        // costs in `ShopDatabase.skills[0]`.
        balance = ShopDatabase.Instance.skills[index];

        // For example, index 2 produces the variable name `%SKILL_COST_2%`.
        varCost = "%SKILL_COST_" + index + "%";
        varDescription = skill.skillName;

        descriptionText.TextKey = varDescription;

        UpdateLevels();
    }

    private void UpdateLevels()
    {
        // The buy controls are hidden once the skill is at its maximum level or when the owning
        // character is not bought.
        buyButton.SetActive(skill.currentLevel < skill.maxLevel && upgradeable);
        costObject.SetActive(skill.currentLevel < skill.maxLevel && upgradeable);
        if (skill.currentLevel < skill.maxLevel)
        {
            // The price comes from the current level, so level 0 uses `costs[0]`; `costs` needs at
            // least `maxLevel` entries.
            VariableStorage.Instance.SetVariable(varCost, balance.costs[skill.currentLevel]);
            costText.TextKey = varCost;
        }
        
        // For example, with current level 2, maximum 4 and 5 indicators, the sprites are active,
        // active, available, available and disabled.
        for (int i = 0; i < levelIndicators.Length; i++)
        {
            if (i < skill.currentLevel)
            {
                levelIndicators[i].sprite = activeLevel;
            }
            else if (i < skill.maxLevel)
            {
                // разблокирован, но пока не изучен
                levelIndicators[i].sprite = availableLevel;
            }
            else
            {
                levelIndicators[i].sprite = disabledLevel;
            }
        }
    }

    public void Upgrade()
    {
        if (skill.currentLevel < skill.maxLevel)
        {
            int money = VariableStorage.Instance.GetInt("%MONEY%");
            int skillCost = balance.costs[skill.currentLevel];
            if (money >= skillCost)
            {
                VariableStorage.Instance.SaveVariable("%MONEY%", money - skillCost);
                skill.Upgrade();
                // `BUY` makes the page call `ShowSkill` again for every visible slot.
                EventManager.TriggerEvent(EventNames.BUY);
            }
            else
            {
                EventManager.TriggerEvent(EventNames.NO_MONEY);
            }
        }

        // The refresh runs even when nothing was bought, so the display always matches the skill's
        // level.
        UpdateLevels();
    }
}
