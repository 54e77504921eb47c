/*
 * Runs the end-of-fight result screen. OnEnable reads the setup from the scene's Selector, hides
 * the touch-input rig and calls scoreadd. When either fighter's life points are at or below zero,
 * scoreadd picks win or lose, works out the reward, reports the level to analytics and sets the
 * target for the win-ratio slider. goTimer then waits two seconds and lets Update move the slider
 * from the old ratio to the new one. The button handlers save money, fight count and story stage
 * to PlayerPrefs, then either reload the current scene or load scene 0. revive shows a rewarded
 * video first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class GameController : MonoBehaviour {

	public Text scoretext;

	public GameObject canvasInput;

	/// <summary>
	/// The reward set by scoreadd. Replay and both GotoMenu overloads add it to "money". It stays 0
	/// if scoreadd found no knocked-out fighter.
	/// </summary>
	private float scorevalue;

	public Slider clanwarSlider;
	public Text winText;
	public Text battlecount;

	public Image winnerClan;
	public Sprite enemyImage;
	public Sprite playerImage;
	public Button Rewardlose;
	public GameObject slide;
	public int scoreinmag;
	public Text score;
	/// <summary>
	/// goTimer sets this flag and Update clears it. oldvalueWar and newvalueWar are WinCount
	/// divided by fights, before and after this fight's win is counted.
	/// </summary>
	bool startchangeslider;
	float timer;
	float oldvalueWar;
	float newvalueWar;
	int lvlenemy;
	public int isStory;
	public int boost;
	public int maxstory;
	public GameObject Story;
	public GameObject blas;
	public GameObject nonStory;
	bool isWin;

	public void start()
	{
		
	}

	public void Update()
	{
		if (startchangeslider)
		{
			// The bar moves toward newvalueWar by one unit per second of frame time, never past it,
			// and stops once it is within 0.001 of the target.
			if (Mathf.Abs(clanwarSlider.value - newvalueWar) >= .001f)
			{
				if (clanwarSlider.value - newvalueWar > 0)
				{
					clanwarSlider.value = Mathf.Max(clanwarSlider.value - Time.deltaTime, newvalueWar);
				}
				else
				{
					clanwarSlider.value = Mathf.Min(clanwarSlider.value + Time.deltaTime, newvalueWar);
				}
			}
			else
			{
				startchangeslider = false;
			}
		}
	}

	public void ResumeGame()
	{
		canvasInput.SetActive (true);
		UFE.PauseGame (false);
		canvasInput.GetComponentInChildren<Canvas> ().enabled = true;
	}

	/// <summary>
	/// Counts the fight and reloads the current scene. Unlike Replay, it does not add scorevalue to
	/// money.
	/// </summary>
	public void Ressurect()
	{
		GlobalStack.Saver ();
		GlobalStack.fights++;
		PlayerPrefs.SetInt ("fightcount",GlobalStack.fights);
		UFE.EndGame ();
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

	public void Replay()
	{
		GlobalStack.Saver ();
		PlayerPrefs.SetInt ("money",PlayerPrefs.GetInt("money")+((int)scorevalue));
		GlobalStack.fights++;
		PlayerPrefs.SetInt ("fightcount",GlobalStack.fights);
		UFE.EndGame ();
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

	/// <summary>
	/// Keeps the slider still at oldvalueWar for two seconds before Update starts moving it.
	/// </summary>
	IEnumerator goTimer()
	{
		yield return new WaitForSeconds (2);
		startchangeslider = true;
	}

	/// <summary>
	/// Does nothing unless at least one fighter has no life left.
	/// </summary>
	public void scoreadd()
	{
		if ( (UFE.GetPlayer1().currentLifePoints <= 0 || UFE.GetPlayer2().currentLifePoints <= 0) )
		{
			// The localization key is set first and the fight number is then appended to the text.
			battlecount.GetComponent<RennoRel.Localization.LocalizedText>().TextKey = "BATTLE";

			battlecount.text += GlobalStack.fights;
			lvlenemy = GlobalStack.enemydamage+GlobalStack.enemyhealth;
			int level = -1;
			// The level is 1-based: in story mode it is the saved stage of the current story level
			// plus one, otherwise the selected location index plus one.
			if(MenuManager.storymod)
			{
				level = PlayerPrefs.GetInt("stageinstory"+PlayerPrefs.GetInt("storylevel"),0) + 1;
			}
			else
			{
				level = GlobalStack.selectedlocal+1;
			}
			clanwarSlider.value = oldvalueWar;
			// Only strictly lower player 1 life loses, so equal life counts as a win.
			if( (UFE.GetPlayer1().currentLifePoints) < (UFE.GetPlayer2().currentLifePoints) )
			{
				AnalyticsPack.Analytics.Instance.events.main.Loselevel(level);
				AnalyticsPack.Analytics.Instance.CurrentMenu = AnalyticsPack.Menu.LoseWindow;
				// Example: lvlenemy 3 gives 100+30=130; a loss scales that to 32.5, and
				// subtracting 32.5%10=2.5 leaves 30. A win keeps 130.
				scorevalue = 100+10*lvlenemy;


				scorevalue*=0.25f;
				scorevalue -= scorevalue%10;


				winText.text = "You Lose";
				winText.GetComponent<RennoRel.Localization.LocalizedText>().TextKey = "YOULOSE";
				winnerClan.sprite = enemyImage;
				Rewardlose.gameObject.SetActive(Advertising.Ads);
			}
			else
			{
				isWin = true;
				AnalyticsPack.Analytics.Instance.events.main.WinLevel(level);
				AnalyticsPack.Analytics.Instance.CurrentMenu = AnalyticsPack.Menu.WinWindow;
				winText.text = "You Win";
				winText.GetComponent<RennoRel.Localization.LocalizedText>().TextKey = "YOUWIN";
				PlayerPrefs.SetInt("WinCount",PlayerPrefs.GetInt("WinCount",0)+1);
				scorevalue = 100+10*lvlenemy;
				scorevalue -= scorevalue%10;


				winnerClan.sprite = playerImage;
				Rewardlose.gameObject.SetActive(false);
				Story.GetComponentInChildren<Text>().text = "Go back to story";
				Story.GetComponentInChildren<Button>().
				GetComponentInChildren<RectTransform>().transform.position = blas.transform.position;
			}
			// WinCount has already been raised on a win, while fights is raised later by Replay or
			// Ressurect. For example, 3 wins over 5 fights gives 0.6.
			newvalueWar = (float)(PlayerPrefs.GetInt("WinCount",0))/GlobalStack.fights;
			StartCoroutine(goTimer());
			scoretext.text = ((int)scorevalue).ToString();
		}
	}

	/// <summary>
	/// On a win in story mode with boost below maxstory, moves the current story level's stage to
	/// boost+1. On any loss, resets that stage to 0.
	/// </summary>
	public void GotoMenu()
	{
		if(isWin)
		{
			if(boost<maxstory && isStory==1)
				PlayerPrefs.SetInt("stageinstory"+PlayerPrefs.GetInt("storylevel"),boost+1);
		}
		else
		{
				PlayerPrefs.SetInt("stageinstory"+PlayerPrefs.GetInt("storylevel"),0);
		}
		GlobalStack.Saver ();
		UFE.EndGame ();
		PlayerPrefs.SetInt("money",PlayerPrefs.GetInt("money")+((int)scorevalue));
		Debug.Log("To Menu 2");
		Application.LoadLevel(0);
	}

	public void revive()
	{
		// Subscribes before showing the ad, so closing without the reward goes to
		// OnReviveRewardClosed. Each handler removes this subscription.
		AdvertisingPack.AdManager.RewardedVideo.OnClosed += OnReviveRewardClosed;
		AdvertisingPack.AdManager.RewardedVideo.Show(OnReviveRewardSuccess);
	}

	public void OnReviveRewardSuccess(){
		AdvertisingPack.AdManager.RewardedVideo.OnClosed -= OnReviveRewardClosed;
		Ressurect();
	}

	public void OnReviveRewardClosed(){
		AdvertisingPack.AdManager.RewardedVideo.OnClosed -= OnReviveRewardClosed;
		// Resets the stage before GotoMenu, which resets it again when the fight was not a win.
		PlayerPrefs.SetInt("stageinstory"+PlayerPrefs.GetInt("storylevel"),0);
		GotoMenu();
	}


	/// <summary>
	/// Stores boost as the story stage whether or not the fight was won.
	/// </summary>
	public void GotoMenu(bool reward)
	{
		PlayerPrefs.SetInt("stageinstory"+PlayerPrefs.GetInt("storylevel"),boost);
		GlobalStack.Saver ();
		UFE.EndGame ();
		PlayerPrefs.SetInt("money",PlayerPrefs.GetInt("money")+((int)scorevalue));
		Debug.Log("To Menu 1");
		Application.LoadLevel(0);
	}


	private void OnApplicationQuit()
	{
		GlobalStack.Saver ();
	}

	public void OnEnable()
	{
		// Needs a Selector in the scene. An isStory of 1 selects the story layout.
		isStory = FindObjectOfType<Selector>().isStory;
		MenuManager.storymod = (isStory==1);
		scoreinmag = FindObjectOfType<Selector>().money;
		score.text = scoreinmag.ToString();
		if(isStory==1)
		{
			Story.SetActive(true);
			slide.SetActive(false);
		}
		else
		{
			nonStory.SetActive(true);
			slide.SetActive(true);
		}

		boost = FindObjectOfType<Selector>().boost;
		maxstory = FindObjectOfType<Selector>().maxstory;
		// Read before scoreadd runs, so it is the ratio before this fight; scoreadd moves the
		// slider here first.
		oldvalueWar = (float)(PlayerPrefs.GetInt("WinCount",0))/GlobalStack.fights;

		canvasInput = GameObject.FindObjectOfType<ControlFreak2.InputRig>().gameObject;

		// The input canvas and rig stay hidden while the result screen is up; ResumeGame shows
		// them again.
		canvasInput.GetComponentInChildren<Canvas> ().enabled = false;
		canvasInput.SetActive(false);
		scoreadd();
	}
}
