using UnityEngine;

public enum Countries
{
	UnitedKingdom,
	Russia,
	SaudiArabia,
	Germany
}

/// <summary>
/// A language flag. countryNotFromList gives the language code of a country the list lacks.
/// </summary>
public class CountryFlag : MonoBehaviour
{
	public Countries myCountry;
	public string countryNotFromList = "";
}
