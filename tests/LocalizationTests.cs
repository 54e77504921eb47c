using System.Linq;
using System.Net.NetworkInformation;
using UnityEngine;
using Xunit;

/// <summary>Localized labels, the language flags, and the menu's small helpers.</summary>
public class LocalizationTests
{
	[Fact]
	public void LabelsFollowTheSavedLanguage()
	{
		Host.Fresh("Menu");
		Host.Live<MenuManager>().Panel_Storymode.SetActive(true);
		var helper = Host.Live<Helper>();
		helper.SetDiff(1);
		Assert.Equal("Easy", helper.leveltext.text);
		PlayerPrefs.SetString("language", "RU");
		// Labels only change when UPDATE_GUI fires after the saved language changes.
		EventManager.TriggerEvent(EventNames.UPDATE_GUI);
		Assert.Equal("Легко", helper.leveltext.text);
		Assert.Equal("Раунд", Host.Live<MenuManager>().gl_info.languages[0].round);

		PlayerPrefs.SetString("language", "AR");
		EventManager.TriggerEvent(EventNames.UPDATE_GUI);
		Assert.Equal("لهس", helper.leveltext.text);
		var name = Host.Live<MenuManager>().CharacterName;
		Assert.Equal(PlayerPrefs.GetString("CharName0"), name.text);

		// DE is not one of the languages, so the manager reports EN. The fight config loaded next
		// still has the Arabic round label.
		PlayerPrefs.SetString("language", "DE");
		Assert.Equal(Languages.EN, LocalizationManager.Instance.language);
		Host.Load("location1");
		Assert.Equal("الجولة", UFE.config.languages[0].round);
	}

	[Fact]
	public void FlagsShowTheLoadedLanguagesAndFrameTheCurrentOne()
	{
		Host.Fresh("Menu", () => PlayerPrefs.SetString("language", "AR"));
		var panel = Host.Live<CountryFlagsPanel>();
		// The fourth flag is hidden. AR frames flag 2 and RU frames flag 1.
		Assert.Equal(new[] { true, true, true, false, true }, panel.allFlags.Select(f => f.gameObject.activeSelf));
		Assert.Same(panel.allFlags[2], panel.ramka.myCountryFlag);
		Player.Frame();
		// The frame moves onto its flag one frame later.
		Assert.Equal(panel.allFlags[2].transform.position.x, panel.ramka.transform.position.x);

		PlayerPrefs.SetString("language", "RU");
		// A cloud load re-reads the saved language and moves the frame.
		CloudStorage.Load();
		Assert.Same(panel.allFlags[1], panel.ramka.myCountryFlag);
	}

	[Fact]
	public void ShowHideFollowsTheMenusNetworkAndInitBatchesItsPrefabs()
	{
		Host.Fresh("Menu");
		var showHide = Host.Live<xCMYK4083uOGFN333z9284EkjuBnm.ShowHide>();
		// The buttons stay hidden until the fighter panel is active for a frame.
		Assert.False(showHide.btn1.activeSelf);
		Host.Live<MenuManager>().Panel_NinjaSelect.SetActive(true);
		Player.Frame();
		Assert.True(showHide.btn1.activeSelf && showHide.btn2.activeSelf);
		Assert.Equal(NetworkInterface.GetIsNetworkAvailable(), yaOQbdfOrCQ541XcLAB166iZWSuWr7678ehuiDNEvgvWcV.Network.IsConnected());
		Assert.NotNull(GameObject.Find("Lantern(Clone)"));
	}
}
