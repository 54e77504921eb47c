using System.Collections.Generic;
using UnityEngine;

namespace RennoRel.Storefront
{
    /// <summary>
    /// Named values for the shop labels, such as "%MONEY%". SetVariable holds a value in memory;
    /// SaveVariable also keeps it in prefs as a whole number under the name without its percent
    /// signs, lower-cased, so "%MONEY%" is the same "money" that fights and the fighter menu use.
    /// </summary>
    public class VariableStorage
    {
        private static VariableStorage _instance;
        public static VariableStorage Instance
        {
            get { return _instance ?? (_instance = new VariableStorage()); }
        }

        private readonly Dictionary<string, float> values = new Dictionary<string, float>();

        private static string PrefsKey(string name)
        {
            return name.Trim('%').ToLower();
        }

        public void SetVariable(string name, float value)
        {
            values[name] = value;
        }

        public void SaveVariable(string name, float value)
        {
            SetVariable(name, value);
            PlayerPrefs.SetInt(PrefsKey(name), (int)value);
            PlayerPrefs.Save();
        }

        /// <summary>Takes the saved value, if there is one, over the one held; the coins are always the saved ones (0 until any are saved).</summary>
        public void LoadVariable(string name)
        {
            if (PlayerPrefs.HasKey(PrefsKey(name)) || name == "%MONEY%")
            {
                values[name] = PlayerPrefs.GetInt(PrefsKey(name));
            }
        }

        public bool HasVariable(string name)
        {
            return values.ContainsKey(name);
        }

        /// <summary>The current value, read again from prefs when saved there; 0 when unknown.</summary>
        public float GetValue(string name)
        {
            LoadVariable(name);
            float value;
            return values.TryGetValue(name, out value) ? value : 0;
        }

        public int GetInt(string name)
        {
            return (int)GetValue(name);
        }
    }
}
