/*
 * Drives the main menu: it seeds PlayerPrefs defaults and level unlock state, builds one level
 * button per level, and switches between the main, level, options, loading and no-money popups.
 * Awake runs PlayerPrefsLoad first, so the level buttons and saved keys exist before Start hides
 * the main menu behind the loading canvas until CloudStorage reports a load. Settings handlers
 * write straight to PlayerPrefs. The start and level buttons store levelCurrent before loading the
 * Game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UFE3D;

namespace RennoRel
{
	public class MenuManager : MonoBehaviour
	{
		[Header("GUI")]
		public GameObject popupMainMenu;
		public GameObject popupLevels;
		public GameObject popupOptions;
		public GameObject textLoading;
		public GameObject textLoadingLevel;
		public GameObject canvasLoading;
		public GameObject popupNoMoney;
	
		public UnityEngine.UI.GridLayoutGroup panelLevel;
		public SwipePanelLevel panelLevelSwipe;
		
		public UnityEngine.UI.Image[] controlTypeImage;

		[Header("Button Sound On/Off")]
		public Image imageSoundButton;
		public Sprite soundEnabled;
		public Sprite soundDisabled;
		public Slider soundSlider;
		public float soundValue;

		[Header("Button Music On/Off")]
		public Image imageMusicButton;
		public Sprite musicEnabled;
		public Sprite musicDisabled;
		public Slider musicSlider;
		public float musicValue;

		[Header("Sensitivity")]
		public Slider senseSlider;
		public float senseMin = 0.0f;
	
		[Header("Buttons Select Level")]
		public GameObject panelLevels;
		public GameObject levelButton;
		public LevelButton[] levelButtons;
	
		[Header("Main")]
		public Camera cameraMain;
		public AudioListener cameraAudioListener;
		public AudioSource soundEffects;
		public AudioSource music;
	
		public int controlType;
		float ftimer;
		bool mainMenuState;

		[Header("IAP")]
		public GameObject iapMessage;
		public GameObject iapMessageGold;

		[Header("Game Parameters")]
		public int levelMax = 6;
		public float senseMax = 1f;
		public float senseValue = 0.5f;
		public bool soundOn = true;
		public bool musicOn = true;
	
		public MenuManager() {}

		public void OpenGameUrl(string sUrl)
		{
			Application.OpenURL(sUrl);
		}
	
		public void OnBtnQuit()
		{
			Application.Quit();
		}
	
		public void OnBtnStart()
		{
			// Time.timeScale is global and carries over between scenes, so it is set back to 1
			// before any load.
			Time.timeScale = 1;
		
			// The stored levelMax is rewritten from the field on each Awake, so a one-level setup
			// skips the level popup and goes straight to level 1.
			if(PlayerPrefs.GetInt("levelMax") == 1)
			{
				PlayerPrefs.SetInt("levelCurrent", 1);
				textLoading.SetActive(true);
				SceneManager.LoadScene("Game");
				return;
			}
			else
			{
				popupMainMenu.SetActive(false);
				popupLevels.SetActive(true);
			}
		}
	
		public void OnBtnLevel(int n)
		{
			Debug.Log("<color=yellow><b>Уровень " + n + " загружен</b></color>");
			Time.timeScale = 1;
			PlayerPrefs.SetInt("levelCurrent", n);
			textLoadingLevel.SetActive(true);
			SceneManager.LoadScene("Game");
		}
	
		public void PlayerPrefsLoad()
		{
			// Written on every call so the stored count follows the inspector value; every other
			// key below is set only when absent, keeping saved progress.
			PlayerPrefs.SetInt("levelMax", levelMax);
		
			if(!PlayerPrefs.HasKey("sound"))
				PlayerPrefs.SetFloat("sound", 1f);
		
			if(!PlayerPrefs.HasKey("soundOnOff"))
				PlayerPrefs.SetInt("soundOnOff", 1);
		
			if(!PlayerPrefs.HasKey("music"))
				PlayerPrefs.SetFloat("music", 1f);
		
			if(!PlayerPrefs.HasKey("musicOnOff"))
				PlayerPrefs.SetInt("musicOnOff", 1);
		
			if(!PlayerPrefs.HasKey("sense"))
				PlayerPrefs.SetFloat("sense", senseValue);
		
			if(!PlayerPrefs.HasKey("scores"))
				PlayerPrefs.SetInt("scores", 0);
		
			if(!PlayerPrefs.HasKey("levelCurrent"))
				PlayerPrefs.SetInt("levelCurrent", 0);
	
			// Seeding level 1 with 0 before the loop keeps the first level reachable, while every
			// other missing level starts at -1.
			if(!PlayerPrefs.HasKey("levelStars1"))
				PlayerPrefs.SetInt("levelStars1", 0);
		
			for(int i = 1; i <= levelMax; i++)
			{
				if(!PlayerPrefs.HasKey("levelStars" + i))
					PlayerPrefs.SetInt("levelStars" + i, -1);
				else
				{
					// A level with a positive star count opens the next one if that is still -1;
					// e.g. levelStars2 = 3 turns levelStars3 from -1 to 0. The levelMax check
					// keeps the last level from touching a key past the end.
					if(PlayerPrefs.GetInt("levelStars" + i) > 0 && i != PlayerPrefs.GetInt("levelMax"))
					{
						if(PlayerPrefs.GetInt("levelStars" + (i + 1)) == -1)
							PlayerPrefs.SetInt("levelStars" + (i + 1), 0);
					}
				}
			
			}
	
			if(levelMax != 1)
			{
				// The scene's existing levelButton serves as level 1, and clones for levels 2
				// through levelMax are appended under panelLevels.
				levelButtons = new LevelButton[levelMax];
				levelButtons[0] = levelButton.GetComponent<LevelButton>();
				levelButtons[0].title.TextKey = "LEVEL1";
			
				for(int i = 2; i <= levelMax; i++)
				{
					GameObject btn = Instantiate(levelButton);
					btn.transform.SetParent(panelLevels.transform);
					btn.name = "btnLevel" + i;
					btn.GetComponent<LevelButton>().levelNumber = i;
					btn.GetComponent<LevelButton>().textLevelNumber.text = i.ToString();
					btn.GetComponent<LevelButton>().title.TextKey = "LEVEL" + i;
					// SetParent keeps the world transform by default, which can leave a clone
					// scaled by the parent, so local scale is forced back to 1.
					btn.transform.localScale = new Vector3(1, 1, 1);
				
					levelButtons[i - 1] = btn.GetComponent<LevelButton>();
				}
			
				// Stars are applied only after the array is complete, because LoadLevelButtons
				// reads every index from 0 to levelMax - 1.
				LoadLevelButtons();
			}
		
			soundOn = (PlayerPrefs.GetInt("soundOnOff") == 1);
		}
	
		public void LoadLevelButtons()
		{
			for(int i = 0; i < levelMax; i++)
			{
				// Button index i shows the stars saved for level i + 1.
				levelButtons[i].SetStars(PlayerPrefs.GetInt("levelStars" + (i + 1)));
			}
		}
	
		public void OnBtnSoundOnOff()
		{
			// Muting first saves the slider level under sound, then zeroes the slider; unmuting
			// restores that saved level, so the volume survives a mute toggle.
			if(PlayerPrefs.GetInt("soundOnOff") == 0)
			{
				PlayerPrefs.SetInt("soundOnOff", 1);
				soundOn = true;
				imageSoundButton.sprite = soundEnabled;
				soundSlider.value = PlayerPrefs.GetFloat("sound");
			}
			else
			{
				PlayerPrefs.SetInt("soundOnOff", 0);
				PlayerPrefs.SetFloat("sound", soundSlider.value);
				soundOn = false;
				imageSoundButton.sprite = soundDisabled;
				soundSlider.value = 0f;
			}
		}
	
		public void OnBtnMusicOnOff()
		{
			// Mirrors OnBtnSoundOnOff using the music key, slider and sprites.
			if(PlayerPrefs.GetInt("musicOnOff") == 0)
			{
				PlayerPrefs.SetInt("musicOnOff", 1);
				musicOn = true;
				imageMusicButton.sprite = musicEnabled;
				musicSlider.value = PlayerPrefs.GetFloat("music");
			}
			else
			{
				PlayerPrefs.SetInt("musicOnOff", 0);
				PlayerPrefs.SetFloat("music", musicSlider.value);
				musicOn = false;
				imageMusicButton.sprite = musicDisabled;
				musicSlider.value = 0f;
			}
		}
	
		private void OnCloudLoaded(bool v)
		{
			canvasLoading.SetActive(false);

			// storymod reads as 0 when absent, so the main menu reappears after the cloud load
			// unless storymod holds a nonzero value.
			if(PlayerPrefs.GetInt("storymod", 0) == 0)
			{
				popupMainMenu.SetActive(true);
			}
		}
	
		private void ShowPopupNoMoney()
		{
			popupNoMoney.SetActive(true);
		}
	
		private void OnEnable()
		{
			EventManager.AddEventListener(EventNames.NO_MONEY, ShowPopupNoMoney);
			CloudStorage.AddOnLoadListener(OnCloudLoaded);
		}
	
		private void OnDisable()
		{
			EventManager.RemoveEventListener(EventNames.NO_MONEY, ShowPopupNoMoney);
			CloudStorage.RemoveOnLoadListener(OnCloudLoaded);
		}
	
		void Awake()
		{
			PlayerPrefsLoad();
		}
	
		void Start()
		{
			// Only when the cloud data is not yet loaded is the menu hidden behind the loading
			// canvas until OnCloudLoaded runs.
			if(!CloudStorage.isLoaded)
			{
				canvasLoading.SetActive(true);
				popupMainMenu.SetActive(false);
			}
		}
	
		public void SaveSoundValue()
		{
			PlayerPrefs.SetFloat("sound", soundSlider.value);
		}
	
		public void SaveMusicValue()
		{
			PlayerPrefs.SetFloat("music", musicSlider.value);
		}
	
		public void SaveSensitivityValue()
		{
			// Linearly maps the slider value onto senseMin..senseMax: with senseMin 0 and senseMax
			// 2, a slider value of 0.3 stores 0.6.
			senseValue = senseMin + senseSlider.value * (senseMax - senseMin);
			PlayerPrefs.SetFloat("sense", senseValue);
		}
	
		public void SetControlType(int n)
		{
			controlType = n;
		
			foreach(UnityEngine.UI.Image btn in controlTypeImage)
			{
				// Every control-type image is dimmed to quarter alpha, then the chosen one returns
				// to full opacity; n must be a valid index into controlTypeImage.
				btn.color = new Color(1, 1, 1, 0.25f);
			}
		
			controlTypeImage[controlType].color = new Color(1, 1, 1, 1);
			PlayerPrefs.SetInt("controlType", controlType);
		}
	
		void Update()
		{
			// Unscaled time keeps this timer counting even while Time.timeScale is 0.
			ftimer += Time.unscaledDeltaTime;
		}
	}
}
