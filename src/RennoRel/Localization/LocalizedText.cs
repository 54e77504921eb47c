/*
 * Fills the sibling Text component with the localized string for textKey, looked up through
 * LocalizationManager and passed through ArabicFixer.Fix when the language is Arabic. The label
 * refreshes on enable, in Start once the manager reports it is inited, whenever TextKey is
 * assigned, and on each UPDATE_GUI event while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RennoRel.Localization
{
	public class LocalizedText: MonoBehaviour 
	{
    	[SerializeField]    	
    	private string textKey;
    	
    	public string TextKey
    	{
    		get
    		{
    			return textKey;
    		}
    		set
    		{
    			textKey = value;
    			Refresh();
    		}
    	}
    	
    	private Text text;
    	
    	void Start () 
    	{
    		if (LocalizationManager.Instance.IsInited)
    		{
    			Refresh();
    		}
    	}

        private void Refresh()
        {
            if (textKey != string.Empty)
            {
                text = GetComponent<Text>();
                string localizedText = LocalizationManager.Instance.GetText(textKey, 0);
                if (LocalizationManager.Instance.language == Languages.AR)
                    localizedText = ArabicSupport.ArabicFixer.Fix(localizedText);
                    
                // An empty lookup result leaves whatever text the label already shows.
                if (localizedText != string.Empty)
                    text.text = localizedText;
            }
        }
    	
    	public void OnEnable()
    	{
            EventManager.AddEventListener(EventNames.UPDATE_GUI, Refresh);
            Refresh();
    	}
    	
    	private void OnDisable()
    	{
            EventManager.RemoveEventListener(EventNames.UPDATE_GUI, Refresh);
    	}
    	
	}
}
