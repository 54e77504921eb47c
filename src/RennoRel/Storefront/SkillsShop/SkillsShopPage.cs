/*
 * Shows one character per page, together with that character's skills. `Start` makes sure
 * `%CURRENT_CHARACTER%` exists, restores the page index, binds the character slots, shrinks
 * `pagesTotal` to the database count and calls `Show`. `Show` saves the index, shows only the
 * current page's character and fills the skill slots from its skill list. If that character is
 * owned, it is saved as the current character. While the page is enabled, every `BUY` event calls
 * `Show` again, so purchases made in character or skill slots redraw the page.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace RennoRel.Storefront.SkillsShop
{
    public class SkillsShopPage : MonoBehaviour
    {
        public GameObject buttonPrev;
        public GameObject buttonNext;

        /// <summary>
        /// This starts as the number of character slots; `characterSlots` must have at least this
        /// many entries.
        /// </summary>
        public int pagesTotal = 4;
        public int pageIndex;

        public SkillSlot[] skillSlots;
        public CharacterSlot[] characterSlots;

        public string varCurrentCharacter = "%CURRENT_CHARACTER%";
        private string varPageIndex = "skillsShopPageIndex";

        private void Start()
        {
            // The variable is loaded before it is checked, so a saved value is found. The default
            // of 0 is written only when nothing was saved.
            VariableStorage.Instance.LoadVariable(varCurrentCharacter);
            if (!VariableStorage.Instance.HasVariable(varCurrentCharacter))
            {
                VariableStorage.Instance.SaveVariable(varCurrentCharacter, 0f);
            }

            if (!PlayerPrefs.HasKey(varPageIndex))
            {
                PlayerPrefs.SetInt(varPageIndex, pageIndex);
            }
            else
            {
                pageIndex = Mathf.Clamp(PlayerPrefs.GetInt(varPageIndex), 0, pagesTotal - 1);
            }

            // Characters beyond the database count are hidden, and their pages are dropped from
            // pagesTotal below.
            for (int i = 0; i < pagesTotal; i++)
            {
                // character slots
                if (i < ShopDatabase.Instance.characters.Count)
                {
                    characterSlots[i].SetCharacterBalance(ShopDatabase.Instance.characters[i]);
                }
                else
                {
                    characterSlots[i].gameObject.SetActive(false);
                }
            }
            // For example, 4 slots and 3 database characters give `pagesTotal` 3, and slot 3 stays
            // hidden by the loop above.
            pagesTotal = Mathf.Min(pagesTotal, ShopDatabase.Instance.characters.Count);
            pageIndex = Mathf.Clamp(pageIndex, 0, pagesTotal - 1);
            
            Show();
        }

        public void Show()
        {
            PlayerPrefs.SetInt(varPageIndex, pageIndex);
            buttonPrev.SetActive(pageIndex > 0);
            buttonNext.SetActive(pageIndex < pagesTotal - 1);

            // Only pages below the shrunken `pagesTotal` are visited, so slots hidden in `Start`
            // are never reactivated.
            for (int i = 0; i < pagesTotal; i++)
            {
                if (i == pageIndex)
                {
                    // This stores the character's cost so its cost label has a value to show.
                    characterSlots[i].Show();

                    // Paging to an owned character makes it the current character, kept for the next start.
                    if (characterSlots[i].isBought)
                    {
                        VariableStorage.Instance.SaveVariable(varCurrentCharacter, i);
                    }

                    characterSlots[i].gameObject.SetActive(true);

                    // Skill slot j shows skill j of the page's character, and slots beyond that
                    // character's skill count are hidden. Upgrades are allowed only when the
                    // character is owned.
                    for (int j = 0; j < skillSlots.Length; j++)
                    {
                        var skills = ShopDatabase.Instance.characters[i].skills;
                        if (j < skills.Count)
                        {
                            skillSlots[j].gameObject.SetActive(true);
                            skillSlots[j].ShowSkill(skills[j], j, characterSlots[i].isBought);
                        }
                        else
                        {
                            skillSlots[j].gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    characterSlots[i].gameObject.SetActive(false);
                }
            }
        }

        // Subscribe for events
        private void OnEnable()
        {
            EventManager.AddEventListener(EventNames.BUY, Show);
        }

        private void OnDisable()
        {
            // Removing the listener in `OnDisable` stops a hidden page from redrawing on purchases
            // made elsewhere.
            EventManager.RemoveEventListener(EventNames.BUY, Show);
        }

        public void PrevPage()
        {
            // Paging moves one character at a time and cannot go past the first or last page.
            pageIndex = Mathf.Clamp(pageIndex - 1, 0, pagesTotal - 1);
            Show();
        }

        public void NextPage()
        {
            pageIndex = Mathf.Clamp(pageIndex + 1, 0, pagesTotal - 1);
            Show();
        }

        private void Update()
        {

        }
    }
}
