/*
 * Each frame, shows the three buttons while any object in menu is active and hides them otherwise,
 * ignoring null entries.
 */
using UnityEngine;
using UnityEngine.UI;

namespace xCMYK4083uOGFN333z9284EkjuBnm
{

public class ShowHide : MonoBehaviour
{

	public GameObject[] menu;

	public GameObject btn1;
	public GameObject btn2;
	public GameObject btn3;

	private bool anyMenuActive;

	void Update()
	{
		// Reset every frame, so closing the last open menu hides the buttons on the next Update.
		anyMenuActive = false;
		foreach (GameObject go in menu)
		{
			if (go != null && go.activeSelf)
			{
				anyMenuActive = true;
			}
		}

		if (anyMenuActive)
		{
			// The activeSelf checks make SetActive run only when a button's state actually
			// changes.
			if (btn1 != null && !btn1.activeSelf)
			{
				btn1.SetActive (true);
			}
			if (btn2 != null && !btn2.activeSelf)
			{
				btn2.SetActive (true);
			}
			if (btn3 != null && !btn3.activeSelf)
			{
				btn3.SetActive (true);
			}
		}
		else
		{
			if (btn1 != null && btn1.activeSelf)
			{
				btn1.SetActive (false);
			}
			if (btn2 != null && btn2.activeSelf)
			{
				btn2.SetActive (false);
			}
			if (btn3 != null && btn3.activeSelf)
			{
				btn3.SetActive (false);
			}
		}
	}
}

}
