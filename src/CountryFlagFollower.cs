/*
 * Each frame, copies the referenced flag's world position onto this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountryFlagFollower : MonoBehaviour
{
    public CountryFlag myCountryFlag;
    
	void Update()
	{
		transform.position = myCountryFlag.transform.position;
	}
}
