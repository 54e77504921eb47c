using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The fighter menu (scene 0) through MenuManager, as the scene joins it.</summary>
public class MenuTests
{
	static MenuManager Menu(System.Action prepare = null)
	{
		Host.Fresh("Menu", prepare);
		return Host.Live<MenuManager>();
	}

	[Fact]
	public void BrowsingShowsTheFighterItsPriceBarsAndPage()
	{
		var mm = Menu();
		mm.Panel_NinjaSelect.SetActive(true);
		Player.Frame();
		var pages = Host.Live<UpdateImages>();
		Assert.Same(pages.img[1], pages.buttons[1].sprite);
		// A list index of 1 and a number of 2 select fighter 8 (6 + 2). With index 1 and number 3,
		// the belt test below reaches fighter 9.
		mm._ChangeNinjaListindex(1);
		mm._ChangeNinjaByNum(2);
		Assert.Equal(8, Host.Field<int>(mm, "SelectedNinja"));
		// Exactly one fighter model is shown.
		Assert.Equal(new[] { 8 }, Enumerable.Range(0, Scenes.Fighters).Where(i => mm.Model_Ninja[i].activeSelf));
		Assert.Equal("250", mm.Text_NinjaCost.text);
		Assert.True(mm.BTN_BuyNinja.activeSelf);
		Assert.False(mm.BTN_BuyHP.activeSelf);
		// Each HP level fills an eighth of the bar, so level 8 fills it, which is also the cap
		// tested below.
		Assert.Equal(PlayerPrefs.GetInt("stats_ninja_hp_8") * 0.125f, mm.Bar_HP.fillAmount);
		Assert.True(mm.BTN_PreviousNinja.activeSelf);
		Assert.False(mm.BTN_NextNinja.activeSelf);
		mm._ChangeNinja(-1);
		Assert.True(mm.Model_Ninja[7].activeSelf);
		// Start redraws the page buttons from the current fighter. With fighter 7 selected, button
		// 1 shows image 7.
		pages.Start();
		Assert.Same(pages.img[7], pages.buttons[1].sprite);
	}

	[Fact]
	public void BuyingAFighterNeedsItsPrice()
	{
		var mm = Menu(() => PlayerPrefs.SetInt("money", 150));
		mm._ChangeNinja(1);
		// Fighter 1 costs more than 150. After topping up to 250, the purchase leaves 50, so it
		// costs 200.
		mm._TryToBuyNinja();
		Assert.Equal(150, PlayerPrefs.GetInt("money"));
		Assert.Equal(0, PlayerPrefs.GetInt("openninja1"));
		Assert.True(mm.BTN_BuyNinja.activeSelf);

		mm.GiveHimSomeMoney(100);
		mm._TryToBuyNinja();
		Assert.Equal("50", mm.Text_Money.text);
		Assert.Equal(1, PlayerPrefs.GetInt("openninja1"));
		Assert.True(mm.BTN_SelectNinja.activeSelf);
		Assert.False(mm.BTN_BuyNinja.activeSelf);
	}

	[Fact]
	public void UpgradesRaiseLevelsUntilMoneyOrTheCapRunsOut()
	{
		var mm = Menu(() => PlayerPrefs.SetInt("money", 450));
		// From 450, the first HP and damage levels cost 150 together and the second HP level costs
		// 250, which leaves 50.
		mm._TryToBuyUpgrade(true);
		mm._TryToBuyUpgrade(false);
		Assert.Equal(1, PlayerPrefs.GetInt("stats_ninja_hp_0"));
		Assert.Equal(1, GlobalStack.currentDamagelvl);
		Assert.Equal(0.125f, mm.Bar_HP.fillAmount);
		Assert.Equal("250", mm.Text_BuyHPCost.text);

		mm._TryToBuyUpgrade(true);
		Assert.Equal(50, PlayerPrefs.GetInt("money"));
		Assert.Equal(1, GlobalStack.currentHPlvl);

		// At HP level 8 the buy button hides and the cost reads "-".
		PlayerPrefs.SetInt("stats_ninja_hp_0", 8);
		mm.SetNinjaSelectionInterface();
		Assert.False(mm.BTN_BuyHP.activeSelf);
		Assert.Equal("-", mm.Text_BuyHPCost.text);
	}

	[Fact]
	public void TheNextBeltIsPricedByBeltLevelForAnyFighter()
	{
		var mm = Menu(() =>
		{
			PlayerPrefs.SetInt("money", 1000);
			PlayerPrefs.SetInt("openninja9", 1);
		});
		// Belt level 2 prices the next belt at 200 for fighter 9, whichever fighter that is.
		PlayerPrefs.SetInt("beltlevel9", 2);
		mm._ChangeNinjaListindex(1);
		mm._ChangeNinjaByNum(3);
		Assert.Equal("200", mm.beltCostText.text);
		Assert.True(mm.BTN_BYBELT.activeSelf);

		mm._TryToBuyBelt();
		Assert.Equal(800, PlayerPrefs.GetInt("money"));
		Assert.Equal(3, PlayerPrefs.GetInt("beltlevel9"));
		Assert.Equal("3", mm.beltlvlText.text);
		Assert.Same(mm.beltSprite[3], mm.beltImage.sprite);
		Assert.Equal(3, GlobalStack.beltlevel);

		// At the maximum belt level a purchase takes no money and the button hides.
		PlayerPrefs.SetInt("beltlevel9", mm.maxbeltlvl);
		mm._TryToBuyBelt();
		mm.SetNinjaSelectionInterface();
		Assert.Equal(800, PlayerPrefs.GetInt("money"));
		Assert.False(mm.BTN_BYBELT.activeSelf);
		Assert.Equal("-", mm.beltCostText.text);
	}

	[Fact]
	public void AnOutfitIsPreviewedBoughtEquippedAndStaysOwned()
	{
		var mm = Menu(() => PlayerPrefs.SetInt("money", 100));
		// A kimono is put on the preview mesh before it is bought. Kimono 1 costs 100.
		mm.ChangeKimono(1);
		Assert.Equal("100", mm.textCosts[1].text);
		Assert.True(mm.btnBuyCustoms[1].activeSelf);
		Assert.Same(mm.materialsM[1], mm.personsMeshKimono[0].materials[2]);

		mm._TryToBuySkinKimono();
		Assert.Equal(0, PlayerPrefs.GetInt("money"));
		Assert.Equal("Purchased", mm.textCosts[1].text);
		Assert.True(mm.btnSelectCustoms[1].activeSelf);
		mm.SelectKimono();
		Assert.Equal(1, GlobalStack.selectkimono);

		// Stepping below 0 wraps to the last material, 5, for both pants and kimono.
		mm.ChangePants(-1);
		Assert.Same(mm.materialsM[5], mm.personsMeshKimono[0].materials[3]);
		mm.ChangeKimono(-2);
		Assert.Same(mm.materialsM[5], mm.personsMeshKimono[0].materials[2]);
		// With no money left, kimono 5 cannot be bought and its buy button stays.
		mm._TryToBuySkinKimono();
		Assert.True(mm.btnBuyCustoms[1].activeSelf);

		// Bought outfits stay owned after a reload. Gloves 1 costs 60.
		Host.Load("Menu");
		mm = Host.Live<MenuManager>();
		mm.ChangeKimono(1);
		Assert.Equal("Purchased", mm.textCosts[1].text);
		mm.ChangeGloves(1);
		Assert.Equal("60", mm.textCosts[2].text);
	}

	[Fact]
	public void SelectingAFighterOpensTheChosenNextPanel()
	{
		var mm = Menu();
		// By default, selecting a fighter opens location select. Window 1 opens league select, and
		// Backfromstory opens the story panel.
		mm._SelectNinja();
		Assert.True(mm.Panel_LocationSelect.activeSelf);
		Assert.False(mm.Panel_NinjaSelect.activeSelf);

		mm.Panel_LocationSelect.SetActive(false);
		mm._SetWindowAfterNinjaSelect(1);
		mm._ChangeNinja(2);
		mm._SelectNinja();
		Assert.True(mm.Panel_LeagueSelect.activeSelf);
		Assert.False(mm.Panel_LocationSelect.activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("ninja_player"));
		Assert.Equal(2, GlobalStack.selectperson);
		// Fighter 2 is saved as the player and has gender false.
		Assert.False(GlobalStack.persongender);

		mm.Backfromstory(false);
		mm._SelectNinja();
		Assert.True(mm.Panel_Storymode.activeSelf);
	}

	[Fact]
	public void ArenasAreBoughtAndPicked()
	{
		var mm = Menu(() => PlayerPrefs.SetInt("money", 999));
		// Location 1 costs 1000, so 999 is not enough and 1000 leaves 0.
		mm._ChangeLocation(1);
		Assert.True(mm.BTN_BuyLocation.activeSelf);
		Assert.Equal("1000", mm.Text_LocationCost.text);
		mm._TryToBuyLocation();
		Assert.Equal(0, PlayerPrefs.GetInt("openlocation1"));

		mm.GiveHimSomeMoney(1);
		mm._TryToBuyLocation();
		Assert.Equal(0, PlayerPrefs.GetInt("money"));
		Assert.True(mm.BTN_SelectLocation.activeSelf);
		Assert.True(mm.BTN_PreviousLocation.activeSelf);

		mm._SelectLocation();
		Assert.Equal(1, PlayerPrefs.GetInt("location"));
		// Passing an index only sets the arena for the fight. The saved location pref stays 1.
		mm._SelectLocation(3);
		Assert.Equal(3, GlobalStack.selectedlocal);
		Assert.Equal(1, PlayerPrefs.GetInt("location"));
		Assert.True(mm.Model_Location[3].activeSelf);
	}

	[Fact]
	public void AnOpponentIsDrawnInTheEquippedOutfitAndBackHidesIt()
	{
		var mm = Menu();
		mm.ChangeKimono(2);
		// Kimono 2 was only previewed, so the opponent is drawn in the equipped kimono 0.
		mm.GenerateEnemy(false);
		int enemy = GlobalStack.selectenemy;
		Assert.NotEqual(0, enemy);
		Assert.False(mm.genderEnemy[enemy]);
		Assert.Equal(new[] { enemy }, Enumerable.Range(0, Scenes.Fighters).Where(i => mm.FightScreen_EnemyNinjas[i].activeSelf));
		Assert.Equal(mm.EnemyName.text, PlayerPrefs.GetString("EnemyName"));
		Assert.Same(mm.materialsM[0], mm.personsMeshKimono[0].materials[2]);

		mm.GenerateEnemy();
		Assert.NotEqual(0, GlobalStack.selectenemy);
		// Back hides every enemy model and returns to location select.
		mm.Back();
		Assert.DoesNotContain(mm.FightScreen_EnemyNinjas, e => e.activeSelf);
		Assert.True(mm.Panel_LocationSelect.activeSelf);
	}

	[Fact]
	public void FightLoadsTheArenasScene()
	{
		var mm = Menu();
		// Arena index 2 loads the scene "location3", which is the index plus one.
		mm._SelectLocation(2);
		mm.GenerateEnemy();
		mm._Fight();
		Player.Frame();
		Assert.Equal("location3", SceneManager.GetActiveScene().name);
		Assert.Equal(1, PlayerPrefs.GetInt("fightcount"));
		Assert.Equal(1, PlayerPrefs.GetInt("hp_enemy"));
		Assert.False(MenuManager.storymod);
	}

	[Fact]
	public void StoryModeDrawsTheStageMapAndPlaysTheCurrentStage()
	{
		var mm = Menu();
		var helper = Host.Live<Helper>();
		helper.SetDiff(2);
		Assert.Equal("Medium", helper.leveltext.text);
		// SetStart marks button 1 for difficulty 2, so the buttons are indexed by difficulty minus
		// one.
		helper.SetStart();
		Assert.Same(helper.selected, helper.levelbuttons[1].GetComponent<Image>().sprite);
		Assert.Same(helper.unselected, helper.levelbuttons[0].GetComponent<Image>().sprite);

		mm.Backfromstory(false);
		Assert.True(MenuManager.storymod);
		// Difficulty 2 reads stageinstory2. At stage 2, button 0 is done and locked, button 2 is
		// current, and button 9 is hidden past the 9 stages.
		PlayerPrefs.SetInt("stageinstory2", 2);
		mm.UpdateStoryinfo();
		Assert.Equal(9, mm.MaxStageInStory);
		Assert.True(mm.fight.gameObject.activeSelf);
		Assert.Equal(255f, mm.StoryButtons[0].GetComponent<Image>().color.b);
		Assert.False(mm.StoryButtons[0].GetComponent<Button>().interactable);
		Assert.Equal(0.3f, mm.StoryButtons[2].GetComponent<Image>().color.r);
		Assert.Equal(255f, mm.StoryButtons[8].GetComponent<Image>().color.r);
		Assert.False(mm.StoryButtons[9].activeSelf);

		// At the last stage the fight button hides. click2 resets the stage to 0, and click loads
		// location1 in story mode.
		PlayerPrefs.SetInt("stageinstory2", 9);
		mm.UpdateStoryinfo();
		Assert.False(mm.fight.gameObject.activeSelf);
		mm.click2();
		Assert.Equal(0, PlayerPrefs.GetInt("stageinstory2"));
		mm.click();
		Player.Frame();
		Assert.Equal("location1", SceneManager.GetActiveScene().name);
		Assert.True(MenuManager.storymod);
	}

	[Fact]
	public void TheFirstRunRollsTheShopOnce()
	{
		var mm = Menu();
		int[] costs = Host.Field<int[]>(mm, "NinjaCosts");
		Assert.False(PlayerPrefs.HasKey("stats_ninja_hp_0"));
		var rolled = Enumerable.Range(1, costs.Length - 1).Select(i => PlayerPrefs.GetInt("stats_ninja_hp_" + i)).ToList();
		for (int i = 1; i < costs.Length; i++)
		{
			int damage = PlayerPrefs.GetInt("stats_ninja_damagemultiplier_" + i);
			// A fighter's HP and damage levels add up to its cost / 1000 × 6, rounded down. For
			// example, cost 1000 gives 6, split with at least 1 in damage.
			Assert.Equal((int)(costs[i] / 1000f * 6), rolled[i - 1] + damage);
			Assert.True(damage >= 1);
			Assert.InRange(PlayerPrefs.GetInt("beltlevel" + i), damage > mm.maxdamage[0] ? 1 : 0, mm.maxdamage.Length);
		}
		// The shop is only rolled on the first run, so a reload keeps the same levels.
		Host.Load("Menu");
		Assert.Equal(rolled, Enumerable.Range(1, costs.Length - 1).Select(i => PlayerPrefs.GetInt("stats_ninja_hp_" + i)));
	}

	[Fact]
	public void CheatsAddMoneyAndWipeTheSave()
	{
		var mm = Menu();
		Host.Live<CheatEvents>().AddMoney(5000);
		Assert.Equal("5000", mm.Text_Money.text);
		PlayerPrefs.SetInt("openninja3", 1);
		// Clearing the save deletes every key and builds a new MenuManager with 0 money. The shop
		// is rolled again, which sets GenerateShop back to 1.
		Host.Live<CheatEvents>().ClearPrefs();
		Player.Frame();
		Assert.False(PlayerPrefs.HasKey("openninja3"));
		Assert.Equal("0", MenuManager.Instance.Text_Money.text);
		Assert.NotSame(mm, MenuManager.Instance);
		Assert.Equal(1, PlayerPrefs.GetInt("GenerateShop"));
	}
}
