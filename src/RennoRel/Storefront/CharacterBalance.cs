using System;
using System.Collections.Generic;

namespace RennoRel.Storefront
{
    /// <summary>
    /// A character offer: its cost, the variable its cost label shows, its owned flag in prefs and
    /// its skills.
    /// </summary>
    [Serializable]
    public class CharacterBalance
    {
        public string name;
        public int cost;
        public string varCost;
        public string varHasCharacter;
        public List<CharacterSkill> skills;
    }
}
