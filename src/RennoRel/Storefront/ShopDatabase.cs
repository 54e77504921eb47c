using System.Collections.Generic;
using UnityEngine;

namespace RennoRel.Storefront
{
    /// <summary>
    /// The shop's items, characters and per-slot skill costs, loaded once from the ShopDatabase
    /// asset in Resources.
    /// </summary>
    public class ShopDatabase : ScriptableObject
    {
        private static ShopDatabase _instance;

        public static ShopDatabase Instance
        {
            get
            {
                if (!_instance)
                {
                    _instance = Resources.Load<ShopDatabase>("ShopDatabase");
                }
                // Publishes each item's cost and distance for the labels, and owns the items that
                // come with the game, on every look-up so both hold after the save is wiped.
                foreach (ItemBalance item in _instance.items)
                {
                    VariableStorage.Instance.SetVariable(item.varItemCost, item.cost);
                    VariableStorage.Instance.SetVariable(item.varItemDistance, item.distance);
                    if (item.onStart && !PlayerPrefs.HasKey(item.varHasItem))
                    {
                        PlayerPrefs.SetInt(item.varHasItem, 1);
                    }
                }
                return _instance;
            }
        }

        public List<ItemBalance> items;
        public List<CharacterBalance> characters;
        public List<SkillBalance> skills;
    }
}
