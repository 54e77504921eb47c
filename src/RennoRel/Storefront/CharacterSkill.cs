using System;
using UnityEngine;

namespace RennoRel.Storefront
{
    /// <summary>
    /// One skill of a character. Its level is kept in prefs under varLevel, so upgrades last.
    /// </summary>
    [Serializable]
    public class CharacterSkill
    {
        public string skillName;
        public int maxLevel;
        [SerializeField]
        private string varLevel;

        public int currentLevel
        {
            get { return PlayerPrefs.GetInt(varLevel, 0); }
        }

        public void Upgrade()
        {
            PlayerPrefs.SetInt(varLevel, currentLevel + 1);
            PlayerPrefs.Save();
        }
    }
}
