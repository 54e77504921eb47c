/*
 * One character card in the skills shop. `SetCharacterBalance` binds a `CharacterBalance` and
 * reads ownership from `PlayerPrefs`. `BuyCharacter` spends `%MONEY%`, saves ownership and raises
 * `BUY`, which `SkillsShopPage` listens for to redraw. `Show` writes the cost into variable
 * storage under `varCost`, the key that `costText` displays.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RennoRel.Storefront.SkillsShop
{
    public class CharacterSlot : MonoBehaviour
    {
        public ShopVariableLabel titleText;
        public ShopVariableLabel costText;
        public GameObject buttonBuyItem;

        /// <summary>
        /// `SkillsShopPage` reads this to decide whether skills may be upgraded and whether the
        /// character becomes the current one.
        /// </summary>
        public bool isBought { get; private set; }

        private CharacterBalance character;

        private void Start()
        {

        }

        private void Update()
        {

        }

        internal void SetCharacterBalance(CharacterBalance characterBalance)
        {
            character = characterBalance;

            titleText.TextKey = character.name;
            // The label is keyed by the variable name, and its value is filled in when `Show`
            // stores the cost.
            costText.TextKey = character.varCost;

            isBought = (PlayerPrefs.GetInt(character.varHasCharacter) != 0);
            buttonBuyItem.SetActive(!isBought);
        }

        public void BuyCharacter()
        {
            if (isBought) 
                return;

            int money = VariableStorage.Instance.GetInt("%MONEY%");
            if (money >= character.cost)
            {
                VariableStorage.Instance.SaveVariable("%MONEY%", money - character.cost);
                PlayerPrefs.SetInt(character.varHasCharacter, 1);

                isBought = true;
                buttonBuyItem.SetActive(!isBought);

                // Raising `BUY` after ownership is saved means the page redraw sees `isBought` as
                // true.
                EventManager.TriggerEvent(EventNames.BUY);
            }
            else
            {
                EventManager.TriggerEvent(EventNames.NO_MONEY);
            }
        }

        public void Show()
        {
            // `SetCharacterBalance` must run first; otherwise `character` is null.
            VariableStorage.Instance.SetVariable(character.varCost, character.cost);
        }
    }
}
