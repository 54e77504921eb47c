/*
 * Shows only the flags whose language code appears in the loaded language list, and points the
 * frame follower `ramka` at the flag for the current language. `Start` fills the panel at once if
 * localization is ready. It also registers a cloud-storage load listener, which refills the panel
 * after loading and then unregisters itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class CountryFlagsPanel : MonoBehaviour
{
	private static CountryFlagsPanel _instance;
	public static CountryFlagsPanel instance
	{
		get
		{
			// The scene lookup runs only while the cached reference is null, so a destroyed panel
			// is searched for again on the next access.
			if (_instance == null) _instance = FindObjectOfType<CountryFlagsPanel>();
			return _instance;
		}
	}
	
	public CountryFlagFollower ramka;
	public CountryFlag[] allFlags;
	
	
	public void SetCountryFlags()
	{
		SetCountryFlags(LocalizationManager.Instance.languages);
	}
	
	
	public void SetCountryFlags(List<string> loadedLanguages)
	{
		bool state = false;
		bool isSelected = false;
		
		string code;
		string selectedLocalizationCode = LocalizationManager.Instance.language.ToString();
		
		for (int i = 0; i < allFlags.Length; i++)
		{
			// A non-empty `countryNotFromList` replaces the code that would otherwise be derived
			// from `myCountry`.
			if (allFlags[i].countryNotFromList.Length > 0)
			{
				code = allFlags[i].countryNotFromList;
			}
			else
			{
				code = LocalizationManager.Instance.CountryToCode(allFlags[i].myCountry);
			}
			
			state = loadedLanguages.Contains(code);
			allFlags[i].gameObject.SetActive(state);
			
			// Only the first flag whose code matches gets the frame, and it gets it whether or not
			// that flag was just activated.
			if (!isSelected && code == selectedLocalizationCode)
			{
				SetRamka(allFlags[i]);
				isSelected = true;
			}
		}
	}
	
	public void SetRamka(CountryFlag flag)
	{
		ramka.myCountryFlag = flag;
	}
	
	void Start()
	{
		if (LocalizationManager.Instance.IsInited)
		{
			SetCountryFlags();
		}
		
		CloudStorage.AddOnLoadListener(UpdateLanguages);
	}
	
	
	void UpdateLanguages(bool res)
	{
		// Removing the listener before refreshing makes the handler run once per subscription.
		CloudStorage.RemoveOnLoadListener(UpdateLanguages);
		
		if (LocalizationManager.Instance.IsInited)
		{
			SetCountryFlags();
		}
	}
}
