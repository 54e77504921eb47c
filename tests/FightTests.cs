using AdvertisingPack;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The fight scenes: Selector, the fighters' outfits, the result screen and input.</summary>
public class FightTests
{
	/// <summary>
	/// Any player number other than 1 knocks out player 2. Showing the result screen is what makes
	/// the GameController score the fight.
	/// </summary>
	static GameController KnockOut(int player)
	{
		(player == 1 ? UFE.GetPlayer1() : UFE.GetPlayer2()).currentLifePoints = 0;
		Scenes.resultScreen.SetActive(true);
		return Host.Live<GameController>();
	}

	[Fact]
	public void SelectorHandsTheFightersDamageLifeAndArenaToTheEngine()
	{
		Host.Fresh("location1", () =>
		{
			// These indexes pick players[1] for the fighter and players[2] for the enemy.
			GlobalStack.selectperson = 1;
			GlobalStack.selectenemy = 2;
			GlobalStack.currentHPlvl = 4;
			GlobalStack.currentDamagelvl = 12;
			GlobalStack.selectedlocal = 3;
			PlayerPrefs.SetString("CharName1", "Kai");
		});
		var selector = Host.Live<Selector>();
		var player = UFE.config.p1CharStorage;
		Assert.Same(selector.players[1], player);
		Assert.Same(selector.players[2], UFE.config.p2CharStorage);
		Assert.Equal("Kai", player.characterName);
		// Life is 100 plus 15 per HP level, so level 4 gives 160. The enemy's life keeps the same
		// step, as the modulo check below shows.
		Assert.Equal(160, player.lifePoints);
		Assert.Equal(30f, player.moves[0].attackMoves[2].hits[1].damageOnHit);
		Assert.Equal(10f, player.moves[0].attackMoves[0].hits[0].damageOnHit);
		Assert.False(player.moves[0].attackMoves[0].hits[0].damageScaling);
		Assert.Equal(0, (UFE.config.p2CharStorage.lifePoints - 100) % 15);
		Assert.Same(UFE.config.stages[3], UFE.config.selectedStage);
		// Stage 0's boundary is checked even though stage 3 is the one selected.
		Assert.Equal(-13f, UFE.config.stages[0].leftBoundary);
		Assert.Equal(160f, UFE.GetPlayer1().currentLifePoints);
	}

	[Fact]
	public void EachFighterWearsItsOutfitWhenTheFightBegins()
	{
		Host.Fresh("location1", () =>
		{
			GlobalStack.selectenemy = 2;
			GlobalStack.selectkimono = 1;
			GlobalStack.selectpants = 2;
			GlobalStack.selectbondage = 3;
			GlobalStack.selectgloves = 4;
			GlobalStack.beltlevel = 5;
			GlobalStack.selectenemycustom = 2;
		});
		var player = UFE.GetPlayer1().GetComponent<PlayerMesh>();
		// Kimono slot 2 takes the kimono material, slot 3 the pants and slot 0 the belt level.
		// Bondage and gloves use their own meshes.
		var kimono = player.personsMeshKimono.materials;
		Assert.Same(player.materials[1], kimono[2]);
		Assert.Same(player.materials[2], kimono[3]);
		Assert.Same(player.materials[5], kimono[0]);
		Assert.Same(player.materials[3], player.personsMeshBondage.material);
		Assert.Same(player.materials[4], player.personsMeshGloves.material);

		var bot = UFE.GetPlayer2().GetComponent<PlayerMesh>();
		kimono = bot.personsMeshKimono.materials;
		// The bot's custom index 2 fills slots 1 and 3, and its belt material goes to slot 2, not
		// slot 0.
		Assert.Same(bot.materials[2], kimono[1]);
		Assert.Same(bot.materials[2], kimono[3]);
		Assert.Same(bot.materials[5], kimono[2]);
	}

	[Fact]
	public void AWinPaysTheRewardAndMovesTheWinRateBarOverFrames()
	{
		Host.Fresh("location1", () => GlobalStack.fights = 1);
		var gc = KnockOut(2);
		// For example, enemy damage 2 and enemy health 3 give 100 + 10 × 5 = 150.
		int reward = 100 + 10 * (GlobalStack.enemydamage + GlobalStack.enemyhealth);
		Assert.Equal(reward.ToString(), gc.scoretext.text);
		Assert.Equal("You Win", gc.winText.text);
		Assert.Equal(1, PlayerPrefs.GetInt("WinCount"));
		// After the result screen is shown, no touch input rig is left in the scene.
		Assert.Null(Host.Live<ControlFreak2.InputRig>());
		Assert.False(gc.Rewardlose.gameObject.activeSelf);

		// The win-rate bar holds at 0 for the first 110 frames and reaches 1 within the next 100.
		Player.Frames(110);
		Assert.Equal(0f, gc.clanwarSlider.value);
		Player.Frames(100);
		Assert.Equal(1f, gc.clanwarSlider.value, 3);

		PlayerPrefs.SetInt("money", 50);
		gc.GotoMenu();
		Player.Frame();
		// The reward is only paid on leaving through GotoMenu, and it is added to the 50 already
		// held.
		Assert.Equal(50 + reward, PlayerPrefs.GetInt("money"));
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ALossPaysAQuarterAndReviveWithoutARewardResetsTheStory()
	{
		Host.Fresh("location1", () =>
		{
			GlobalStack.fights = 1;
			PlayerPrefs.SetInt("storylevel", 1);
			PlayerPrefs.SetInt("stageinstory1", 4);
		});
		var gc = KnockOut(1);
		// A loss pays a quarter, rounded down to a multiple of 10. For example, 150 × 0.25 = 37.5
		// and 37.5 − 7.5 = 30.
		float reward = (100 + 10 * (GlobalStack.enemydamage + GlobalStack.enemyhealth)) * 0.25f;
		Assert.Equal(((int)(reward - reward % 10)).ToString(), gc.scoretext.text);
		Assert.Equal("You Lose", gc.winText.text);
		Assert.True(gc.Rewardlose.gameObject.activeSelf);

		// With no reward granted, revive goes back to Menu and resets the story stage of story
		// level 1.
		gc.revive();
		Player.Frame();
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Assert.Equal(0, PlayerPrefs.GetInt("stageinstory1"));
	}

	[Fact]
	public void ARewardedReviveReloadsTheFight()
	{
		Host.Fresh("location2", () => GlobalStack.fights = 1);
		var gc = KnockOut(1);
		// A granted reward makes revive reload the same arena, and the reload counts as another
		// fight.
		AdManager.RewardedVideo.GrantNextReward();
		gc.revive();
		Player.Frame();
		Assert.Equal("location2", SceneManager.GetActiveScene().name);
		Assert.Equal(2, PlayerPrefs.GetInt("fightcount"));
		Assert.True(UFE.GetPlayer1().currentLifePoints > 0);
	}

	[Fact]
	public void AStoryWinAdvancesTheStageAndReplayPaysAndReloads()
	{
		Host.Fresh("location1", () =>
		{
			GlobalStack.fights = 1;
			MenuManager.storymod = true;
			PlayerPrefs.SetInt("storylevel", 1);
			PlayerPrefs.SetInt("stageinstory1", 2);
			PlayerPrefs.SetInt("maxstageinstory", 8);
		});
		var gc = KnockOut(2);
		Assert.True(gc.Story.activeSelf);
		Assert.False(gc.slide.activeSelf);
		// The story button moves the stage from 2 to 3. GotoMenu(true) then lowers it back to 2.
		GameObject.Find("BTN_Story").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		Assert.Equal(3, PlayerPrefs.GetInt("stageinstory1"));
		gc.GotoMenu(true);
		Assert.Equal(2, PlayerPrefs.GetInt("stageinstory1"));

		Host.Fresh("location1", () => GlobalStack.fights = 1);
		gc = KnockOut(2);
		// Outside story mode, Replay pays the whole shown score and reloads the same arena.
		gc.Replay();
		Player.Frame();
		Assert.Equal(int.Parse(gc.scoretext.text), PlayerPrefs.GetInt("money"));
		Assert.Equal(2, PlayerPrefs.GetInt("fightcount"));
		Assert.Equal("location1", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ResumeBringsBackTheTouchControls()
	{
		Host.Fresh("location1", () => GlobalStack.fights = 1);
		var gc = KnockOut(2);
		UFE.PauseGame(true);
		gc.ResumeGame();
		Assert.True(gc.canvasInput.activeSelf);
		Assert.True(gc.canvasInput.GetComponentInChildren<UnityEngine.UI.Canvas>().enabled);
		Assert.False(UFE.isPaused());
	}

	[Fact]
	public void TheWinCheatLeavesTheEnemyOnOneLifeUnlessPaused()
	{
		Host.Fresh("location1");
		// The cheat leaves the enemy on 1 life rather than 0, and it does nothing while the game
		// is paused.
		Host.Live<CheatEvents>().WinLevel();
		Assert.Equal(1f, UFE.GetPlayer2().currentLifePoints);
		UFE.PauseGame(true);
		UFE.GetPlayer2().currentLifePoints = 50;
		Host.Live<CheatEvents>().WinLevel();
		Assert.Equal(50f, UFE.GetPlayer2().currentLifePoints);
		UFE.PauseGame(false);
	}

	[Fact]
	public void ZPausesAndTouchButtonsReachTheEngine()
	{
		Host.Fresh("location1");
		// Each press of Z toggles the time scale between 0 and 1.
		Input.Press(KeyCode.Z);
		Player.Frame();
		Assert.Equal(0f, Time.timeScale);
		Input.Press(KeyCode.Z);
		Player.Frame();
		Assert.Equal(1f, Time.timeScale);

		// A touch button pressed by name shows up in the engine's read buttons.
		Host.Live<AbstractButtonHandler>().SetDown("Punch");
		Assert.Equal(new[] { "Punch" }, Host.Live<UFE3D.AbstractInputController>().buttonsRead);
	}
}
