using System;

namespace RennoRel.Storefront
{
    /// <summary>
    /// An item offer: its serialized data, and the names of its cost and distance variables and of
    /// its owned flag in prefs, all made from the item's name.
    /// </summary>
    [Serializable]
    public class ItemBalance : ItemBalanceSerialized
    {
        public string varItemCost { get { return "%ITEM_COST_" + name + "%"; } }
        public string varItemDistance { get { return "%ITEM_DISTANCE_" + name + "%"; } }
        public string varHasItem { get { return "hasItem_" + name; } }
    }
}
