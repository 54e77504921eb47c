using UnityEngine;
using UnityEngine.UI;
using RennoRel.Localization;

namespace RennoRel
{
	/// <summary>
	/// A button of the level list. A click opens its own level, so each clone opens the level it
	/// was given.
	/// </summary>
	public class LevelButton : MonoBehaviour
	{
		public LocalizedText title;
		public int levelNumber = 1;
		public Text textLevelNumber;
		public GameObject[] stars;

		void Start()
		{
			GetComponent<Button>().onClick.AddListener(() => FindObjectOfType<MenuManager>().OnBtnLevel(levelNumber));
		}

		/// <summary>
		/// -1 locks the level; 0 and up shows that many stars.
		/// </summary>
		public void SetStars(int count)
		{
			GetComponent<Button>().interactable = count >= 0;
			for (int i = 0; i < stars.Length; i++)
			{
				stars[i].SetActive(i < count);
			}
		}
	}
}
