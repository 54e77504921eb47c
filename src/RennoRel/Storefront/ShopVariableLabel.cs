using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace RennoRel.Storefront
{
    /// <summary>
    /// Shows its key's text (from the localization table when it has one, else the key itself)
    /// with each %VARIABLE% replaced by its current value, redrawn every frame.
    /// </summary>
    public class ShopVariableLabel : MonoBehaviour
    {
        private string textKey;

        public string TextKey
        {
            get { return textKey; }
            set
            {
                textKey = value;
                Refresh();
            }
        }

        private void Refresh()
        {
            if (string.IsNullOrEmpty(textKey))
                return;
            string text = LocalizationManager.Instance.GetText(textKey, 0);
            if (text == string.Empty)
                text = textKey;
            GetComponent<Text>().text = Regex.Replace(text, "%[A-Z0-9_]+%", m =>
            {
                float value = VariableStorage.Instance.GetValue(m.Value);
                return VariableStorage.Instance.HasVariable(m.Value) ? value.ToString() : m.Value;
            });
        }

        private void Update()
        {
            Refresh();
        }
    }
}
