/*
 * Drives the splash, menu, options and store scenes by loading them straight after Harness's
 * restart. Screen changes are checked after 0.6 s waits and scene loads after 1.1 s waits.
 * Settings and purchases are checked again after a further restart to prove they were saved.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Harness
{
	[Fact]
	public void SplashFadesTheLogoInAndOutThenLoadsTheMenu()
	{
		Engine.LoadLevel("splash");
		var logo = Get<Image>("Logo");
		Run("wait 0.5");
		// The logo's red channel is about half at 0.5 s, full at 2.5 s and fading at 4.5 s; the
		// menu loads between 4.5 and 5.5 s.
		Assert.InRange(logo.color.r, 0.4f, 0.6f);
		Run("wait 2");
		Assert.Equal(1f, logo.color.r);
		Run("wait 2");
		Assert.InRange(logo.color.r, 0.3f, 0.7f);
		Assert.Equal("splash", Application.loadedLevelName);
		Run("wait 1");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void MenuButtonsChangeScreensThroughTheWaveAndEscapeGoesBackOrQuits()
	{
		PlayerPrefs.SetFloat("bestRun", 2.5f);
		Engine.LoadLevel("menu");
		Run("wait 0.1");
		// A saved best of 2.5 is shown with two decimals.
		Assert.Equal("Best run: 2.50 km", Get<Text>("BestRun").text);
		Run("click Credits");
		Assert.True(Find("MainMenu").activeSelf);
		Run("wait 0.6");
		// The main menu stays until the 0.6 s change of screen has passed.
		Assert.False(Find("MainMenu").activeSelf);
		Assert.True(Find("CreditsScreen").activeSelf);
		Run("click Site");
		// The Site button opens the studio page, which is logged.
		Assert.Contains("Application.OpenURL: " + Scenes.StudioPage, log.ToString());
		Run("key escape", "wait 0.6");
		Assert.True(Find("MainMenu").activeSelf);
		Assert.False(Find("CreditsScreen").activeSelf);
		// Escape and the close button both lead back to the main menu.
		Run("click Options", "wait 0.6", "click OptionsClose", "wait 0.6");
		Assert.True(Find("MainMenu").activeSelf);
		Assert.False(Find("OptionsScreen").activeSelf);

		Run("click Store", "wait 1.1");
		Assert.Equal("store", Application.loadedLevelName);
		Run("click Home", "wait 1.1");
		Assert.Equal("menu", Application.loadedLevelName);
		Run("click Play", "wait 1.1");
		Assert.Equal("game", Application.loadedLevelName);

		Restart("menu");
		Run("wait 0.1", "key escape");
		// Escape on the main menu asks to quit and logs Quit:Menu.
		Assert.True(Engine.QuitRequested);
		Assert.Contains("GA design event: Quit:Menu", log.ToString());
	}

	[Fact]
	public void OptionsChangeTheSettingsAndComeBackOnTheNextStart()
	{
		Engine.LoadLevel("menu");
		// After the 4 s wait the menu music has reached full volume (see the last test), so the
		// source volume then equals the slider's 0.4.
		Run("wait 4", "click Options", "wait 0.6", "slider MusicVolume 0.4", "slider SfxVolume 0.3", "toggle ShowTutorial off", "toggle Vibrate off");
		Assert.Equal(0.4f, Get<AudioSource>("MusicManager").volume, 3);
		Assert.DoesNotContain("Handheld.Vibrate", log.ToString());
		Run("toggle Vibrate on");
		// Turning vibration off does not vibrate; turning it on vibrates exactly once.
		Assert.Single(Regex.Matches(log.ToString(), "Handheld.Vibrate"));
		// Turned off again, so the restart must read it back as off.
		Run("toggle Vibrate off");

		Restart("menu");
		Run("wait 0.1");
		// All four settings come back from prefs after a new start.
		Assert.Equal(0.4f, Get<Slider>("MusicVolume").value, 3);
		Assert.Equal(0.3f, Get<Slider>("SfxVolume").value, 3);
		Assert.False(Get<Toggle>("Vibrate").isOn);
		Assert.False(Get<Toggle>("ShowTutorial").isOn);
	}

	[Fact]
	public void StoreBuysRaoniWithEnoughFruitAndSelectsCharacters()
	{
		BestScore.SaveFrutas(299).MoveNext();
		Engine.LoadLevel("store");
		Run("wait 0.1", "click BuyRaoni");
		Assert.Equal("299", Get<Text>("TotalFruits").text);
		Assert.Equal("SelectAguiri at (0.00, 0.00) active disabled", Show("SelectAguiri"));
		// Show gives name, position, active state and whether the button can be pressed. The
		// chosen Aguiri's select button is disabled.
		Assert.Equal("SelectIaca at (0.00, 0.00) active interactable", Show("SelectIaca"));
		Assert.Equal("BuyRaoni at (0.00, 0.00) active disabled", Show("BuyRaoni"));
		Assert.Equal("300", Get<Text>("PriceRaoni").text);
		// 299 fruits are one short of the 300 price, so the buy click changes nothing.
		Assert.DoesNotContain("RAONI", Util.GetPlayersComprados());

		BestScore.SaveFrutas(350).MoveNext();
		Engine.LoadLevel("store");
		Run("wait 0.1", "click BuyRaoni");
		// 350 minus the 300 price leaves 50.
		Assert.Equal(50, BestScore.RecoverFrutas());
		Assert.Equal("50", Get<Text>("TotalFruits").text);
		Assert.Contains("RAONI", Util.GetPlayersComprados());
		Assert.False(Find("BuyRaoni").activeInHierarchy);
		Run("click SelectRaoni");
		// Selecting Raoni stores its prefab path.
		Assert.Equal("Players/Animator/Player3", Util.GetPlayerEscolhido());
		// Only the chosen character's select button is disabled.
		Assert.Equal("SelectRaoni at (0.00, 0.00) active disabled", Show("SelectRaoni"));
		Assert.Equal("SelectAguiri at (0.00, 0.00) active interactable", Show("SelectAguiri"));
		Run("click Home", "wait 1.1");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void MenuMusicFadesInAndClicksReuseAFinishedSoundEffect()
	{
		Engine.LoadLevel("menu");
		Run("wait 0.1");
		var music = Get<AudioSource>("MusicManager");
		Assert.True(music.isPlaying);
		// The music starts low, between 0.01 and 0.1 at 0.1 s, and reaches 1 by 4.1 s.
		Assert.InRange(music.volume, 0.01f, 0.1f);
		Run("wait 4");
		Assert.Equal(1f, music.volume);
		var manager = Find("MusicManager");
		Run("click Credits", "wait 0.6", "click Site");
		Assert.Single(manager.GetComponentsInChildren<SoundEffect>());
		Run("click Site");
		// A click while the first sound still plays adds a second SoundEffect under the manager.
		Assert.Equal(2, manager.GetComponentsInChildren<SoundEffect>().Length);
		Assert.True(manager.GetComponentsInChildren<SoundEffect>().All(s => s.IsPlaying));
		Run("wait 0.4", "click CreditsClose");
		// After 0.4 s both have finished, so the next click reuses one and the count stays 2.
		Assert.Equal(2, manager.GetComponentsInChildren<SoundEffect>().Length);
	}
}
