// The host's part of the scenes: each scene of the build, built as Unity would load it, with a
// small made-up roster (fighters, materials, arenas). Scenes are not written here; these builders
// stand in for them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using RennoRel.Localization;
using RennoRel.Storefront;
using RennoRel.Storefront.ItemsShop;
using RennoRel.Storefront.SkillsShop;
using TELLEREN;

/// <summary>
/// Scene builders are registered by index in this order: Menu 0, location1 to location6 at 1 to 6,
/// the shop and level scene 7, Game 8, Characters 9. A SceneManager.LoadScene(0) call therefore
/// builds the fighter menu.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Sizes every per-fighter array in the menu and the fight alike, so gender, model, body, enemy
	/// and player entries line up by the same index 0 to 11.
	/// </summary>
	public const int Fighters = 12;
	/// <summary>
	/// One fight scene is registered per arena, and one stage option and one menu location model
	/// are made per arena. Story stage i uses arena i % 6.
	/// </summary>
	public const int Arenas = 6;
	/// <summary>
	/// Materials() turns each name into a new Material on every call, so the menu's two sets and
	/// each fight's set are separate objects that share these six names.
	/// </summary>
	public static readonly string[] MaterialNames = { "Red", "Blue", "Green", "Black", "White", "Gold" };

	/// <summary>The fight scene's result screen, opened at a knock-out.</summary>
	public static GameObject resultScreen;

	/// <summary>The engine's config asset, made once: the menu's gl_info and the fight's UFE_Config.</summary>
	static GlobalInfo Config;

	public static void Register()
	{
		// Returns at once when the list already holds any scene. A second call adds no duplicate
		// entries and keeps the first Config.
		if (SceneManager.scenes.Count > 0) return;
		// This single asset is shared by the menu's gl_info and each fight's engine component, so
		// both read the same stages.
		Config = ScriptableObject.CreateInstance<GlobalInfo>();
		Config.languages = new[] { new LanguageOptions() };
		// Each stage is one unit wider on each side than the one before: stage 0 spans -10 to 10,
		// stage 5 spans -15 to 15.
		Config.stages = Many(Arenas, i => new StageOptions { leftBoundary = -10 - i, rightBoundary = 10 + i });
		SceneManager.scenes.Add(("Menu", BuildMenu));
		// All six fight scenes share one builder that takes no index, so they differ only in their
		// names.
		for (int i = 1; i <= Arenas; i++) SceneManager.scenes.Add(("location" + i, BuildFight));
		SceneManager.scenes.Add(("RennoRel", BuildRennoRel));
		SceneManager.scenes.Add(("Game", () => { }));
		SceneManager.scenes.Add(("Characters", BuildCharacters));
	}

	/// <summary>
	/// The components are added at creation; SetActive comes after SetParent, so active false hides
	/// only this object's own flag, and Show skips it.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true, params Type[] types)
	{
		var go = new GameObject(name, types);
		if (parent != null) go.transform.SetParent(parent.transform);
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	/// <summary>
	/// Every label gets a LocalizedText, even without a key; TextKey is set only when a key is
	/// given.
	/// </summary>
	static Text Label(string name, GameObject parent, string text = "", string key = null)
	{
		var label = Add<Text>(name, parent);
		label.text = text;
		var localized = label.gameObject.AddComponent<LocalizedText>();
		if (key != null) localized.TextKey = key;
		return label;
	}

	/// <summary>
	/// RectTransform and Image are added before the Button. The optional click is wrapped so it can
	/// be added as a listener.
	/// </summary>
	static Button Btn(string name, GameObject parent, bool active = true, Action click = null)
	{
		var button = Obj(name, parent, active, typeof(RectTransform), typeof(Image)).AddComponent<Button>();
		if (click != null) button.onClick.AddListener(() => click());
		return button;
	}

	/// <summary>
	/// make receives each index 0 to count-1 in order, so Many(Fighters, Male) gives one flag per
	/// fighter.
	/// </summary>
	static T[] Many<T>(int count, Func<int, T> make) { return Enumerable.Range(0, count).Select(make).ToArray(); }

	static Material[] Materials() { return MaterialNames.Select(n => new Material { name = n }).ToArray(); }

	/// <summary>
	/// Indices 2, 5, 8 and 11 give false, so of twelve fighters eight are male and four are not.
	/// </summary>
	static bool Male(int fighter) { return fighter % 3 != 2; }

	/// <summary>A fighter's body: the kimono mesh has four material slots, the others one.</summary>
	static Renderer[] Body(GameObject fighter, Material cloth)
	{
		// Renderers come in the order Kimono, Bondage, Gloves, Pants, Belt; callers take b[0] to
		// b[4] by that order.
		return Many(5, i =>
		{
			var r = Add<Renderer>(new[] { "Kimono", "Bondage", "Gloves", "Pants", "Belt" }[i], fighter);
			// Every slot holds the same cloth; the kimono gets four slots, the others one.
			r.materials = Many(i == 0 ? 4 : 1, j => cloth);
			return r;
		});
	}

	static void BuildMenu()
	{
		var canvas = Obj("Canvas", null, true, typeof(Canvas));
		var mm = Obj("MenuManager").AddComponent<MenuManager>();
		mm.gl_info = Config;
		mm.materialsM = Materials();
		mm.materialsW = Materials();
		// Player and enemy gender arrays hold the same values per index.
		mm.genderPlayer = Many(Fighters, Male);
		mm.genderEnemy = Many(Fighters, Male);
		// One cost per material index; index 0 costs 0 in each outfit array.
		mm.costKimono = new[] { 0, 100, 150, 200, 250, 300 };
		mm.costPants = new[] { 0, 80, 120, 160, 200, 240 };
		mm.costBondage = new[] { 0, 50, 75, 100, 125, 150 };
		mm.costGloves = new[] { 0, 60, 90, 120, 150, 180 };
		mm.maxbeltlvl = 5;
		mm.maxdamage = new[] { 1, 2, 3, 4 };
		mm.maxstamina = new[] { 0, 1, 2, 3 };
		mm.maxListselectinmag = 1;
		mm.animcountneed = 5;

		// Welcome is the only panel that starts active; the others open through button clicks.
		var welcome = mm.Panel_Welcome = Obj("Panel_Welcome", canvas);
		var ninjaPanel = mm.Panel_NinjaSelect = Obj("Panel_NinjaSelect", canvas, false);
		var locationPanel = mm.Panel_LocationSelect = Obj("Panel_LocationSelect", canvas, false);
		var fightPanel = Obj("Panel_Fight", canvas, false);
		mm.Panel_LeagueSelect = Obj("Panel_LeagueSelect", canvas, false);
		var storyPanel = mm.Panel_Storymode = Obj("Panel_Storymode", canvas, false);
		Btn("BTN_Play", welcome, true, () =>
		{
			welcome.SetActive(false);
			ninjaPanel.SetActive(true);
		});

		mm.Text_Money = Label("Text_Money", canvas);
		mm.clanWarSlider = Add<Slider>("ClanWarSlider", canvas);
		mm.Model_Ninja = Many(Fighters, i => Obj("Ninja" + i, ninjaPanel, false));
		// All menu bodies start in materialsM[0], the "Red" material.
		var bodies = Many(Fighters, i => Body(mm.Model_Ninja[i], mm.materialsM[0]));
		// Body index 4, the belt renderer, is not handed to the menu.
		mm.personsMeshKimono = bodies.Select(b => b[0]).ToArray();
		mm.personsMeshBondage = bodies.Select(b => b[1]).ToArray();
		mm.personsMeshGloves = bodies.Select(b => b[2]).ToArray();
		mm.personsMeshPants = bodies.Select(b => b[3]).ToArray();
		mm.BTN_NextNinja = Btn("BTN_NextNinja", ninjaPanel).gameObject;
		mm.BTN_PreviousNinja = Btn("BTN_PreviousNinja", ninjaPanel).gameObject;
		mm.BTN_BuyNinja = Btn("BTN_BuyNinja", ninjaPanel).gameObject;
		mm.BTN_SelectNinja = Btn("BTN_SelectNinja", ninjaPanel, true, mm._SelectNinja).gameObject;
		mm.Text_NinjaCost = Label("Text_NinjaCost", ninjaPanel);
		mm.CharacterName = Label("CharacterName", ninjaPanel);
		mm.CharacterName1 = Label("CharacterName1", ninjaPanel);
		mm.Bar_HP = Add<Image>("Bar_HP", ninjaPanel);
		mm.Bar_Boom = Add<Image>("Bar_Boom", ninjaPanel);
		mm.BTN_BuyHP = Btn("BTN_BuyHP", ninjaPanel).gameObject;
		mm.BTN_BuyBoom = Btn("BTN_BuyBoom", ninjaPanel).gameObject;
		mm.Text_BuyHPCost = Label("Text_BuyHPCost", ninjaPanel);
		mm.Text_BuyBoomCost = Label("Text_BuyBoomCost", ninjaPanel);
		mm.beltlvlText = Label("beltlvlText", ninjaPanel);
		mm.beltCostText = Label("beltCostText", ninjaPanel);
		mm.BTN_BYBELT = Btn("BTN_BYBELT", ninjaPanel).gameObject;
		mm.beltImage = Add<Image>("beltImage", ninjaPanel);
		// maxbeltlvl + 1 gives six sprites, Belt0 to Belt5, one for each level from 0 to 5.
		mm.beltSprite = Many(mm.maxbeltlvl + 1, i => new Sprite { name = "Belt" + i });
		string[] outfit = { "Bondage", "Kimono", "Gloves", "Pants" };
		// All four outfit arrays follow the order Bondage, Kimono, Gloves, Pants, which differs
		// from the order Body returns. The select buttons and selected marks start hidden.
		mm.btnBuyCustoms = Many(4, i => Btn("BTN_Buy" + outfit[i], ninjaPanel).gameObject);
		mm.btnSelectCustoms = Many(4, i => Btn("BTN_Select" + outfit[i], ninjaPanel, false).gameObject);
		mm.btnSelectedCustoms = Many(4, i => Obj("Selected" + outfit[i], ninjaPanel, false));
		mm.textCosts = Many(4, i => Label("Cost" + outfit[i], ninjaPanel));

		mm.Model_Location = Many(Arenas, i => Obj("Arena" + i, locationPanel));
		// Index i shows "Arena " + (i + 1), so the names run from Arena 1 to Arena 6.
		mm.LocationName = Many(Arenas, i => Label("ArenaName" + i, locationPanel, "Arena " + (i + 1)).gameObject);
		mm.BTN_NextLocation = Btn("BTN_NextLocation", locationPanel).gameObject;
		mm.BTN_PreviousLocation = Btn("BTN_PreviousLocation", locationPanel).gameObject;
		mm.BTN_BuyLocation = Btn("BTN_BuyLocation", locationPanel).gameObject;
		// The steps run in order: the location is selected, the fight panel replaces the location
		// panel, and only then is the enemy generated.
		mm.BTN_SelectLocation = Btn("BTN_SelectLocation", locationPanel, true, () =>
		{
			mm._SelectLocation();
			locationPanel.SetActive(false);
			fightPanel.SetActive(true);
			mm.GenerateEnemy();
		}).gameObject;
		mm.Text_LocationCost = Label("Text_LocationCost", locationPanel);

		mm.FightScreen_EnemyNinjas = Many(Fighters, i => Obj("Enemy" + i, fightPanel, false));
		mm.EnemyName = Label("EnemyName", fightPanel);
		mm.Text_EnemyLevel = Label("Text_EnemyLevel", fightPanel);
		mm.fight = Btn("BTN_Fight", fightPanel, true, mm._Fight);

		// Ten story stages are made. Because i is the lambda's own parameter, each button keeps
		// its own index: Stage7 uses arena 0 and Stage10 arena 3, then selects the location,
		// generates the enemy and starts the fight.
		mm.StoryButtons = Many(10, i =>
		{
			var stage = Btn("Stage" + (i + 1), storyPanel, true, () =>
			{
				mm._SelectLocation(i % Arenas);
				mm.GenerateEnemy();
				mm._Fight();
			}).gameObject;
			Add<Image>("Icon", stage);
			return stage;
		});
		var helper = Obj("Helper").AddComponent<Helper>();
		helper.leveltext = Label("LevelText", storyPanel);
		helper.helptext = Label("HelpText", storyPanel);
		// The difficulty buttons pass 1, 2 and 3.
		helper.levelbuttons = Many(3, i => Btn("BTN_Difficulty" + (i + 1), storyPanel, true, () => helper.SetDiff(i + 1)));
		helper.selected = new Sprite { name = "Selected" };
		helper.unselected = new Sprite { name = "Unselected" };

		// Both cheat components sit on one object, so CheatEvents' static events have a CheatsFix
		// in the same scene to answer them.
		var cheats = Obj("Cheats");
		cheats.AddComponent<CheatEvents>();
		cheats.AddComponent<CheatsFix>();

		var flags = Obj("CountryFlagsPanel", canvas).AddComponent<CountryFlagsPanel>();
		var countries = (Countries[])Enum.GetValues(typeof(Countries));
		// One flag is made per Countries value plus one extra. With four values, the flags sit at
		// x 0 to 400, 100 apart. The extra flag keeps myCountry at its default first value and
		// carries "AR" in countryNotFromList.
		flags.allFlags = Many(countries.Length + 1, i =>
		{
			var flag = Add<CountryFlag>(i < countries.Length ? "Flag" + countries[i] : "FlagEgypt", flags.gameObject);
			flag.transform.position = new Vector3(100 * i, 0);
			if (i < countries.Length) flag.myCountry = countries[i];
			else flag.countryNotFromList = "AR";
			return flag;
		});
		flags.ramka = Add<CountryFlagFollower>("FlagFrame", flags.gameObject);

		var showHide = Obj("ShowHide").AddComponent<xCMYK4083uOGFN333z9284EkjuBnm.ShowHide>();
		// Only the four inner panels are listed; Welcome and LeagueSelect are not.
		showHide.menu = new[] { ninjaPanel, locationPanel, fightPanel, storyPanel };
		showHide.btn1 = Btn("BTN_Back", canvas).gameObject;
		showHide.btn2 = Btn("BTN_Home", canvas).gameObject;

		var pages = Obj("FighterList", ninjaPanel).AddComponent<UpdateImages>();
		// Six image slots and twelve portrait sprites.
		pages.buttons = Many(6, i => Add<Image>("Slot" + i, pages.gameObject));
		pages.img = Many(Fighters, i => new Sprite { name = "Portrait" + i });

		Obj("Network").AddComponent<yaOQbdfOrCQ541XcLAB166iZWSuWr7678ehuiDNEvgvWcV.Network>();
		// The container is inactive, so the Lantern under it does not show even though its own
		// flag is active.
		var prefabs = Obj("Prefabs", null, false);
		Obj("Decor").AddComponent<init>().prefabs = new[] { Obj("Lantern", prefabs) };
	}

	static void BuildFight()
	{
		// Each fight load makes fresh materials, separate from the menu's.
		var materials = Materials();
		var prefabs = Obj("Prefabs", null, false);
		// The engine component gets the same Config that Register made.
		Obj("UFE").AddComponent<UFE>().UFE_Config = Config;

		var selector = Obj("Selector").AddComponent<Selector>();
		selector.playerSprite = new Texture2D { name = "PlayerPortrait" };
		selector.enemySprite = new Texture2D { name = "EnemyPortrait" };
		// Each fighter has 100 life and one move set of three attack moves with two hits each; the
		// hit strength is the move index cast to HitStrengh, giving 0, 1 and 2.
		selector.players = Many(Fighters, i =>
		{
			var info = ScriptableObject.CreateInstance<CharacterInfo>();
			info.name = "Fighter" + i;
			info.lifePoints = 100;
			info.moves = new[] { new MoveSet { attackMoves = Many(3, m =>
			{
				var move = ScriptableObject.CreateInstance<MoveInfo>();
				move.hits = Many(2, h => new Hit { hitStrength = (HitStrengh)m });
				return move;
			}) } };
			// Each prefab hangs under the inactive Prefabs object, so it stays hidden in the
			// scene.
			info.characterPrefab = Obj("Fighter" + i, prefabs);
			var mesh = info.characterPrefab.AddComponent<PlayerMesh>();
			var body = Body(info.characterPrefab, materials[0]);
			// The mesh gets all six materials, while its renderers start in materials[0]. Unlike
			// the menu, the belt renderer is wired here too.
			mesh.materials = materials;
			mesh.gender = Male(i);
			mesh.personsMeshKimono = body[0];
			mesh.personsMeshBondage = body[1];
			mesh.personsMeshGloves = body[2];
			mesh.personsMeshPants = body[3];
			mesh.personsMeshBelt = body[4];
			return info;
		});

		var rig = Obj("InputRig").AddComponent<ControlFreak2.InputRig>();
		Add<Canvas>("TouchCanvas", rig.gameObject);
		Obj("PunchButton", rig.gameObject).AddComponent<AbstractButtonHandler>();
		Obj("InputController").AddComponent<UFE3D.AbstractInputController>();
		Obj("Controller_Screen").AddComponent<Controller_Screen>();
		var cheats = Obj("Cheats");
		cheats.AddComponent<CheatEvents>();
		cheats.AddComponent<CheatsFix>();

		// The static is replaced on every fight load and starts inactive; Program's ko command
		// activates it.
		resultScreen = Obj("Panel_Result", null, false);
		var gc = resultScreen.AddComponent<GameController>();
		gc.scoretext = Label("Reward", resultScreen);
		gc.score = Label("Coins", resultScreen);
		gc.winText = Label("WinText", resultScreen);
		gc.battlecount = Label("BattleCount", resultScreen);
		gc.clanwarSlider = Add<Slider>("WinRate", resultScreen);
		gc.winnerClan = Add<Image>("Winner", resultScreen);
		gc.playerImage = new Sprite { name = "PlayerWins" };
		gc.enemyImage = new Sprite { name = "EnemyWins" };
		// The revive button starts hidden, and the NonStory group below does too, while Story
		// starts shown.
		gc.Rewardlose = Btn("BTN_Revive", resultScreen, false, gc.revive);
		gc.slide = Obj("Slide", resultScreen);
		gc.Story = Obj("Story", resultScreen);
		Label("StoryText", gc.Story);
		Btn("BTN_Story", gc.Story, true, gc.GotoMenu);
		gc.blas = Obj("StoryButtonPlace", resultScreen);
		gc.nonStory = Obj("NonStory", resultScreen, false);
		Btn("BTN_Menu", gc.nonStory, true, gc.GotoMenu);
		Btn("BTN_Replay", gc.nonStory, true, gc.Replay);
	}

	/// <summary>A runner whose queue 0 is the one action, run at that moment.</summary>
	static void OneActionQueue(GameObject go, ActionQueueRunner.ExecuteOn on, ActionQueueRunner.CallAction action)
	{
		// Replaces the whole entry at index 0, so the component must come with a queue array of at
		// least one slot; otherwise this indexing throws.
		go.AddComponent<ActionQueueRunner>().callActionQueues[0] = new ActionQueueRunner.CallQueue
		{
			executeOn = on,
			queue = new List<ActionQueueRunner.CallAction> { action },
		};
	}

	/// <summary>
	/// The Text is added first because ShopVariableLabel writes to it. With no TextKey set, Refresh
	/// returns early and the label stays empty.
	/// </summary>
	static ShopVariableLabel ShopLabel(string name, GameObject parent)
	{
		var label = Add<Text>(name, parent);
		return label.gameObject.AddComponent<ShopVariableLabel>();
	}

	static void BuildRennoRel()
	{
		var canvas = Obj("Canvas", null, true, typeof(Canvas));
		var menu = Obj("RennoRelMenu").AddComponent<RennoRel.MenuManager>();
		// Only the main menu popup starts active.
		menu.popupMainMenu = Obj("popupMainMenu", canvas);
		menu.popupLevels = Obj("popupLevels", canvas, false);
		menu.popupOptions = Obj("popupOptions", canvas, false);
		menu.popupNoMoney = Obj("popupNoMoney", canvas, false);
		menu.canvasLoading = Obj("canvasLoading", canvas, false);
		menu.textLoading = Obj("textLoading", canvas, false);
		menu.textLoadingLevel = Obj("textLoadingLevel", canvas, false);
		menu.imageSoundButton = Add<Image>("BTN_Sound", menu.popupOptions);
		menu.imageMusicButton = Add<Image>("BTN_Music", menu.popupOptions);
		menu.soundSlider = Add<Slider>("SoundSlider", menu.popupOptions);
		menu.musicSlider = Add<Slider>("MusicSlider", menu.popupOptions);
		// Sound and music sliders both start at full value 1.
		menu.soundSlider.value = menu.musicSlider.value = 1;
		menu.senseSlider = Add<Slider>("SenseSlider", menu.popupOptions);
		menu.soundEnabled = new Sprite { name = "SoundOn" };
		menu.soundDisabled = new Sprite { name = "SoundOff" };
		menu.musicEnabled = new Sprite { name = "MusicOn" };
		menu.musicDisabled = new Sprite { name = "MusicOff" };
		menu.controlTypeImage = Many(2, i => Add<Image>("ControlType" + i, menu.popupOptions));
		// Opening the level list reports it.
		OneActionQueue(menu.popupLevels, ActionQueueRunner.ExecuteOn.OnEnable, new ActionQueueRunner.CallAction { evtName = "Open Menu", evtValues = "%menu%" });
		menu.panelLevels = Obj("panelLevels", menu.popupLevels);
		menu.panelLevel = menu.panelLevels.AddComponent<GridLayoutGroup>();
		menu.panelLevelSwipe = menu.panelLevels.AddComponent<RennoRel.SwipePanelLevel>();
		menu.panelLevelSwipe.leftBorderX = -1000;
		// The one template carries number "1" and three stars. LevelButton's levelNumber defaults
		// to 1, so a click opens level 1.
		var template = Btn("btnLevel1", menu.panelLevels).gameObject;
		var levelButton = template.AddComponent<RennoRel.LevelButton>();
		levelButton.title = Label("Title", template).GetComponent<LocalizedText>();
		levelButton.textLevelNumber = Label("Number", template, "1");
		levelButton.stars = Many(3, i => Obj("Star" + (i + 1), template));
		menu.levelButton = template;

		var shop = Obj("ItemShop", canvas).AddComponent<ItemShopPage>();
		// Reading Instance also publishes each item's cost and distance variables and writes the
		// owned flag of each onStart item missing from prefs.
		shop.slotCountTotal = ShopDatabase.Instance.items.Count;
		shop.buttonPrev = Btn("BTN_PrevItems", shop.gameObject, true, shop.PrevPage).gameObject;
		shop.buttonNext = Btn("BTN_NextItems", shop.gameObject, true, shop.NextPage).gameObject;
		// One slot is made per database item.
		shop.items = Many(shop.slotCountTotal, i =>
		{
			var slot = Obj("Item" + i, shop.gameObject).AddComponent<ItemSlot>();
			slot.titleText = ShopLabel("Title", slot.gameObject);
			slot.costText = ShopLabel("Cost", slot.gameObject);
			slot.descriptionText = ShopLabel("Description", slot.gameObject);
			slot.buttonBuyItem = Btn("BTN_BuyItem" + i, slot.gameObject, true, slot.BuyItem).gameObject;
			return slot;
		});

		var skills = Obj("SkillsShop", canvas).AddComponent<SkillsShopPage>();
		skills.buttonPrev = Btn("BTN_PrevCharacter", skills.gameObject, true, skills.PrevPage).gameObject;
		skills.buttonNext = Btn("BTN_NextCharacter", skills.gameObject, true, skills.NextPage).gameObject;
		// The number of character slots comes from the page component's pagesTotal, read right
		// after AddComponent.
		skills.characterSlots = Many(skills.pagesTotal, i =>
		{
			var slot = Obj("Character" + i, skills.gameObject).AddComponent<CharacterSlot>();
			slot.titleText = ShopLabel("Name", slot.gameObject);
			slot.costText = ShopLabel("Cost", slot.gameObject);
			slot.buttonBuyItem = Btn("BTN_BuyCharacter" + i, slot.gameObject, true, slot.BuyCharacter).gameObject;
			return slot;
		});
		// Three sprites for learned, open and closed levels, shared by all three skill slots.
		var levelSprites = Many(3, i => new Sprite { name = new[] { "Learned", "Open", "Closed" }[i] });
		skills.skillSlots = Many(3, i =>
		{
			var slot = Obj("Skill" + i, skills.gameObject).AddComponent<SkillSlot>();
			slot.activeLevel = levelSprites[0];
			slot.availableLevel = levelSprites[1];
			slot.disabledLevel = levelSprites[2];
			slot.levelIndicators = Many(3, l => Add<Image>("Level" + (l + 1), slot.gameObject));
			slot.descriptionText = ShopLabel("Skill", slot.gameObject);
			// The cost label sits under CostObject, so hiding that object hides the cost as well.
			slot.costObject = Obj("CostObject", slot.gameObject);
			slot.costText = ShopLabel("Cost", slot.costObject);
			slot.buyButton = Btn("BTN_Upgrade" + i, slot.gameObject, true, slot.Upgrade).gameObject;
			return slot;
		});
		// The table has no text for "%MONEY%", so the key itself is shown with the variable
		// replaced. LoadVariable always rereads prefs "money" for it: with 250 saved the label
		// reads "250"; with nothing saved, "0".
		ShopLabel("Money", canvas).TextKey = "%MONEY%";

		// Each click on the shop button reports the menu it was made in, switches the analytics
		// menu, waits two frames and reports a level start.
		var shopButton = Btn("BTN_Shop", canvas).gameObject.AddComponent<ActionQueueRunner>();
		// Only the queue of entry 0 is replaced, so its executeOn stays as the component set it,
		// unlike OneActionQueue.
		shopButton.callActionQueues[0].queue = new List<ActionQueueRunner.CallAction>
		{
			new ActionQueueRunner.CallAction { evtName = "Open Menu", evtValues = "%menu%" },
			new ActionQueueRunner.CallAction { aType = ActionQueueRunner.ActionType.SwitchMenu, evtKeys = "GameWindow" },
			new ActionQueueRunner.CallAction { aType = ActionQueueRunner.ActionType.DelayFrames, evtValues = "2" },
			new ActionQueueRunner.CallAction { evtName = "Play Level", evtValues = "1" },
		};
		var impressions = Obj("Impressions");
		// ExecuteOn.Never keeps this queue from running on its own.
		OneActionQueue(impressions, ActionQueueRunner.ExecuteOn.Never, new ActionQueueRunner.CallAction { evtName = "Interstitial", evtKeys = "menu", evtValues = "%menu%" });
		impressions.AddComponent<TELLEREN_ImpressionCall>();
		// CloudLoad starts the load in Start, after every object of the scene exists.
		Obj("Cloud").AddComponent<CloudLoad>();
	}

	/// <summary>A character with bones of the same names as the others'.</summary>
	static GameObject Character(string name, bool active)
	{
		// Bones are made while the character is active; its own active flag is set last.
		var character = Obj(name);
		foreach (var bone in new[] { "Head", "Hand", "Foot" }) Obj(bone, character);
		character.SetActive(active);
		return character;
	}

	/// <summary>The editor's part: an original character with hit boxes, and copies to give them to.</summary>
	static void BuildCharacters()
	{
		var original = Character("Original", false);
		// The three hit boxes take the original's children 0 to 2: Head, Hand and Foot.
		original.AddComponent<HitBoxesScript>().hitBoxes = Many(3, i => new HitBox { position = original.transform.GetChild(i) });
		// Only Copy1 starts active, and it is also the Copy and copyHitBox target.
		var copies = Many(3, i => Character("Copy" + (i + 1), i == 0));
		var changer = Obj("ChangerBone").AddComponent<ChangerBone>();
		changer.original = original;
		changer.Copy = copies[0];
		changer.CopyList = copies;
		// obj holds one MoveInfo asset and one Material.
		changer.obj = new UnityEngine.Object[] { ScriptableObject.CreateInstance<MoveInfo>(), new Material() };
		var creator = Obj("CreateNewCharacter").AddComponent<CreateNewCharacter>();
		creator.originalHitBox = original;
		creator.copyHitBox = copies[0];
	}
}

/// <summary>The host starts the cloud-save load once the scene has started.</summary>
public class CloudLoad : MonoBehaviour
{
	/// <summary>
	/// CloudStorage.Load runs once per scene start of this object.
	/// </summary>
	void Start() { CloudStorage.Load(); }
}
