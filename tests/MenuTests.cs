/*
 * Starts the main menu and checks its buttons through Scenes.Command. The tests cover ads on the
 * first load, the Play fade into Level1, and the Controls, Help and Sound toggles. They also check
 * the order in which Escape handles help and the quit menu, quitting from console input, and the
 * camera sway.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {

	[Fact]
	public void MenuStartShowsTheBannerAndTheInterstitialOnlyOnTheFirstStart () {
		Game.Start ("MainMenu");
		Assert.True (AdsManager.bannerShown);
		// Reloading the menu shows the banner a second time but the interstitial only once.
		Application.LoadLevel ("MainMenu");
		Engine.Run (0.1f);
		Assert.Equal (2, Game.Logged ("ad: banner shown"));
		Assert.Equal (1, Game.Logged ("ad: interstitial shown"));
	}

	[Fact]
	public void PlayFadesToBlackShowsLoadingClearsTheFadeThenLoadsLevel1 () {
		Game.Start ("MainMenu");
		Image fade = Game.Find<MainMenuManager> ("MainMenuManager").fadePanel;
		Scenes.Command ("click Play");
		// At 1.2 seconds the fade is almost opaque and no loading panel has shown. By 3.7 seconds
		// the fade is clear, Level1 is loaded and the panel has shown once.
		Engine.Run (1.2f);
		Assert.True (fade.color.a > 0.9f);
		Assert.Equal (0, Game.Logged ("shown LoadingPanel"));
		Engine.Run (2.5f);
		Assert.True (fade.color.a < 0.01f);
		Assert.Equal ("Level1", Application.loadedLevelName);
		Assert.Equal (1, Game.Logged ("shown LoadingPanel"));
	}

	[Fact]
	public void ControlsClickShowsThePanelAndASecondClickHidesIt () {
		Game.Start ("MainMenu");
		GameObject panel = Game.Find<MainMenuManager> ("MainMenuManager").controlsPanel.gameObject;
		Scenes.Command ("click Controls");
		Assert.True (panel.activeSelf);
		Scenes.Command ("click Controls");
		Assert.False (panel.activeSelf);
	}

	[Fact]
	public void EscapeClosesHelpBeforeItTogglesTheQuitMenu () {
		Game.Start ("MainMenu");
		MainMenuManager menu = Game.Find<MainMenuManager> ("MainMenuManager");
		Scenes.Command ("click Help");
		Assert.True (help.helpison && menu.help_dial.GetBool ("Help_Dialog") && menu.menu_dial.GetBool ("Help_Clicked"));
		// With help open, the first Escape only closes it; the next two open and then close the
		// quit menu.
		Scenes.Command ("key Escape");
		Assert.False (help.helpison || menu.help_dial.GetBool ("Help_Dialog") || menu.menu_dial.GetBool ("Help_Clicked"));
		Assert.False (menu.quitMenu.activeSelf);
		Scenes.Command ("key Escape");
		Assert.True (menu.quitMenu.activeSelf && !menu.MainMenu.activeSelf);
		Scenes.Command ("key Escape");
		Assert.False (menu.quitMenu.activeSelf || !menu.MainMenu.activeSelf);
	}

	[Fact]
	public void QuitEndsTheApplicationAndTheExample () {
		Engine.Reset ();
		// Console input feeds Scenes.Main. The quit click must end it before "wait 100" runs, so
		// game time stays under a second.
		Console.SetIn (new StringReader ("click Quit\nwait 100\n"));
		Scenes.Main ();
		Assert.True (Engine.quit);
		Assert.True (Time.time < 1);
	}

	[Fact]
	public void SoundClickFlipsIsOnAndTheVolumeFollows () {
		Game.Start ("MainMenu");
		Scenes.Command ("click Sound");
		Assert.False (SoundOn.isOn);
		Assert.Equal (0, AudioListener.volume);
		Scenes.Command ("click Sound");
		Assert.True (SoundOn.isOn);
		Assert.Equal (1, AudioListener.volume);
	}

	[Fact]
	public void MenuCameraSwaysAfterFiveSecondsAndSettlesBackAfterTen () {
		Game.Start ("MainMenu");
		Transform camera = GameObject.Find ("MenuCamera").transform;
		// The camera holds still until about 5 seconds, is swaying by 6.9 and is back facing
		// forward by 10.9.
		Engine.Run (4.9f);
		Assert.True (Game.Near (camera.forward, Vector3.forward));
		Engine.Run (2);
		Assert.False (Game.Near (camera.forward, Vector3.forward));
		Engine.Run (4);
		Assert.True (Game.Near (camera.forward, Vector3.forward));
	}
}
