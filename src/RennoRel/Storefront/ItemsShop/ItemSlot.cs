/*
 * One item card. `SetItemBalance` binds an `ItemBalance`, sets the label keys and reads ownership
 * from `PlayerPrefs` under `item.varHasItem`. `BuyItem` deducts the cost from `%MONEY%`, marks the
 * item as owned and hides the buy button, or raises `NO_MONEY` when funds are short.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RennoRel.Storefront.ItemsShop
{
    public class ItemSlot : MonoBehaviour
    {
        public ShopVariableLabel titleText;
        public ShopVariableLabel costText;
        public ShopVariableLabel descriptionText;
        public GameObject buttonBuyItem;

        private ItemBalance item;
        private bool isBought;

        void Start()
        {

        }

        void Update()
        {

        }

        public void SetItemBalance(ItemBalance itemBalance)
        {
            item = itemBalance;

            titleText.TextKey = item.name;
            costText.TextKey = item.varItemCost;
            // A melee item shows the `MELEE` key. Any other item shows a key made of the literal
            // "DISTANCE+" followed by `item.varItemDistance`.
            descriptionText.TextKey = (item.melee == 1 ? "MELEE" : "DISTANCE+" + item.varItemDistance);
        
            // A missing key reads as 0, so the item counts as not owned. Any non-zero stored value
            // counts as owned.
            isBought = (PlayerPrefs.GetInt(item.varHasItem) != 0);
            buttonBuyItem.SetActive(!isBought);
        }

        public void BuyItem()
        {
            // After a purchase, further clicks do nothing.
            if (isBought) return;

            int money = VariableStorage.Instance.GetInt("%MONEY%");
            if (money >= item.cost)
            {
                VariableStorage.Instance.SaveVariable("%MONEY%", money - item.cost);
                // Ownership is saved as 1 under the item's key, so `SetItemBalance` will find it
                // on the next load. No `BUY` event is raised here.
                PlayerPrefs.SetInt(item.varHasItem, 1);
                isBought = true;

                buttonBuyItem.SetActive(!isBought);
            }
            else
            {
                EventManager.TriggerEvent(EventNames.NO_MONEY);
            }
        }
    }
}
