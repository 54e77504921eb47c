using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using RennoRel.Localization;

public class Helper : MonoBehaviour {
	public Text helptext;
	public Text leveltext;
	public bool isneed;
	public Button[] levelbuttons;
	public int level;
	public Sprite selected;
	public Sprite unselected;
	public void SetStart()
	{
		level = PlayerPrefs.GetInt("storylevel",0);
		if(level>0)
		{
			foreach (Button button in levelbuttons)
			{
				button.GetComponent<Image>().sprite = unselected;
			}
			// storylevel is 1-based here and 0 means none chosen. levelbuttons needs at least
			// level entries.
			levelbuttons[level-1].GetComponent<Image>().sprite = selected;
		}
	}

	public void SetDiff(int difficulty)
	{
		PlayerPrefs.SetInt("storylevel",difficulty);
		switch(difficulty)
		{
		case 1:leveltext.text = "Easy";
			break;
		case 2:leveltext.text = "Medium";
			break;
		case 3:leveltext.text = "Hard";
			break;
		}
		// The localization key is the upper-cased label, such as EASY. For any other difficulty,
		// storylevel is still saved but the text and key are left unchanged.
		leveltext.GetComponent<RennoRel.Localization.LocalizedText>().TextKey = leveltext.text.ToUpperInvariant();
	}

	void Update()
	{


	}
}
