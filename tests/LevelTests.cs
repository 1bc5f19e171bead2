/*
 * Plays Level1 from Game.Start and checks its timeline after loading. A countdown runs first, then
 * controls and on-screen prompts unlock in stages. The tests also cover pausing on Escape, flight
 * and the rotor, turning the helicopter by axis and touch, the aim and fire buttons, and a walker
 * following a target. Input goes through Scenes.Command and time through Engine.Run. Results are
 * read from GameManager fields, transforms and Engine.log.
 */
using UnityEngine;
using Xunit;

public class LevelTests {

	[Fact]
	public void CountdownGoesToGoThenUnlocksMovementPromptsAndButtons () {
		Game.Start ("Level1");
		GameManager game = Game.Find<GameManager> ("GameManager");
		// Half a second in, the first count shows; each further second advances it through 3, 2, 1
		// and Go!, with movement still locked.
		Engine.Run (0.5f);
		foreach (string count in new[] { "3", "2", "1", "Go!" }) {
			Assert.Equal (count, game.countdownText.text);
			Assert.False (game.playercontroller.GetComponent<LevelProgression> ().enabled);
			Engine.Run (1);
		}
		// Three ticks for the numbers and one tun for Go!, and no banner inside a level.
		Assert.Equal (3, Game.Logged ("sound tick"));
		Assert.Equal (1, Game.Logged ("sound tun"));
		Assert.False (AdsManager.bannerShown);
		// By 4.5 seconds the rotor and navigation run, the set-target prompt shows and the
		// countdown text is hidden.
		Assert.True (game.fan.GetComponent<rotaterooter> ().enabled && game.heli.GetComponent<PlayerNavigation> ().enabled);
		Assert.True (game.setTarget.activeSelf && !game.countdownText.enabled);
		Engine.Run (2);
		// At 6.5 seconds no prompt is shown. At 8.5 the fire prompt shows while the crosshair and
		// fire button stay off. At 10.5 all of them are live.
		Assert.False (game.setTarget.activeSelf || game.fireMissiles.activeSelf);
		Engine.Run (2);
		Assert.True (game.fireMissiles.activeSelf && !game.target.activeSelf && !game.fButton.GetComponent<FireClick> ().enabled);
		Engine.Run (2);
		Assert.False (game.fireMissiles.activeSelf);
		Assert.True (game.target.activeSelf && game.mButton.GetComponent<On_Click> ().enabled && game.fButton.GetComponent<FireClick> ().enabled);
	}

	[Fact]
	public void EscapePausesAndResumesWithTheVolumeFromSoundOnButNotAtGameOver () {
		Game.Start ("Level1");
		GameManager game = Game.Find<GameManager> ("GameManager");
		// 11 seconds clears the countdown and prompts, so Escape acts on a running game.
		Engine.Run (11);
		foreach (bool on in new[] { true, false }) {
			Scenes.Command ("key Escape");
			Assert.True (Time.timeScale == 0 && AudioListener.volume == 0 && game.pauseMenu.activeSelf);
			Assert.False (game.HUD.activeSelf || game.dashboard.activeSelf || game.pause.activeSelf || game.target.activeSelf);
			// The volume on resume follows SoundOn.isOn, checked once with it on and once with it
			// off.
			SoundOn.isOn = on;
			Scenes.Command ("key Escape");
			Assert.True (Time.timeScale == 1 && AudioListener.volume == (on ? 1 : 0) && !game.pauseMenu.activeSelf);
			Assert.True (game.HUD.activeSelf && game.dashboard.activeSelf && game.pause.activeSelf && game.target.activeSelf);
		}
		// With gameover set, Escape must not pause.
		Health.gameover = true;
		Scenes.Command ("key Escape");
		Assert.False (GameManager.paused);
	}

	[Fact]
	public void OnceUnlockedThePlayerFliesForwardAndTheRotorSpinsWithItsSound () {
		Game.Start ("Level1");
		Transform player = GameObject.Find ("PlayerController").transform, rotor = GameObject.Find ("Rotor").transform;
		Engine.Run (3.9f);
		Assert.Equal (Vector3.zero, player.position);
		Assert.Equal (0, Game.Logged ("sound rotor"));
		// Motion starts between 3.9 and 4.4 seconds. Over the next second the player moves 10
		// along x and the rotor turns 120 degrees; the +360 and %360 fold a wrap past 360 back
		// into range.
		Engine.Run (0.5f);
		Vector3 at = player.position;
		float spin = rotor.localEulerAngles.y;
		Engine.Run (1);
		Assert.True (Game.Near (player.position - at, new Vector3 (10, 0, 0)));
		Assert.Equal (120, (rotor.localEulerAngles.y - spin + 360) % 360, 1);
		Assert.Equal (1, Game.Logged ("sound rotor"));
	}

	// As the level sets it, and with limits that wrap past 0 and 360.
	[Theory]
	[InlineData (10, 90)]
	[InlineData (355, 345)]
	[InlineData (0, 0)]
	public void AxesAndTouchTurnTheHelicopterWithinItsLimits (float pitch, float yaw) {
		Game.Start ("Level1");
		Transform heli = GameObject.Find ("Helicopter").transform;
		// The cases include yaw 345 and pitch 355 so turns wrap: yaw 345 reaches 355 after one
		// second and 5 after two.
		heli.eulerAngles = new Vector3 (pitch, yaw, 0);
		Engine.Run (5);
		Scenes.Command ("axis Horizontal 1");
		Engine.Run (1);
		// Precision 0 compares rounded to whole degrees. Touch stays off at 6 seconds and is on by
		// 8.
		Assert.Equal (yaw + 10, heli.eulerAngles.y, 0);
		Assert.False (PointTheTarget.enableTouch);
		Engine.Run (2);
		Assert.Equal ((yaw + 20) % 360, heli.eulerAngles.y, 1);
		Assert.True (PointTheTarget.enableTouch);
		Scenes.Command ("axis Horizontal 0");
		Scenes.Command ("touch 0 3");
		// The touch command raises the pitch by 2.5, so 355 becomes 357.5.
		Assert.Equal (pitch + 2.5f, heli.eulerAngles.x, 1);
	}

	[Fact]
	public void AimClickTogglesTheCrosshairOnlyOnceEnabled () {
		Game.Start ("Level1");
		GameObject crosshair = Game.Find<GameManager> ("GameManager").target;
		// Before 11 seconds the click does nothing. After that the crosshair starts shown, so two
		// clicks hide it and then show it.
		Scenes.Command ("click Aim");
		Assert.False (crosshair.activeSelf);
		Engine.Run (11);
		Scenes.Command ("click Aim");
		Assert.False (crosshair.activeSelf);
		Scenes.Command ("click Aim");
		Assert.True (crosshair.activeSelf);
	}

	[Fact]
	public void FireClickLaunchesAMissileOnlyOnceEnabledAndTheCountStopsAtZero () {
		Game.Start ("Level1");
		MissileLauncher launcher = Game.Find<MissileLauncher> ("MissileLauncher");
		Scenes.Command ("click Fire");
		Assert.Equal (20, launcher.missilesRemaining);
		Engine.Run (11);
		// One click takes the count from 20 to 18 and leaves one PlayerMissile, with the label
		// following.
		Scenes.Command ("click Fire");
		Assert.Equal (18, launcher.missilesRemaining);
		Assert.Equal ("18", launcher.missilesUI.text);
		Assert.Equal (1, Game.Named ("PlayerMissile"));
		Assert.Equal (1, Game.Logged ("sound fire"));
		// Whatever Launch takes, 17 more would reach zero or below, and both the count and the
		// label must read 0.
		launcher.Launch ();
		launcher.ChangeMissilesRemaining (-17);
		Assert.Equal (0, launcher.missilesRemaining);
		Assert.Equal ("0", launcher.missilesUI.text);
	}

	[Fact]
	public void WalkerHeadsForPosSentEveryFrame () {
		Game.Start ("Level1");
		GameObject walker = GameObject.Find ("Walker");
		Engine.Run (1);
		// In its first second the walker moves from the origin along the x = z diagonal.
		Assert.True (Game.Near (walker.transform.position.normalized, new Vector3 (1, 0, 1).normalized));
		walker.GetComponent<dumm> ().pos = new Vector3 (-5, 0, 0);
		// A new pos set mid-run must be reached exactly within 5 seconds.
		Engine.Run (5);
		Assert.Equal (new Vector3 (-5, 0, 0), walker.transform.position);
	}
}
