/*
 * A Unity menu controller that keeps all game progress in PlayerPrefs: money, owned fighters and
 * arenas, outfit parts, stat upgrades, belt levels and story-mode stages. Start restores that
 * state, builds the fighter and arena screens and, on the first run only, rolls random stats for
 * every paid fighter. The shop, selection and arena buttons write PlayerPrefs keys and copy the
 * player's choices into the static GlobalStack. GenerateEnemy then picks an opponent, and _Fight
 * stores the enemy settings and loads the arena scene. Story mode is a saved 0/1 flag kept in step
 * with IsStory, and UpdateStoryinfo redraws the stage map from the progress saved for the current
 * difficulty.
 */
using System;
using System.Text;
using AnalyticsPack;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using RennoRel.Localization;
using UnityEngine.Events;

public class MenuManager : MonoBehaviour {
	/// <summary>
	/// Cache filled on first use by the Instance getter.
	/// </summary>
	private static MenuManager _instance;
	/// <summary>
	/// Only the first entry of languages is written, by RefreshUFEText.
	/// </summary>
	public GlobalInfo gl_info;
	[Header("Материалы")]
	public Material[] materialsM;
	public Material[] materialsW;
	[Header("Персонажи")]
	public bool[] genderPlayer;
	public bool[] genderEnemy;
	/// <summary>
	/// Per-fighter renderers. The kimono renderer also carries the pants material in slot 3, and
	/// ChangePants edits that renderer as well.
	/// </summary>
	public Renderer[] personsMeshKimono;
	public Renderer[] personsMeshBondage;
	public Renderer[] personsMeshGloves;
	public Renderer[] personsMeshPants;
	public Renderer[] enemyMeshKimono;
	public Renderer[] enemyMeshBondage;
	public Renderer[] enemyMeshGloves;
	public Renderer[] enemyMeshPants;
	public Renderer[] enemyMeshBelt;
	[Header("Стоимость и зависимости")]
	public int[] costGloves;
	public int[] costBondage;
	public int[] costKimono;
	public int[] costPants;
	/// <summary>
	/// Reloaded from PlayerPrefs "beltlevel"+fighter inside each buy method before it is used.
	/// </summary>
	public int beltlvl;
	/// <summary>
	/// Belt purchases stop at this level. beltSprite needs an entry for every level that can be
	/// stored.
	/// </summary>
	public int maxbeltlvl;
	/// <summary>
	/// Threshold tables read only by GenerateShop to derive each fighter's starting belt level.
	/// </summary>
	public int[] maxdamage;
	public int[] maxstamina;
	[Header("Счетчики для магазина")]
	private int SelectedNinja;
	/// <summary>
	/// The selectedX fields hold the variant being previewed. The selectX fields below hold the
	/// variant last confirmed, and SetSelected steps each preview back to its confirmed value.
	/// </summary>
	private int selectedBondage;
	private int selectedGloves;
	private int selectedKimono;
	private int selectedPants;
	private int selectBondage;
	private int selectGloves;
	private int selectKimono;
	private int selectPants;

	// STORY MODE
	//----------------------------------
	public int IsStory = 0;
	public int StageInStory = 0; // сколько нажато в сторимоде
	/// <summary>
	/// Equals StoryButtons.Length - 3 + storylevel. For example, 10 buttons at storylevel 2 give 9
	/// stages, so StoryButtons needs at least MaxStageInStory entries.
	/// </summary>
	public int MaxStageInStory;
	//----------------------------------
	public int Listselectinmag = 0; // выбор персонажа
	/// <summary>
	/// Highest page index of the fighter list. The Next arrow hides when this page is reached.
	/// </summary>
	public int maxListselectinmag;
	/// <summary>
	/// Owned flags per variant (1 means bought), rebuilt from PlayerPrefs by
	/// SetNinjaSelectionInterface for the current fighter.
	/// </summary>
	private int[] myCustomKimono;
	private int[] myCustomBondage;
	private int[] myCustomGloves;
	private int[] myCustomPants;
	public int animcountneed;
	/// <summary>
	/// Counted up by every outfit change and purchase attempt.
	/// </summary>
	private int animcountcurrent = 0;
	/// <summary>
	/// Read from PlayerPrefs "adscount" in Start and written back under the same key in _Fight.
	/// </summary>
	private int adscount;
	[Header("Кнопки для покупки кастомизации")]
	public GameObject[] btnBuyCustoms;
	public GameObject[] btnSelectCustoms;
	public GameObject[] btnSelectedCustoms;
	public Text[] textCosts;
	public Sprite[] beltSprite;
	public Image beltImage;
	/// <summary>
	/// Price per fighter index, 32 entries. Index 0 is free and Start marks it owned. GenerateShop
	/// also turns each price into stat points.
	/// </summary>
	private int[] NinjaCosts = {
		0,
		200,
		200,
		200,
		200,
		200,
		250,
		250,
		250,
		300,
		300,
		300,
		350,
		400,
		400,
		400,
		400,
		400,
		500,
		500,
		600,
		600,
		600,
		700,
		700,
		800,
		800,
		900,
		1000,
		1000,
		1000,
		1000
	};
	/// <summary>
	/// Price per arena index, 6 entries. Index 0 is free and Start marks it opened.
	/// </summary>
	private int[] LocationCosts = {
		0,
		1000,
		1300,
		1700,
		2300,
		3000
	};
	/// <summary>
	/// Indexed by the current HP or damage level, so each entry is the price of the next level. The
	/// upgrade buttons hide at level 8, so the interface reads only indices 0 to 7.
	/// </summary>
	private int[] UpgradeCosts = {
		200,
		250,
		300,
		350,
		450,
		600,
		800,
		1000,
		1400,
		1800
	};

	/// <summary>
	/// Indexed by the current belt level, 8 entries.
	/// </summary>
	private int[] BeltCosts = {
		120,
		120,
		200,
		300,
		420,
		560,
		720,
		900
	};
	[Header("Экраны")]
	public GameObject Panel_LocationSelect;
	public GameObject Panel_Storymode;
	public GameObject Panel_LeagueSelect;
	public GameObject Panel_NinjaSelect;
	public GameObject Panel_Welcome;
	/// <summary>
	/// Panel opened by _SelectNinja outside story mode. Start sets it to the arena list, and
	/// _SetWindowAfterNinjaSelect can change it.
	/// </summary>
	private GameObject NextPanel;
	public Slider clanWarSlider;
	/// <summary>
	/// Stored as a float so that wins / fights divides as floats. For example, 7 wins in 10 fights
	/// gives a slider value of 0.7.
	/// </summary>
	public float winRate;
	public Text Text_Money;
	public Button fight;
	public GameObject[] Model_Ninja;
	public GameObject BTN_NextNinja;
	public GameObject BTN_PreviousNinja;
	public GameObject BTN_BuyNinja;
	public GameObject BTN_SelectNinja;
	public Text Text_NinjaCost;
	public Text beltlvlText;
	public Text beltCostText;
	public Image Bar_Boom;
	public Image Bar_Boom_Gray;
	public Image Bar_HP;
	public Image Bar_Hp_Gray;
	public GameObject BTN_BuyBoom;
	public GameObject BTN_BuyHP;
	public GameObject BTN_BYBELT;
	public Text Text_BuyBoomCost;
	public Text Text_BuyHPCost;

	private int SelectedLocation;
	public GameObject[] Model_Location;
	public GameObject[] LocationName;
	public GameObject BTN_NextLocation;
	public GameObject BTN_PreviousLocation;
	public GameObject BTN_BuyLocation;
	public GameObject BTN_SelectLocation;
	public Text Text_LocationCost;
	public GameObject BTN_StrongerEnemy;
	public GameObject BTN_WeakerEnemy;
	public Text Text_EnemyLevel;
	/// <summary>
	/// Written to both "hp_enemy" and "damagemultiplier_enemy" by _Fight.
	/// </summary>
	private int enemyninja_level;
	/// <summary>
	/// Enemy fighter index chosen by GenerateEnemy. RandomName reads it for the enemy's gender.
	/// </summary>
	private int enemyninja_model;
	public GameObject[] FightScreen_MyNinjas;
	public GameObject[] FightScreen_EnemyNinjas;

	//STORYMODE
	public static bool storymod
	{
		get{ return PlayerPrefs.GetInt("storymod", 0) == 1; }
		set
		{
			PlayerPrefs.SetInt("storymod", value == false ? 0 : 1);
			PlayerPrefs.Save();
		}
	}
	/// <summary>
	/// One button per story stage, indexed by stage number.
	/// </summary>
	public GameObject[] StoryButtons;

	public int gameLevelCurrent;
	public int gameLevelMax;

	public Text CharacterName;
	public Text CharacterName1;
	public Text EnemyName;
	public Text EnemyFamily;
	private float deltaT;


	/// <summary>
	/// Passing false turns story mode on and passing true turns it off. The saved flag and IsStory
	/// are updated together.
	/// </summary>
	public void Backfromstory(bool story_on)
	{
		if (story_on == false)
		{
			MenuManager.storymod = true;
			IsStory = 1;
		}
		else
		{
			MenuManager.storymod = false;
			IsStory = 0;
		}
	}

	/// <summary>
	/// Hides every stage button, then shows finished stages in blue, the current stage with a green
	/// face and the remaining stages in red, all non-interactable. The fight button is shown only
	/// while stages remain. Example: with MaxStageInStory 9 and StageInStory 3, buttons 0–2 are
	/// blue, 3 is green, and 4–8 are red.
	/// </summary>
	public void UpdateStoryinfo()
	{
		// Uses the same formula as Start, so the map follows any change of storylevel.
		MaxStageInStory = StoryButtons.Length - 3 + PlayerPrefs.GetInt("storylevel");
		for (int i = 0; i < StoryButtons.Length; i++)
		{
			StoryButtons[i].GetComponent<Image>().color = new Color(255f, 255f, 255f);
			StoryButtons[i].gameObject.SetActive(false);

		}
		{
			// Progress is saved per difficulty, for example under "stageinstory2" for storylevel
			// 2.
			StageInStory = PlayerPrefs.GetInt("stageinstory" + PlayerPrefs.GetInt("storylevel"), 0);
			for (int i = 0; i < StageInStory; i++)
			{
				StoryButtons[i].gameObject.SetActive(true);
				StoryButtons[i].GetComponent<Button>().interactable = false;
				foreach (var image in StoryButtons[i].GetComponentsInChildren<Image>())
				{
					image.color = new Color(0, 0, 255);
				}
				StoryButtons[i].GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

			}
			fight.gameObject.SetActive(false);
			if (StageInStory < MaxStageInStory)
			{
				fight.gameObject.SetActive(true);
				// This loop stops before the last stage, which is set up separately below. If the
				// current stage is the last one, it is painted red first and then repainted as the
				// current stage.
				for (int i = StageInStory + 1; i < MaxStageInStory - 1; i++)
				{
					StoryButtons[i].gameObject.SetActive(true);
					StoryButtons[i].GetComponent<Button>().interactable = false;
					foreach (var image in StoryButtons[i].GetComponentsInChildren<Image>())
					{
						image.color = new Color(255, 0, 0);
					}
					StoryButtons[i].GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
				}
				StoryButtons[MaxStageInStory - 1].gameObject.SetActive(true);
				StoryButtons[MaxStageInStory - 1].GetComponent<Button>().interactable = false;
				StoryButtons[MaxStageInStory - 1].GetComponent<Image>().color = new Color(255, 0, 0);
				StoryButtons[MaxStageInStory - 1].gameObject.SetActive(true);
				foreach (var image in StoryButtons[MaxStageInStory - 1].GetComponentsInChildren<Image>())
				{
					image.color = new Color(255, 0, 0);
				}
				StoryButtons[StageInStory].gameObject.SetActive(true);
				foreach (var image in StoryButtons[StageInStory].GetComponentsInChildren<Image>())
				{
					image.color = new Color(0, 0, 255);
				}
				// GetComponentsInChildren includes the button's own Image, so that Image is set
				// blue first and then turned green here.
				StoryButtons[StageInStory].GetComponent<Image>().color = new Color(0.3f, 1f, 0.3f, 1f);
				StoryButtons[StageInStory].GetComponent<Button>().interactable = false;
			}
		}
	}

	/// <summary>
	/// Copies the localized round and hit messages into the first language entry of gl_info. It
	/// runs when the object is enabled and on every UPDATE_GUI event.
	/// </summary>
	public void RefreshUFEText()
	{
		gl_info.languages[0].round = LocalizationManager.Instance.GetText("ROUNDUFE", 0);
		gl_info.languages[0].finalRound = LocalizationManager.Instance.GetText("FINALROUND", 0);
		gl_info.languages[0].firstHit = LocalizationManager.Instance.GetText("FIRSTHIT", 0);
		gl_info.languages[0].combo = LocalizationManager.Instance.GetText("COMBO", 0);
		gl_info.languages[0].parry = LocalizationManager.Instance.GetText("PARRY", 0);
		gl_info.languages[0].counterHit = LocalizationManager.Instance.GetText("COUNTERHIT", 0);
		gl_info.languages[0].victory = LocalizationManager.Instance.GetText("VICTORY", 0);
		gl_info.languages[0].timeOver = LocalizationManager.Instance.GetText("TIMEOVER", 0);
	}

	private void OnEnable() {
		EventManager.AddEventListener(EventNames.UPDATE_GUI, RefreshUFEText);
		RefreshUFEText();
	}

	/// <summary>
	/// Finds the first MenuManager in the loaded scene on first access, then returns the cached
	/// one.
	/// </summary>
	public static MenuManager Instance
	{
		get
		{
			if(_instance == null )
			{
				_instance = FindObjectOfType<MenuManager>();

			}
			return _instance;
		}
	}


	/// <summary>
	/// Order matters here. GlobalStack is loaded before its fields are read, SelectedNinja is
	/// loaded before the fighter screen and name are built, and SetFightScreen runs after the name
	/// is chosen so that the name can be saved.
	/// </summary>
	private void Start() {
		adscount = PlayerPrefs.GetInt("adscount", 0);
		GlobalStack.Loader();
		MaxStageInStory = StoryButtons.Length - 3 + PlayerPrefs.GetInt("storylevel");
		PlayerPrefs.SetInt("maxstageinstory", MaxStageInStory);

		// Fighter 0 is always owned.
		PlayerPrefs.SetInt("openninja" + 0, 1);
		SelectedNinja = PlayerPrefs.GetInt("ninja_player", 0);
		SetNinjaSelectionInterface();

		GlobalStack.fights = PlayerPrefs.GetInt("fightcount");
		winRate = PlayerPrefs.GetInt("WinCount", 0);
		// Avoids dividing by zero: with no fights, the slider sits at the midpoint, 0.5.
		if (GlobalStack.fights > 0) {
			clanWarSlider.value = winRate / GlobalStack.fights;
		}
		else {
			clanWarSlider.value = 0.5f;
		}
		// A fighter with no saved name gets a random one. SetFightScreen below saves it under
		// "CharName"+fighter, so the name stays fixed afterwards.
		if (PlayerPrefs.HasKey("CharName" + SelectedNinja) == false) {
			CharacterName1.text = RandomName(false);
			CharacterName.text = CharacterName1.text;
			// The localization key is the name in upper case.
			CharacterName.GetComponent<LocalizedText>().TextKey = CharacterName.text.ToUpper();
			CharacterName1.GetComponent<LocalizedText>().TextKey = CharacterName1.text.ToUpper();
		}
		else {
			CharacterName.text = PlayerPrefs.GetString("CharName" + SelectedNinja);
			CharacterName1.text = PlayerPrefs.GetString("CharName" + SelectedNinja);
			CharacterName.GetComponent<LocalizedText>().TextKey = CharacterName.text.ToUpper();
			CharacterName1.GetComponent<LocalizedText>().TextKey = CharacterName1.text.ToUpper();
		}	

		if (storymod == true)
		{
			IsStory = 1;
			UpdateStoryinfo();
			// In story mode the saved fighter is confirmed straight away. Because IsStory is 1,
			// _SelectNinja opens the story map rather than NextPanel.
			_SelectNinja();
			//----------
			switch (PlayerPrefs.GetInt("storylevel")) {
			case 1:
				FindObjectOfType<Helper>().leveltext.text = "Easy";
				break;
			case 2:
				FindObjectOfType<Helper>().leveltext.text = "Medium";
				break;
			case 3:
				FindObjectOfType<Helper>().leveltext.text = "Hard";
				break;
			}
			//----------
			Panel_LocationSelect.gameObject.SetActive(false);
			Panel_Storymode.gameObject.SetActive(true);
			Panel_Welcome.gameObject.SetActive(false);
		}

		// Arena 0 is always opened.
		PlayerPrefs.SetInt("openlocation" + 0, 1);
		SelectedLocation = PlayerPrefs.GetInt("location", 0);
		SetLocationSelectionInterface();

		if(PlayerPrefs.GetInt("TT") == 0)
		{
			PlayerPrefs.SetInt("TT", 1);
			PlayerPrefs.Save();
		}

		// The "GenerateShop" flag makes the random stat roll happen only once per saved game.
		if(PlayerPrefs.GetInt("GenerateShop") == 0)
		{
			GenerateShop();
			PlayerPrefs.SetInt("GenerateShop", 1);
		}

		SetFightScreen();
		money_Update();
		// This value is replaced by SetCurrentGetEnded at the end of Start.
		enemyninja_level = PlayerPrefs.GetInt("ninja_enemy");
		// A one-shot flag: when it is 1, the fighter list opens in place of the welcome panel, and
		// the flag is cleared.
		if (PlayerPrefs.GetInt("NotFirstRun") == 1) {
			Panel_Welcome.SetActive(false);
			Panel_NinjaSelect.SetActive(true);
			PlayerPrefs.SetInt("NotFirstRun", 0);
		}

		NextPanel = Panel_LocationSelect;
		gameLevelCurrent = PlayerPrefs.GetInt("GameLvlCurrent", 0);
		SetCurrentGetEnded();
	}

	/// <summary>
	/// Gives each paid fighter int(price / 1000 × 6) stat points and splits them at random between
	/// HP and damage. For example, a price of 700 gives 4.2, truncated to 4; HP then gets 0 to 3,
	/// because the int Range excludes its upper bound, and damage gets the rest. Fighter 0 is
	/// skipped.
	/// </summary>
	public void GenerateShop()
	{
		for(int i = 1; i < NinjaCosts.Length; i++)
		{
			int pointsToGet = (int)(NinjaCosts[i] / 1000f * 6);
			int hp = UnityEngine.Random.RandomRange(0, pointsToGet);
			int damage = pointsToGet - hp;
			PlayerPrefs.SetInt("stats_ninja_hp_" + i, hp);
			PlayerPrefs.SetInt("stats_ninja_damagemultiplier_" + i, damage);
			int j = 0;
			// j counts how many damage thresholds in a row the damage value exceeds. The next loop
			// continues from that index and counts how many HP thresholds in a row the HP value
			// exceeds. The total, saved as the belt level, never exceeds maxdamage.Length.
			for (int k = 0; k < maxdamage.Length; k++)
			{
				if (damage > maxdamage[k])
				{
					j++;
				} else
				{
					break;
				}
			}
			for (int k = j; k < maxdamage.Length; k++)
			{
				if (hp > maxstamina[k])
				{
					j++;
				}
				else
				{
					break;
				}
			}
			PlayerPrefs.SetInt("beltlevel" + i, j);
		}
	}

	/// <summary>
	/// UnityEvent.Invoke calls the listeners even though the stage buttons are non-interactable, so
	/// this starts the current stage.
	/// </summary>
	public void click()
	{
		if (StageInStory < MaxStageInStory) {
			StoryButtons [StageInStory].GetComponent<Button> ().onClick.Invoke ();
		}
	}

	/// <summary>
	/// Resets progress for the current difficulty to stage 0 and redraws the map.
	/// </summary>
	public void click2()
	{
		PlayerPrefs.SetInt("stageinstory" + PlayerPrefs.GetInt("storylevel"), 0);
		UpdateStoryinfo();
	}

	private void Update()
	{
	}

	/// <summary>
	/// Picks a random name list by gender: the selected player fighter's gender, or the gender of
	/// enemyninja_model when enemy is true. GenerateEnemy sets enemyninja_model before calling
	/// this.
	/// </summary>
	private string RandomName(bool enemy = false) {
		string name = String.Empty;
		if (enemy == false) {
			if (genderPlayer [SelectedNinja] == true) {
				name = namesM [UnityEngine.Random.Range (0, namesM.Length)];
			} else { name = namesW [UnityEngine.Random.Range (0, namesW.Length)]; }
		} else if (genderEnemy [enemyninja_model] == true) {
			name = namesM [UnityEngine.Random.Range (0, namesM.Length)];
		} else { name = namesW [UnityEngine.Random.Range (0, namesW.Length)]; }
		return name;
	}
	private string[] namesM = new string[] { "Killshadow", "Silverflow", "Lightsaw", "Blackstike", "Hollowlock", "Deathshot", "Crimsoneye", "Rabidcrash", "Steelkill", "Goldenflash" };
	private string[] namesW = new string[] { "Amaterasu", "Scarletlock", "Miracle", "Shade" };

	/// <summary>
	/// Rebuilds the whole fighter screen from PlayerPrefs: the page arrows, the visible model, buy
	/// versus select, the HP, damage and belt bars and prices, and the owned outfit flags. It also
	/// copies the levels into GlobalStack.
	/// </summary>
	public void SetNinjaSelectionInterface() {
		//----------------
		if (Listselectinmag > 0) {
			BTN_PreviousNinja.SetActive (true);
		} else {
			BTN_PreviousNinja.SetActive (false);
		}

		if (Listselectinmag >= maxListselectinmag) {
			BTN_NextNinja.SetActive (false);
		} else {
			BTN_NextNinja.SetActive (true);
		}
		//-----------------

		int i;

		for (i = 0; i < Model_Ninja.Length; i++) {
			if (i == SelectedNinja) {
				Model_Ninja [i].SetActive (true);
			} else {
				Model_Ninja [i].SetActive (false);
			}
		}

		if (PlayerPrefs.GetInt ("openninja" + SelectedNinja) == 0) {
			BTN_BuyNinja.SetActive (true);
			Text_NinjaCost.text = NinjaCosts [SelectedNinja].ToString ();
			BTN_SelectNinja.SetActive (false);
		} else {
			BTN_BuyNinja.SetActive (false);
			BTN_SelectNinja.SetActive (true);
		}
		int hplvl = PlayerPrefs.GetInt ("stats_ninja_hp_" + SelectedNinja);
		// Each level fills one eighth of the bar, so level 3 gives 0.375 and level 8 fills it.
		Bar_HP.fillAmount = hplvl * 0.125f;
		// At level 8 the upgrade is hidden. Below that, the price is shown, but the buy button
		// appears only for an owned fighter.
		if (hplvl >= 8) {
			BTN_BuyHP.SetActive (false);
			Text_BuyHPCost.text = "-";
		} else {
			if (PlayerPrefs.GetInt ("openninja" + SelectedNinja) == 1) {
				BTN_BuyHP.SetActive (true);
			} else {
				BTN_BuyHP.SetActive (false);
			}
			Text_BuyHPCost.text = UpgradeCosts [hplvl].ToString ();
		}
		GlobalStack.currentHPlvl = hplvl;
		int damagelvl = PlayerPrefs.GetInt ("stats_ninja_damagemultiplier_" + SelectedNinja);
		Bar_Boom.fillAmount = damagelvl * 0.125f;
		if (damagelvl >= 8) {
			BTN_BuyBoom.SetActive (false);
			Text_BuyBoomCost.text = "-";
		} else {
			if (PlayerPrefs.GetInt ("openninja" + SelectedNinja) == 1) {
				BTN_BuyBoom.SetActive (true);
			} else {
				BTN_BuyBoom.SetActive (false);
			}
			Text_BuyBoomCost.text = UpgradeCosts [damagelvl].ToString ();
		}
		GlobalStack.currentDamagelvl = damagelvl;
		int beltlevel = PlayerPrefs.GetInt ("beltlevel" + SelectedNinja);
		beltlvlText.text = beltlevel.ToString ();
		// Runs before the maximum check, so beltSprite needs an entry for the maximum level too.
		beltImage.sprite = beltSprite [beltlevel];
		if (beltlevel >= maxbeltlvl) {
			BTN_BYBELT.SetActive (false);
			beltCostText.text = "-";
		} else {
			if (PlayerPrefs.GetInt ("openninja" + SelectedNinja) == 1) {
				BTN_BYBELT.SetActive (true);
			} else {
				BTN_BYBELT.SetActive (false);
			}
			beltCostText.text = BeltCosts [beltlevel].ToString ();
		}
		GlobalStack.beltlevel = beltlevel;
		// The owned outfit flags of this fighter, under the keys the buy methods save.
		myCustomKimono = new int[materialsM.Length];
		myCustomBondage = new int[materialsM.Length];
		myCustomGloves = new int[materialsM.Length];
		myCustomPants = new int[materialsM.Length];
		// The keys join the numbers as text. For example, variant 3 of fighter 5 reads "kimono35".
		for (i = 0; i < materialsM.Length; i++) {
			myCustomKimono [i] = PlayerPrefs.GetInt ("kimono" + i + SelectedNinja);
			myCustomBondage [i] = PlayerPrefs.GetInt ("bondage" + i + SelectedNinja);
			myCustomGloves [i] = PlayerPrefs.GetInt ("gloves" + i + SelectedNinja);
			myCustomPants [i] = PlayerPrefs.GetInt ("pants" + i + SelectedNinja);
		}
		Model_Ninja [SelectedNinja].SetActive (true);
	}

	/// <summary>
	/// Steps SelectedNinja by index. A new random name is only displayed here; it is saved later by
	/// SetFightScreen.
	/// </summary>
	public void _ChangeNinja(int index) {
		SelectedNinja += index;
		if (PlayerPrefs.HasKey ("CharName" + SelectedNinja) == false) {
			CharacterName1.text = RandomName ();
			CharacterName.text = CharacterName1.text;
		
		} else {
			CharacterName.text = PlayerPrefs.GetString ("CharName" + SelectedNinja);
			CharacterName1.text = PlayerPrefs.GetString ("CharName" + SelectedNinja);
		}
		SetNinjaSelectionInterface();
	}

	public void _ChangeNinjaListindex(int index) {
		Listselectinmag += index;
		SetNinjaSelectionInterface();
	}

	/// <summary>
	/// Six fighters per page. For example, slot 2 on page 3 selects fighter 20.
	/// </summary>
	public void _ChangeNinjaByNum(int index) {
		SelectedNinja = index + Listselectinmag * 6;
		if (PlayerPrefs.HasKey ("CharName" + SelectedNinja) == false) {
			CharacterName1.text = RandomName ();
			CharacterName.text = CharacterName1.text;

		} else {
			CharacterName.text = PlayerPrefs.GetString ("CharName" + SelectedNinja);
			CharacterName1.text = PlayerPrefs.GetString ("CharName" + SelectedNinja);
		}
		SetNinjaSelectionInterface ();
	}

	/// <summary>
	/// 0 chooses the arena list and 1 the league list. Any other value leaves NextPanel unchanged.
	/// </summary>
	public void _SetWindowAfterNinjaSelect(int index) {
		if (index == 0) {
			NextPanel = Panel_LocationSelect;
		}
		if (index == 1) {
			NextPanel = Panel_LeagueSelect;
		}
	}

	/// <summary>
	/// The choice is saved and copied to GlobalStack before the panel switches. Story mode goes to
	/// the stage map instead of NextPanel (the arena list unless _SetWindowAfterNinjaSelect chose
	/// another).
	/// </summary>
	public void _SelectNinja() {
		PlayerPrefs.SetInt("ninja_player", SelectedNinja);
		GlobalStack.selectperson = SelectedNinja;
		// The model is hidden here. GenerateEnemy shows it again on the fight screen.
		Model_Ninja [SelectedNinja].SetActive (false);
		Panel_NinjaSelect.SetActive(false);

		GlobalStack.persongender = genderPlayer[SelectedNinja];

		//-----
		if (IsStory == 0) {
			// Outside story mode, the arena list always reopens on arena 0.
			SelectedLocation = 0;
			SetLocationSelectionInterface ();
			NextPanel.SetActive (true);
		} else {
			Panel_Storymode.SetActive (true);
			UpdateStoryinfo ();
		}
		//-----
	}

	/// <summary>
	/// Moves the kimono preview by count, wrapping at both ends; a count of 0 only refreshes the
	/// display. Male fighters use material slot 2 and female fighters slot 1. The array is assigned
	/// back because editing the array returned by Renderer.materials does not change the renderer.
	/// </summary>
	public void ChangeKimono(int count) {
		animcountcurrent += 1;
		selectedKimono += count;
		// Wraps forward. With 5 variants, stepping +1 from 4 gives 5, which becomes 0.
		if (selectedKimono >= materialsM.Length) {
			selectedKimono -= materialsM.Length;
		}
		// Wraps backward to the last variant. With 5 variants, stepping −1 from 0 gives 4.
		if (selectedKimono < 0) {
			selectedKimono = materialsM.Length - 1;
		}
		// An owned variant shows "Purchased" and offers Select only if it differs from the
		// confirmed one. An unowned variant shows its price and the Buy button.
		if (myCustomKimono [selectedKimono] == 1) {
			btnBuyCustoms [1].SetActive (false);
			if (selectKimono != selectedKimono) {
				btnSelectCustoms [1].SetActive (true);
			} else {
				btnSelectCustoms [1].SetActive (false);
			}
			textCosts [1].text = "Purchased";
		} else {
			btnBuyCustoms [1].SetActive (true);
			btnSelectCustoms [1].SetActive (false);
			textCosts [1].text = costKimono[selectedKimono].ToString ();
		}
		if (genderPlayer [SelectedNinja] == true) {
			Material[] mats = personsMeshKimono [SelectedNinja].materials;
			mats [2] = materialsM [selectedKimono];
			personsMeshKimono [SelectedNinja].materials = mats;
		} else {
			Material[] mats = personsMeshKimono [SelectedNinja].materials;
			mats [1] = materialsW [selectedKimono];
			personsMeshKimono [SelectedNinja].materials = mats;
		}
	}

	/// <summary>
	/// Same stepping as ChangeKimono. Below zero it adds the count, so −1 with 5 variants becomes
	/// 4. The pants material sits in slot 3 of the kimono renderer for both genders.
	/// </summary>
	public void ChangePants(int count) {
		animcountcurrent += 1;
		selectedPants += count;
		if (selectedPants >= materialsM.Length) {
			selectedPants -= materialsM.Length;
		}
		if (selectedPants < 0) {
			selectedPants += materialsM.Length;
		}

		if (myCustomPants [selectedPants] == 1) {
			btnBuyCustoms [3].SetActive (false);
			if (selectPants != selectedPants) {
				btnSelectCustoms [3].SetActive (true);
			} else {
				btnSelectCustoms [3].SetActive (false);
			}
			textCosts [3].text = "Purchased";
		} else {
			btnBuyCustoms [3].SetActive (true);
			btnSelectCustoms [3].SetActive (false);
			textCosts [3].text = costPants [selectedPants].ToString ();
		}
		if (genderPlayer [SelectedNinja] == true) {
			Material[] mats = personsMeshKimono [SelectedNinja].materials;
			mats [3] = materialsM [selectedPants];
			personsMeshKimono [SelectedNinja].materials = mats;
		} else {
			Material[] mats = personsMeshKimono [SelectedNinja].materials;
			mats [3] = materialsW [selectedPants];
			personsMeshKimono [SelectedNinja].materials = mats;
		}
	}

	/// <summary>
	/// Bondage preview: slot 0 on the bondage renderer, with shop button slot 0.
	/// </summary>
	public void ChangeBondage(int count) {
		animcountcurrent += 1;
		selectedBondage += count;
		if (selectedBondage >= materialsM.Length) {
			selectedBondage -= materialsM.Length;
		}
		if (selectedBondage < 0) {
			selectedBondage += materialsM.Length;
		}
		if (myCustomBondage [selectedBondage] == 1) {
			btnBuyCustoms [0].SetActive (false);
			if (selectBondage != selectedBondage) {
				btnSelectCustoms [0].SetActive (true);
			} else {
				btnSelectCustoms [0].SetActive (false);
			}
			textCosts [0].text = "Purchased";
		} else {
			btnBuyCustoms [0].SetActive (true);
			btnSelectCustoms [0].SetActive (false);
			textCosts [0].text = costBondage[selectedBondage].ToString ();
		}
		if (genderPlayer [SelectedNinja] == true) {
			Material[] mats = personsMeshBondage [SelectedNinja].materials;
			mats [0] = materialsM [selectedBondage];
			personsMeshBondage [SelectedNinja].materials = mats;
		} else {
			Material[] mats = personsMeshBondage [SelectedNinja].materials;
			mats [0] = materialsW [selectedBondage];
			personsMeshBondage [SelectedNinja].materials = mats;
		}
	}

	/// <summary>
	/// Gloves preview: slot 0 on the gloves renderer, with shop button slot 2.
	/// </summary>
	public void ChangeGloves(int count) {
		animcountcurrent += 1;
		selectedGloves += count;
		if (selectedGloves >= materialsM.Length) {
			selectedGloves -= materialsM.Length;
		}
		if (selectedGloves < 0) {
			selectedGloves += materialsM.Length;
		}
		if (myCustomGloves [selectedGloves] == 1) {
			btnBuyCustoms [2].SetActive (false);
			if (selectGloves != selectedGloves) {
				btnSelectCustoms [2].SetActive (true);
			} else {
				btnSelectCustoms [2].SetActive (false);
			}
			textCosts [2].text = "Purchased";
		} else {
			btnBuyCustoms [2].SetActive (true);
			btnSelectCustoms [2].SetActive (false);
			textCosts [2].text = costGloves [selectedGloves].ToString ();
		}
		if (genderPlayer [SelectedNinja] == true) {
			Material[] mats = personsMeshGloves [SelectedNinja].materials;
			mats [0] = materialsM [selectedGloves];
			personsMeshGloves [SelectedNinja].materials = mats;
		} else {
			Material[] mats = personsMeshGloves [SelectedNinja].materials;
			mats [0] = materialsW [selectedGloves];
			personsMeshGloves [SelectedNinja].materials = mats;
		}
	
	}

	/// <summary>
	/// Confirms the previewed kimono and copies it to GlobalStack. It writes nothing to
	/// PlayerPrefs.
	/// </summary>
	public void SelectKimono() {
		selectKimono = selectedKimono;
		GlobalStack.selectkimono = selectedKimono;
	}
	/// <summary>
	/// Hands saving of GlobalStack state to its Saver when the application quits.
	/// </summary>
	private void OnApplicationQuit() {
		GlobalStack.Saver();
	}

	public void SelectBondage() {
		selectBondage = selectedBondage;
		GlobalStack.selectbondage = selectedBondage;
	}

	public void SelectGloves() {
		selectGloves = selectedGloves;
		GlobalStack.selectgloves = selectedGloves;
	}

	public void SelectPants() {
		selectPants = selectedPants;
		GlobalStack.selectpants = selectedPants;
	}

	/// <summary>
	/// When there is enough money, deducts the price, marks the fighter owned and reports the
	/// one-based fighter number to analytics. The screen and money display refresh whether or not
	/// the purchase went through.
	/// </summary>
	public void _TryToBuyNinja() {
		int money = PlayerPrefs.GetInt("money");
		if (money >= NinjaCosts[SelectedNinja]) {
			money -= NinjaCosts[SelectedNinja];
			PlayerPrefs.SetInt("money", money);
			PlayerPrefs.SetInt("openninja" + SelectedNinja, 1);
			Analytics.Instance.events.main.BuyItem(1, SelectedNinja + 1);
			Debug.Log("BUY Model");
		}
		SetNinjaSelectionInterface();
		money_Update();
		animcountcurrent += 1;
	}

	/// <summary>
	/// The belt price is indexed by the belt level, so maxbeltlvl must not pass BeltCosts.Length
	/// (8). Nothing happens once maxbeltlvl is reached.
	/// </summary>
	public void _TryToBuyBelt() {
		int money = PlayerPrefs.GetInt ("money");
		// The buy methods do not keep the belt level between calls; it is reloaded from
		// PlayerPrefs each time.
		beltlvl = PlayerPrefs.GetInt ("beltlevel" + SelectedNinja);
		if (beltlvl < maxbeltlvl) {
			if (money >= BeltCosts [beltlvl]) {
				money -= BeltCosts [beltlvl];
				PlayerPrefs.SetInt ("money", money);
				PlayerPrefs.SetInt ("beltlevel" + SelectedNinja, beltlvl + 1);
				beltlvl += 1;
			}
			SetNinjaSelectionInterface ();
			money_Update ();
			animcountcurrent += 1;
		}
	} 

	/// <summary>
	/// Charges the price of the previewed variant and saves it as owned for this fighter.
	/// ChangeGloves(0) then redraws the slot as "Purchased" without moving the preview. When money
	/// is short, nothing is refreshed.
	/// </summary>
	public void _TryToBuySkinGloves() {
		int money = PlayerPrefs.GetInt ("money");
		if (money >= costGloves [selectedGloves]) {
			money -= costGloves [selectedGloves];
			PlayerPrefs.SetInt ("money", money);
			PlayerPrefs.SetInt ("gloves" + selectedGloves + SelectedNinja, 1);
			myCustomGloves [selectedGloves] = 1;
			SetNinjaSelectionInterface ();
			money_Update ();
			ChangeGloves (0);
			animcountcurrent += 1;
		}
	}

	/// <summary>
	/// Same flow as the gloves purchase, for the previewed kimono.
	/// </summary>
	public void _TryToBuySkinKimono() {
		int money = PlayerPrefs.GetInt ("money");
		if (money >= costKimono [selectedKimono]) {
			money -= costKimono [selectedKimono];
			PlayerPrefs.SetInt ("money", money);
			PlayerPrefs.SetInt ("kimono" + selectedKimono + SelectedNinja, 1);
			myCustomKimono [selectedKimono] = 1;
			SetNinjaSelectionInterface ();
			money_Update ();
			ChangeKimono (0);
			animcountcurrent += 1;
		}
	}

	/// <summary>
	/// Same flow as the gloves purchase, for the previewed pants.
	/// </summary>
	public void _TryToBuySkinPants() {
		int money = PlayerPrefs.GetInt ("money");
		if (money >= costPants [selectedPants]) {
			money -= costPants [selectedPants];
			PlayerPrefs.SetInt ("money", money);
			PlayerPrefs.SetInt ("pants" + selectedPants + SelectedNinja, 1);
			myCustomPants [selectedPants] = 1;
			SetNinjaSelectionInterface ();
			money_Update ();
			ChangePants (0);
			animcountcurrent += 1;
		}
	}

	/// <summary>
	/// Same flow as the gloves purchase, for the previewed bondage.
	/// </summary>
	public void _TryToBuySkinBondage() {
		int money = PlayerPrefs.GetInt ("money");
		if (money >= costBondage [selectedBondage]) {
			money -= costBondage [selectedBondage];
			PlayerPrefs.SetInt ("money", money);
			PlayerPrefs.SetInt ("bondage" + selectedBondage + SelectedNinja, 1);
			myCustomBondage [selectedBondage] = 1;
			SetNinjaSelectionInterface ();
			money_Update ();
			ChangeBondage (0);
			animcountcurrent += 1;
		}
	}

	/// <summary>
	/// HP true upgrades HP, false upgrades damage. The price is UpgradeCosts at the current level.
	/// After saving level+1, the new level is reread and reported to analytics as a fraction of 8;
	/// for example, going from 3 to 4 reports 0.5.
	/// </summary>
	public void _TryToBuyUpgrade(bool HP) {
		int money = PlayerPrefs.GetInt("money");
		beltlvl = PlayerPrefs.GetInt ("beltlevel" + SelectedNinja);
		int number;
		if (HP) {
			number = PlayerPrefs.GetInt("stats_ninja_hp_" + SelectedNinja);
		} else {
			number = PlayerPrefs.GetInt("stats_ninja_damagemultiplier_" + SelectedNinja);
		}

		if (money >= UpgradeCosts[number])
		{
			if (HP)
			{
				money -= UpgradeCosts[number];
				PlayerPrefs.SetInt("stats_ninja_hp_" + SelectedNinja, number + 1);
				number = PlayerPrefs.GetInt("stats_ninja_hp_" + SelectedNinja);
				Analytics.Instance.events.main.BuyUpgrade(SelectedNinja + 1, 1, number / 8f);
			} else
			{
				money -= UpgradeCosts[number];
				PlayerPrefs.SetInt("stats_ninja_damagemultiplier_" + SelectedNinja, number + 1);
				number = PlayerPrefs.GetInt("stats_ninja_damagemultiplier_" + SelectedNinja);
				Analytics.Instance.events.main.BuyUpgrade(SelectedNinja + 1, 2, number / 8f);
			}
			PlayerPrefs.SetInt("money", money);
		}
		SetNinjaSelectionInterface();
		money_Update();
		animcountcurrent += 1;
	}

	/// <summary>
	/// Shows only the selected arena and its name, hides the arrows at either end, and offers Buy
	/// with its price or Select according to the "openlocation" flag.
	/// </summary>
	private void SetLocationSelectionInterface() {
		if (SelectedLocation >= Model_Location.Length - 1) {
			BTN_NextLocation.SetActive(false);
		} else {
			BTN_NextLocation.SetActive(true);
		}
		if (SelectedLocation <= 0) {
			BTN_PreviousLocation.SetActive(false);
		} else {
			BTN_PreviousLocation.SetActive(true);
		}
		for (int i = 0; i < Model_Location.Length; i++) {
			if (i == SelectedLocation) {
				Model_Location[i].SetActive(true);
				LocationName[i].SetActive(true);
			} else {
				Model_Location[i].SetActive(false);
				LocationName [i].SetActive(false);
			}
		}
		if (PlayerPrefs.GetInt("openlocation" + SelectedLocation) == 0) {
			BTN_BuyLocation.SetActive(true);
			Text_LocationCost.text = LocationCosts[SelectedLocation].ToString();
			BTN_SelectLocation.SetActive(false);
		} else {
			BTN_BuyLocation.SetActive(false);
			BTN_SelectLocation.SetActive(true);
		}
	}

	/// <summary>
	/// Relative step. The arrows shown by SetLocationSelectionInterface keep it within range.
	/// </summary>
	public void _ChangeLocation(int index) {
		SelectedLocation += index;
		SetLocationSelectionInterface();
	}

	/// <summary>
	/// The enemy is one level above the player's game level until level 10, then equal to it. For
	/// example, 4 gives 5, while 10 and 12 stay 10 and 12.
	/// </summary>
	public void SetCurrentGetEnded()
	{
		if (gameLevelCurrent < 10)
		{
			enemyninja_level = gameLevelCurrent + 1;
		} else
		{
			enemyninja_level = gameLevelCurrent;
		}
	}

	/// <summary>
	/// Takes the saved name, or the one shown on the fighter screen, and always saves it back. The
	/// fight label shows the next fight number, for example "Fight: 4" after 3 fights.
	/// </summary>
	public void SetFightScreen() {
		if (PlayerPrefs.HasKey("CharName" + SelectedNinja) == false)
		{
			CharacterName.text = CharacterName1.text;
		}
		else
		{
			CharacterName.text = PlayerPrefs.GetString("CharName" + SelectedNinja);
		}
		PlayerPrefs.SetString("CharName" + SelectedNinja, CharacterName.text);

		Text_EnemyLevel.text = "Fight: " + ((GlobalStack.fights) + 1);
	}

	/// <summary>
	/// Restores the confirmed outfit first, then picks a random enemy index that differs from the
	/// player's fighter. The retry loop needs at least two enemy models to finish. A random outfit
	/// variant from the enemy gender's material count goes to GlobalStack and "enemyformMain".
	/// </summary>
	public void GenerateEnemy() {
		SetSelected();
		int i;
		for (i = 0; i < FightScreen_EnemyNinjas.Length; i++) {
			FightScreen_EnemyNinjas[i].SetActive(false);
		}
		int randEnemy = UnityEngine.Random.Range(0, FightScreen_EnemyNinjas.Length);
		while (randEnemy == SelectedNinja) {
			randEnemy = UnityEngine.Random.Range(0, FightScreen_EnemyNinjas.Length);
		}
		GlobalStack.selectenemy = randEnemy;
		Debug.Log("!!! Selected enemy menu: " + randEnemy);
		enemyninja_model = randEnemy;
		EnemyName.text = RandomName (true);
		EnemyName.GetComponent<LocalizedText>().TextKey = EnemyName.text.ToUpper();
		if (genderEnemy [randEnemy] == true) {
			int randEnemyCustom = UnityEngine.Random.Range (0, materialsM.Length);
			FightScreen_EnemyNinjas [randEnemy].SetActive (true);
			GlobalStack.selectenemycustom = randEnemyCustom;
			PlayerPrefs.SetInt ("enemyformMain", randEnemyCustom);
		} else {
			int randEnemyCustom = UnityEngine.Random.Range (0, materialsW.Length);
			FightScreen_EnemyNinjas [randEnemy].SetActive (true);

			GlobalStack.selectenemycustom = randEnemyCustom;
			PlayerPrefs.SetInt ("enemyformMain", randEnemyCustom);
		}

		Model_Ninja [SelectedNinja].SetActive (true);
		GlobalStack.enemygender = genderEnemy [randEnemy];

		PlayerPrefs.SetString("EnemyName", EnemyName.text);
	}

	/// <summary>
	/// Like GenerateEnemy(), but the enemy must also have the requested gender. The loop needs at
	/// least one index with that gender other than the player's fighter.
	/// </summary>
	public void GenerateEnemy(bool man) {
		SetSelected();
		int i;
		for (i = 0; i < FightScreen_EnemyNinjas.Length; i++) {
			FightScreen_EnemyNinjas [i].SetActive (false);
		}
		int randEnemy = UnityEngine.Random.Range (0, FightScreen_EnemyNinjas.Length);
		while (randEnemy == SelectedNinja || genderEnemy [randEnemy] != man) {
			randEnemy = UnityEngine.Random.Range (0, FightScreen_EnemyNinjas.Length);
		}

		GlobalStack.selectenemy = randEnemy;
		Debug.Log ("!!! Selected enemy: " + randEnemy);
		enemyninja_model = randEnemy;
		EnemyName.text = RandomName (true);
		EnemyName.GetComponent<LocalizedText> ().TextKey = EnemyName.text.ToUpper ();
		if (genderEnemy [randEnemy] == true) {
			int randEnemyCustom = UnityEngine.Random.Range (0, materialsM.Length);
			FightScreen_EnemyNinjas [randEnemy].SetActive (true);

			GlobalStack.selectenemycustom = randEnemyCustom;

			PlayerPrefs.SetInt ("enemyformMain", randEnemyCustom);
		} else {
			int randEnemyCustom = UnityEngine.Random.Range (0, materialsW.Length);
			FightScreen_EnemyNinjas [randEnemy].SetActive (true);

			GlobalStack.selectenemycustom = randEnemyCustom;

			PlayerPrefs.SetInt ("enemyformMain", randEnemyCustom);
		}

		Model_Ninja [SelectedNinja].SetActive (true);
		GlobalStack.enemygender = genderEnemy [randEnemy];
		PlayerPrefs.SetString ("EnemyName", EnemyName.text);
	}

	/// <summary>
	/// Hides the fight-screen models. It returns to the arena list or the story map by the saved
	/// storymod flag rather than IsStory.
	/// </summary>
	public void Back() {
		int i;
		for (i = 0; i < FightScreen_EnemyNinjas.Length; i++) {
			FightScreen_EnemyNinjas[i].SetActive(false);
		}
		Model_Ninja [SelectedNinja].SetActive (false);
		if (!storymod) {
			SelectedLocation = 0;
			SetLocationSelectionInterface ();
			Panel_LocationSelect.SetActive (true);
		}
		else {
			Panel_Storymode.SetActive (true);
		}
	}

	/// <summary>
	/// Steps each previewed part forward one variant at a time until it matches the confirmed one.
	/// Each step goes through the Change method, so buttons and materials follow. With in-range
	/// values, each loop ends within materialsM.Length steps.
	/// </summary>
	public void SetSelected() {
		while (selectBondage != selectedBondage) {
			ChangeBondage(1);
		}
		while (selectGloves != selectedGloves) {
			ChangeGloves(1);
		}
		while (selectKimono != selectedKimono) {
			ChangeKimono(1);
		}
		while (selectPants != selectedPants) {
			ChangePants(1);
		}
	}

	/// <summary>
	/// Only relabels the fight screen. The changed level reaches the game through _Fight.
	/// </summary>
	public void _ChangeEnemyLevel(int amount) {
		enemyninja_level += amount;
		SetFightScreen();
	}

	/// <summary>
	/// Saves the arena under "location" and copies it to GlobalStack. The overload below sets the
	/// arena without saving it.
	/// </summary>
	public void _SelectLocation() {
		PlayerPrefs.SetInt("location", SelectedLocation);
		GlobalStack.selectedlocal = SelectedLocation;
		SetFightScreen();
	}

	public void _SelectLocation(int i) {
		GlobalStack.selectedlocal = i;
		SelectedLocation = i;
		SetLocationSelectionInterface();
		SetFightScreen();
	}

	/// <summary>
	/// The enemy's HP and damage settings both take enemyninja_level. Scores and reward are reset,
	/// and the fight counter grows only outside story mode. The scene name is "location" plus the
	/// one-based arena number, so arena 2 loads "location3".
	/// </summary>
	public void _Fight() {
		PlayerPrefs.SetInt("hp_enemy", enemyninja_level);
		PlayerPrefs.SetInt("damagemultiplier_enemy", enemyninja_level);
		PlayerPrefs.SetInt("ninja_enemy", enemyninja_model);
		PlayerPrefs.SetInt("comp_score", 0);
		PlayerPrefs.SetInt("player_score", 0);
		PlayerPrefs.SetInt("reward", 0);
		if (IsStory == 0) {
			GlobalStack.fights += 1;
		}
		MenuManager.storymod = IsStory == 1;
		PlayerPrefs.SetInt("maxstageinstory", MaxStageInStory);
		PlayerPrefs.SetInt("fightcount", GlobalStack.fights);
		PlayerPrefs.SetInt("adscount", adscount);
		Analytics.Instance.events.main.TapPlayGame(Analytics.Instance.CurrentMenu);
		Application.LoadLevel("location" + (SelectedLocation + 1).ToString());
	}

	/// <summary>
	/// When there is enough money, deducts the price, opens the arena and reports it to analytics.
	/// The display refreshes either way.
	/// </summary>
	public void _TryToBuyLocation() {
		int money = PlayerPrefs.GetInt("money");
		if (money >= LocationCosts[SelectedLocation]) {
			money -= LocationCosts[SelectedLocation];
			PlayerPrefs.SetInt("money", money);
			PlayerPrefs.SetInt("openlocation" + SelectedLocation, 1);
			Analytics.Instance.events.main.BuyLocation(SelectedLocation + 1);
		}
		money_Update();
		SetLocationSelectionInterface();
	}

	public void money_Update() {
		Text_Money.text = PlayerPrefs.GetInt("money").ToString();
	}

	/// <summary>
	/// Adds cash to the saved balance and refreshes the display. A negative amount lowers it.
	/// </summary>
	public void GiveHimSomeMoney(int cash) {
		PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + cash);
		money_Update();
	}

	/// <summary>
	/// Deletes every PlayerPrefs key, saves, and reloads the scene with build index 0, so Start
	/// runs again on an empty save.
	/// </summary>
	public void CheatReset() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		SceneManager.LoadSceneAsync(0);
	}

	public void CheatMoney(int amount = 5000) {
		GiveHimSomeMoney(amount);
	}
}
