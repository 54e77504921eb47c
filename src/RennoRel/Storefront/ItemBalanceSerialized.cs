/*
 * A serializable record holding one shop item's name, start ownership, cost, melee flag and
 * distance.
 */
using System;
using UnityEngine;

namespace RennoRel.Storefront
{
    [Serializable]
    public class ItemBalanceSerialized
    {
        public string name;
        public bool onStart;
        public int cost;
        public int melee;
        public float distance;
    }
}
