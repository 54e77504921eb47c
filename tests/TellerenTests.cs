/*
 * Exercises the analytics action queues and the event config as xUnit facts. Each test sets up a
 * scene or a component and triggers a button click, a lifecycle change, a caller or an ad. It
 * captures the log output produced during the trigger, then checks the logged event lines and the
 * menu state. Shared static state such as Analytics.Instance.CurrentMenu is set before each
 * trigger so the logged parameters reflect it.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using AdvertisingPack;
using AnalyticsPack;
using TELLEREN;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The TELLEREN analytics queues and config.</summary>
public class TellerenTests
{
	/// <summary>
	/// Builds one queue step; keys and values are semicolon-separated lists matched by position.
	/// </summary>
	static ActionQueueRunner.CallAction Action(ActionQueueRunner.ActionType type, string name, string keys, string values)
	{
		return new ActionQueueRunner.CallAction { aType = type, evtName = name, evtKeys = keys, evtValues = values };
	}

	[Fact]
	public void AClickRunsItsQueueInOrderOverFramesWithTheModulesParams()
	{
		Host.Fresh("RennoRel");
		Analytics.Instance.CurrentMenu = Menu.WinWindow;
		string log = Host.Log(() => GameObject.Find("BTN_Shop").GetComponent<Button>().onClick.Invoke());
		Assert.Contains("Analytics: Open Menu {menu=2, money=0, double_speed=0, ignore_neighbor=0, invisibility=0, silent_steps=0}", log);
		Assert.Equal(Menu.GameWindow, Analytics.Instance.CurrentMenu);
		// Play Level is absent from the click's log and from the first frame after it, then
		// appears on the next frame, so the queue runs its steps across frames.
		Assert.DoesNotContain("Play Level", log + Host.Log(Player.Frame));
		Assert.Contains("Analytics: Play Level {level=1, money=0", Host.Log(Player.Frame));
	}

	[Fact]
	public void AQueueRunsOnItsLifecycleMomentAndBadStepsAreLoggedAndSkipped()
	{
		Host.Fresh("Game");
		var go = new GameObject("Runner");
		// The object stays inactive until the queue is configured, so OnEnable runs the queue only
		// when SetActive(true) is called below.
		go.SetActive(false);
		var runner = go.AddComponent<ActionQueueRunner>();
		runner.callActionQueues[0].executeOn = ActionQueueRunner.ExecuteOn.OnEnable;
		runner.callActionQueues[0].queue = new List<ActionQueueRunner.CallAction>
		{
			Action(ActionQueueRunner.ActionType.SwitchMenu, null, "Shop Menu", null),
			Action(ActionQueueRunner.ActionType.CallEvent, "Bonus", "amount;menu", "1.5;%menu%"),
		};
		// Set before enabling so %menu% resolves to this menu, and the failed SwitchMenu step must
		// leave it unchanged.
		Analytics.Instance.CurrentMenu = Menu.LoseWindow;
		string log = Host.Log(() => go.SetActive(true));
		Assert.Contains("No such menu \"Shop Menu\"", log);
		Assert.Contains("Analytics: Bonus {amount=1,5, menu=3", log);
		Assert.Equal(Menu.LoseWindow, Analytics.Instance.CurrentMenu);
		// Asking for queue 1 is expected to log an index error rather than throw.
		Assert.Contains("wrong queue index", Host.Log(() => runner.ExecuteActionQueue(1)));
	}

	[Fact]
	public void TheBuyCallerFillsItsTemplate()
	{
		string log = Host.Log(() => new TELLEREN_BuyEvtsCaller().CallWithParams(5, 2, 7));
		Assert.Contains("Analytics: Buy Item {type=2, item= 5", log);
	}

	[Fact]
	public void TheConfigFindsEventsModulesAndTheClosestEvent()
	{
		var core = TELLEREN_Core.Instance;
		Assert.Equal(new[] { "level" }, TELLEREN_Core.EventByName("Play Level").keys);
		Assert.Null(TELLEREN_Core.EventByName("Nothing"));
		Assert.Same(TELLEREN_Core.ModuleByType<TELLEREN_HelloModule>(), TELLEREN_Core.ModuleByEventName("Buy Item"));
		// ClosestValue maps loose hint words onto a configured event name, e.g. "shop" to Buy
		// Item.
		Assert.Equal("Buy Item", core.ClosestValue(new List<string> { "buy_button", "shop" }));
		Assert.Equal("Open Menu", core.ClosestValue(new List<string> { "main_panel", "menu" }));
		Assert.Equal("Play Level", core.ClosestValue(new List<string> { "levels" }));
	}

	[Fact]
	public void AnInterstitialImpressionRunsQueueZeroOnce()
	{
		Host.Fresh("RennoRel");
		Host.Load("RennoRel");
		string log = Host.Log(AdManager.Interstitial.Show);
		// Exactly one match shows a single impression triggers the queue once, even after Fresh
		// and then Load.
		Assert.Single(Regex.Matches(log, "Analytics: Interstitial "));
	}
}
