/*
 * Shows a sliding window of item slots over `ShopDatabase` items. `Start` computes the page count,
 * restores the saved page index from `PlayerPrefs`, binds each slot to its database item or hides
 * it, and then calls `Show`. `Show` saves the index, toggles the prev/next buttons, activates the
 * slots inside the window and raises `UPDATE_GUI`.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace RennoRel.Storefront.ItemsShop
{
    public class ItemShopPage : MonoBehaviour
    {
        public GameObject buttonPrev;
        public GameObject buttonNext;

        public int pagesTotal;
        public int pageIndex;

        public ItemSlot[] items;

        public int slotCountOnScene = 3;
        public int slotCountTotal = 6;
        public int slideSlotCountToSlide = 1;

        void Start()
        {
            Debug.Log("ItemShop Init");

            // With the defaults of 6 slots, 3 visible and a slide of 1, this gives (6 - 3 + 1) / 1
            // = 4 pages, numbered 0 to 3.
            pagesTotal = (slotCountTotal - slotCountOnScene + 1) / slideSlotCountToSlide;
        
            if (!PlayerPrefs.HasKey("itemsShopPageIndex"))
            {
                // On the first run the inspector value is stored, so later starts read it back.
                PlayerPrefs.SetInt("itemsShopPageIndex", pageIndex);
            }
            else
            {
                // The saved index is clamped because the slot counts may have changed since it was
                // stored.
                pageIndex = Mathf.Clamp(PlayerPrefs.GetInt("itemsShopPageIndex"), 0, pagesTotal - 1);
            }

            // `items` must have at least `slotCountTotal` entries. Slots past the database count
            // are hidden here, and `Show` keeps them hidden.
            for (int i = 0; i < slotCountTotal; i++)
            {
                // slots
                if (i < ShopDatabase.Instance.items.Count)
                {
                    items[i].SetItemBalance(ShopDatabase.Instance.items[i]);
                }
                else
                {
                    items[i].gameObject.SetActive(false);
                }
            }

            Show();
        }

        public void Show()
        {
            // Saving on every call lets the next `Start` reopen on the page last shown.
            PlayerPrefs.SetInt("itemsShopPageIndex", pageIndex);
            buttonPrev.SetActive(pageIndex > 0);
            buttonNext.SetActive(pageIndex < pagesTotal - 1);

            int itemCount = ShopDatabase.Instance.items.Count;
            for (int i = 0; i < slotCountTotal; i++)
            {
                // On page 1 with 3 visible slots, slots 1 to 3 are active, unless the database has
                // no item for them.
                items[i].gameObject.SetActive(i >= pageIndex && i < (pageIndex + slotCountOnScene) && i < itemCount);
            }

            EventManager.TriggerEvent(EventNames.UPDATE_GUI);
        }

        public void PrevPage()
        {
            // Clamping keeps the index between 0 and `pagesTotal - 1`, so pressing prev on page 0
            // leaves it at 0.
            pageIndex = Mathf.Clamp(pageIndex - slideSlotCountToSlide, 0, pagesTotal - 1);
            Show();
        }

        public void NextPage()
        {
            pageIndex = Mathf.Clamp(pageIndex + slideSlotCountToSlide, 0, pagesTotal - 1);
            Show();
        }

        void Update()
        {

        }
    }
}
