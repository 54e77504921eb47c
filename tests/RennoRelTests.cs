using System;
using System.Linq;
using RennoRel.Storefront;
using RennoRel.Storefront.ItemsShop;
using RennoRel.Storefront.SkillsShop;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The RennoRel menu and its storefront.</summary>
public class RennoRelTests
{
	static RennoRel.MenuManager Menu(Action prepare = null)
	{
		Host.Fresh("RennoRel", prepare);
		return Host.Live<RennoRel.MenuManager>();
	}

	/// <summary>
	/// Text of the named scene object. The object must exist and carry a Text component.
	/// </summary>
	static string Shown(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

	[Fact]
	public void LevelButtonsAreClonesWithTheirOwnNumbersStarsAndLevels()
	{
		// levelStars1 = 3 lights all stars on button 0. levelStars2 = -1 unlocks button 1 with no
		// stars. Button 2 has no key and stays locked.
		var menu = Menu(() =>
		{
			PlayerPrefs.SetInt("levelStars1", 3);
			PlayerPrefs.SetInt("levelStars2", -1);
		});
		Assert.Equal(6, menu.levelButtons.Length);
		Assert.Equal("4", menu.levelButtons[3].textLevelNumber.text);
		Assert.Equal("Level 4", menu.levelButtons[3].title.GetComponent<Text>().text);
		Assert.All(menu.levelButtons[0].stars, s => Assert.True(s.activeSelf));
		Assert.True(menu.levelButtons[1].GetComponent<Button>().interactable);
		Assert.All(menu.levelButtons[1].stars, s => Assert.False(s.activeSelf));
		Assert.False(menu.levelButtons[2].GetComponent<Button>().interactable);

		menu.OnBtnStart();
		Player.Frame();
		// Clicking button 1 saves level 2, and the Game scene loads on the next frame.
		menu.levelButtons[1].GetComponent<Button>().onClick.Invoke();
		Assert.Equal(2, PlayerPrefs.GetInt("levelCurrent"));
		Player.Frame();
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void TheLoadingCanvasShowsUntilTheCloudLoadEnds()
	{
		bool shown = false;
		Action<bool> probe = v => shown = Host.Live<RennoRel.MenuManager>().canvasLoading.activeSelf;
		// The listener is added before the scene starts, so it sees the loading canvas while the
		// cloud load is still running.
		CloudStorage.AddOnLoadListener(probe);
		var menu = Menu();
		CloudStorage.RemoveOnLoadListener(probe);
		Assert.True(shown);
		Assert.False(menu.canvasLoading.activeSelf);
		Assert.True(menu.popupMainMenu.activeSelf);
	}

	[Fact]
	public void SettingsAndPopupsWork()
	{
		var menu = Menu();
		menu.soundSlider.value = 0.7f;
		// Turning sound off saves 0 and empties the slider. Turning it on again restores 0.7.
		menu.OnBtnSoundOnOff();
		Assert.Equal(0, PlayerPrefs.GetInt("soundOnOff"));
		Assert.Equal(0f, menu.soundSlider.value);
		Assert.Same(menu.soundDisabled, menu.imageSoundButton.sprite);
		menu.OnBtnSoundOnOff();
		Assert.Equal(0.7f, menu.soundSlider.value);
		menu.OnBtnMusicOnOff();
		Assert.False(menu.musicOn);

		menu.senseMin = 0.2f;
		menu.senseSlider.value = 0.5f;
		// With senseMin 0.2 and the slider at 0.5, the saved sensitivity is 0.6.
		menu.SaveSensitivityValue();
		Assert.Equal(0.6f, PlayerPrefs.GetFloat("sense"), 3);
		menu.SetControlType(1);
		// The chosen control type is drawn fully opaque and the other at a quarter alpha.
		Assert.Equal(new[] { 0.25f, 1f }, menu.controlTypeImage.Select(i => i.color.a));

		EventManager.TriggerEvent(EventNames.NO_MONEY);
		Assert.True(menu.popupNoMoney.activeSelf);
		menu.OnBtnStart();
		Assert.True(menu.popupLevels.activeSelf);
		Assert.False(menu.popupMainMenu.activeSelf);

		string log = Host.Log(() =>
		{
			menu.OpenGameUrl("https://example.org");
			menu.OnBtnQuit();
		});
		Assert.Contains("OpenURL https://example.org", log);
		Assert.True(Application.quitting);
		// The quitting flag is reset so that later tests do not start with the app quitting.
		Application.quitting = false;
	}

	[Fact]
	public void TheLevelPanelFollowsTheDragWithinItsBorders()
	{
		var menu = Menu();
		menu.OnBtnStart();
		var swipe = menu.panelLevelSwipe;
		Input.mousePosition = new Vector3(0, 0);
		swipe.SetActiveSwipe(true);
		// A drag far to the right stops at half the screen width, and a drag far to the left stops
		// at leftBorderX.
		Input.mousePosition = new Vector3(5000, 0);
		Player.Frames(60);
		Assert.Equal(Screen.width / 2, swipe.transform.position.x);
		Input.mousePosition = new Vector3(-5000, 0);
		Player.Frames(120);
		Assert.Equal(swipe.leftBorderX, swipe.transform.position.x);
	}

	[Fact]
	public void TheItemShopPagesAndSellsEachItemOnce()
	{
		Menu();
		// The money label starts at 0 and only shows the pref once a purchase has been followed by
		// a frame.
		Assert.Equal("0", Shown("Money"));
		PlayerPrefs.SetInt("money", 400);
		var shop = Host.Live<ItemShopPage>();
		Assert.False(shop.buttonPrev.activeSelf);
		// Paging stops at both ends. Page 1 hides the next button and item 0.
		for (int i = 0; i < 4; i++) shop.NextPage();
		Assert.Equal(1, shop.pageIndex);
		Assert.False(shop.buttonNext.activeSelf);
		Assert.False(shop.items[0].gameObject.activeSelf);
		for (int i = 0; i < 4; i++) shop.PrevPage();
		Assert.Equal(0, shop.pageIndex);
		Assert.Equal("DISTANCE+8", shop.items[2].descriptionText.GetComponent<Text>().text);
		Assert.False(shop.items[0].buttonBuyItem.activeSelf);

		// Item 2 costs more than 400, so the no-money popup shows and nothing is taken.
		shop.items[2].BuyItem();
		Assert.True(Host.Live<RennoRel.MenuManager>().popupNoMoney.activeSelf);
		Assert.Equal(400, PlayerPrefs.GetInt("money"));

		// Item 1 costs 300. A second buy of the same item takes nothing, which leaves 100.
		shop.items[1].BuyItem();
		shop.items[1].BuyItem();
		Assert.Equal(100, PlayerPrefs.GetInt("money"));
		Assert.Equal(1, PlayerPrefs.GetInt("hasItem_NUNCHAKU"));
		Assert.False(shop.items[1].buttonBuyItem.activeSelf);
		Player.Frame();
		Assert.Equal("100", Shown("Money"));
	}

	[Fact]
	public void CharactersAreBoughtAndTheirSkillsUpgradedLevelByLevel()
	{
		Menu(() => PlayerPrefs.SetInt("money", 400));
		var page = Host.Live<SkillsShopPage>();
		page.NextPage();
		var storm = page.characterSlots[1];
		var speed = page.skillSlots[0];
		Assert.False(speed.buyButton.activeSelf);
		// The character costs more than 400. Together with two skill upgrades it takes all 800.
		storm.BuyCharacter();
		Assert.False(storm.isBought);
		Assert.True(Host.Live<RennoRel.MenuManager>().popupNoMoney.activeSelf);

		PlayerPrefs.SetInt("money", 800);
		storm.BuyCharacter();
		Assert.True(speed.buyButton.activeSelf);
		speed.Upgrade();
		speed.Upgrade();
		Assert.Equal(0, PlayerPrefs.GetInt("money"));
		Assert.Equal(2, PlayerPrefs.GetInt("skill_1_0"));
		Assert.Equal(new[] { speed.activeLevel, speed.activeLevel, speed.availableLevel }, speed.levelIndicators.Select(i => i.sprite));
		// At 0 money the skill stays at level 2.
		speed.Upgrade();
		Assert.Equal(2, PlayerPrefs.GetInt("skill_1_0"));

		PlayerPrefs.SetInt("money", 300);
		// After one more upgrade at 300, the buy button hides.
		speed.Upgrade();
		Assert.False(speed.buyButton.activeSelf);
		// The page, and which skills can still be bought, survive a reload.
		Host.Load("RennoRel");
		page = Host.Live<SkillsShopPage>();
		Assert.Equal(1, page.pageIndex);
		Assert.False(page.skillSlots[0].buyButton.activeSelf);
		Assert.True(page.skillSlots[1].buyButton.activeSelf);
		page.NextPage();
		// Paging on does not change the current character, which is still 1 after a reload.
		Host.Load("RennoRel");
		Assert.Equal(1, VariableStorage.Instance.GetInt("%CURRENT_CHARACTER%"));
	}

	[Fact]
	public void TheShopsPageOnlyThroughWhatTheDatabaseHolds()
	{
		var db = ShopDatabase.Instance;
		ItemBalance item = db.items[3];
		CharacterBalance character = db.characters[3];
		Scenes.Register();
		var build = SceneManager.scenes.Find(s => s.name == "RennoRel").build;
		// The scene as built, with one item and one character fewer in the database when it starts.
		SceneManager.scenes.Add(("ShortDatabase", () => { build(); db.items.Remove(item); db.characters.Remove(character); }));
		try
		{
			Host.Fresh("ShortDatabase");
			var shop = Host.Live<ItemShopPage>();
			shop.NextPage();
			// With one item fewer, page 1 shows only slots 1 and 2.
			Assert.Equal(new[] { false, true, true, false }, shop.items.Select(i => i.gameObject.activeSelf));
			var page = Host.Live<SkillsShopPage>();
			for (int i = 0; i < 3; i++) page.NextPage();
			// With one character fewer, paging stops at page 2.
			Assert.Equal(2, page.pageIndex);
			Assert.False(page.buttonNext.activeSelf);
			Assert.False(page.characterSlots[3].gameObject.activeSelf);
		}
		finally
		{
			SceneManager.scenes.RemoveAt(SceneManager.scenes.Count - 1);
			db.items.Add(item);
			db.characters.Add(character);
		}
	}
}
