// The engine's part, and no more: builds the two scenes in code with the game's classes and the
// stand-ins from stubs/, registers them for Application.LoadLevel, starts in MainMenu and runs
// frames as the commands on standard input ask. Art and sounds are blank placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	// What each button of the current scene is wired to.
	public static Dictionary<string, Action> clicks = new Dictionary<string, Action> ();

	/// <summary>
	/// Reads commands until standard input ends or Application.Quit sets Engine.quit. Register runs
	/// first so that a scene exists before any command.
	/// </summary>
	public static void Main () {
		Register ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			Command (line);
		}
	}

	public static void Register () {
		Engine.levels["MainMenu"] = MainMenu;
		Engine.levels["Level1"] = Level1;
		Application.LoadLevel ("MainMenu");
		// LoadLevel only records the name. This frame's end clears the scene and runs MainMenu, so
		// without it a first status would find no menu camera and fail. The frame also moves
		// Time.time on by one step of 1/60 s.
		Engine.Frame ();
	}

	public static void Command (string line) {
		// Runs of spaces are dropped, so an empty line has no word[0]; its
		// IndexOutOfRangeException ends in the usage line below.
		string[] word = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// Parsed in the invariant culture, so 0.5 is read with a decimal point whatever the
		// machine's locale.
		float Number (int i) { return float.Parse (word[i], CultureInfo.InvariantCulture); }
		try {
			switch (word[0]) {
			case "wait":
				// Runs Math.Round(seconds / Step) frames, so wait 0.5 gives 30 frames; it stops
				// early once quit is set.
				Engine.Run (Number (1));
				break;
			case "key":
				// Escape is the only KeyCode. The key counts as down only during the frame run
				// next, because every frame ends by clearing pressed keys.
				Input.PressKey (Enum.Parse<KeyCode> (word[1]));
				Engine.Frame ();
				break;
			case "axis":
				// No frame runs here; the value is held until changed and is first read by the
				// next wait.
				Input.axes[word[1]] = Number (2);
				break;
			case "touch":
				// One Moved touch at the centre of the fixed 800 by 480 screen, with DX, DY as its
				// movement; it lasts only this frame.
				Input.touches.Add (new Touch { phase = TouchPhase.Moved, position = new Vector2 (400, 240), deltaPosition = new Vector2 (Number (1), Number (2)) });
				Engine.Frame ();
				break;
			case "click":
				// Calls the wired action at once without running a frame, so anything it starts
				// shows at the next wait. An unknown name throws KeyNotFoundException into the
				// usage line.
				clicks[word[1]] ();
				break;
			case "status":
				Status ();
				break;
			default:
				throw new FormatException ();
			}
		} catch (Exception e) {
			// Any exception lands here: unknown commands or keys, bad numbers, and exceptions from
			// game scripts during a frame, which leave that frame unfinished. Main's loop then
			// reads the next line.
			Console.WriteLine (e.Message + " commands: wait SECONDS, key NAME, axis NAME VALUE, touch DX DY, click NAME, status");
		}
	}

	static void Status () {
		// Find returns only active scene objects, so in MainMenu heli is null and the menu
		// camera's rotation is printed instead.
		GameObject heli = GameObject.Find ("Helicopter"), menuCamera = GameObject.Find ("MenuCamera");
		string where = heli ? string.Format ("helicopter at {0} rotation {1} health {2} missiles {3}", heli.transform.position, heli.transform.eulerAngles,
			heli.GetComponent<Health> ().health, heli.transform.FindChild ("MissileLauncher").GetComponent<MissileLauncher> ().missilesRemaining)
			: "menu camera rotation " + menuCamera.transform.eulerAngles;
		Console.WriteLine ("{0,7:F2}  status: {1}, volume {2}", Time.time, where, AudioListener.volume);
	}

	static GameObject Make (string name, GameObject parent, Vector3 localPosition) {
		GameObject g = new GameObject (name);
		// The parent is set first so that the local position and rotation set next are measured
		// from it; a null parent gives a root object.
		g.transform.parent = parent?.transform;
		g.transform.localPosition = localPosition;
		g.transform.localRotation = Quaternion.identity;
		return g;
	}

	static GameObject Hidden (string name) {
		GameObject g = new GameObject (name);
		// Going from active to inactive prints a hidden line through Engine.Log while the scene is
		// built.
		g.SetActive (false);
		return g;
	}

	public static void MainMenu () {
		// clicks is static and outlives scene loads, since Clear only kills objects. Each builder
		// empties it before wiring its own buttons.
		clicks.Clear ();
		MainMenuManager manager = new GameObject ("MainMenuManager").AddComponent<MainMenuManager> ();
		manager.MainMenu = new GameObject ("MainMenu");
		manager.quitMenu = Hidden ("QuitMenu");
		manager.controlsPanel = Hidden ("ControlsPanel").AddComponent<Image> ();
		manager.loadingPanel = Hidden ("LoadingPanel").AddComponent<Image> ();
		manager.fadePanel = Hidden ("FadePanel").AddComponent<Image> ();
		manager.fadePanel.color = new Color (0, 0, 0, 0);
		manager.fadeSpeed = 3;
		manager.help_dial = new GameObject ("HelpDialog").AddComponent<Animator> ();
		manager.menu_dial = manager.MainMenu.AddComponent<Animator> ();
		help helpButton = new GameObject ("HelpButton").AddComponent<help> ();
		helpButton.help_dial = manager.help_dial;
		helpButton.menu_dial = manager.menu_dial;
		SoundOn soundButton = new GameObject ("SoundButton").AddComponent<SoundOn> ();
		menuDummy sway = new GameObject ("MenuCamera").AddComponent<menuDummy> ();
		sway.Angle = new Vector3 (2, 10, 0);
		sway.speed = 1;
		clicks["Play"] = manager.Play;
		clicks["Controls"] = manager.Controls;
		clicks["Quit"] = manager.Quit;
		clicks["Help"] = helpButton.Help;
		clicks["Sound"] = soundButton.Sound;
	}

	public static void Level1 () {
		clicks.Clear ();
		GameObject game = new GameObject ("GameManager");
		game.AddComponent<AudioSource> ();
		GameManager manager = game.AddComponent<GameManager> ();
		manager.CountMax = 3;
		manager.countdownText = new GameObject ("Countdown").AddComponent<UILabel> ();
		manager.tick = new AudioClip ("tick");
		manager.tun = new AudioClip ("tun");
		manager.pauseMenu = Hidden ("PauseMenu");
		manager.HUD = new GameObject ("HUD");
		manager.pause = new GameObject ("PauseButton");
		manager.dashboard = new GameObject ("Dashboard");
		manager.target = new GameObject ("Crosshair");
		manager.setTarget = Hidden ("SetTargetPrompt");
		manager.fireMissiles = Hidden ("FireMissilesPrompt");

		// The player controller flies along +x; the helicopter starts pitched 10 down.
		GameObject controller = new GameObject ("PlayerController");
		// Yaw 90 turns forward (0, 0, 1) into (1, 0, 0). LevelProgression then moves the
		// controller, with the helicopter under it, 10 units a second along +x.
		controller.transform.rotation = Quaternion.Euler (0, 90, 0);
		controller.AddComponent<LevelProgression> ().speed = 10;
		GameObject heli = Make ("Helicopter", controller, new Vector3 (0, 30, 0));
		heli.tag = "Player";
		heli.transform.localRotation = Quaternion.Euler (10, 0, 0);
		PlayerNavigation navigation = heli.AddComponent<PlayerNavigation> ();
		navigation.MaximumRotation = 8;
		navigation.MaximumRotation2 = 20;
		heli.AddComponent<Health> ().health = 100;
		heli.AddComponent<Vibration> ();
		GameObject body = Make ("HelicopterBody", heli, Vector3.zero);
		body.tag = "Player";
		body.AddComponent<SphereCollider> ().radius = 3;
		GameObject rotor = Make ("Rotor", heli, new Vector3 (0, 2, 0));
		rotor.AddComponent<AudioSource> ().clip = new AudioClip ("rotor");
		rotor.AddComponent<rotaterooter> ();
		// Engine.Prefab takes the explosion out of the scene list, so it gets no frames and no tag
		// search finds it; both missiles and the shell share it.
		GameObject explosion = Engine.Prefab (new GameObject ("Explosion"));
		GameObject launcherObject = Make ("MissileLauncher", heli, new Vector3 (0, -1, 6));
		launcherObject.AddComponent<AudioSource> ();
		MissileLauncher launcher = launcherObject.AddComponent<MissileLauncher> ();
		launcher.missilesRemaining = 20;
		launcher.fireSound = new AudioClip ("fire");
		launcher.missilesUI = new GameObject ("MissilesLabel").AddComponent<UILabel> ();
		launcher.missile = Missile ("PlayerMissile", "Enemy", 60, 100, explosion);
		manager.playercontroller = controller;
		manager.fan = rotor;
		manager.heli = heli;
		manager.mButton = new GameObject ("AimButton");
		manager.mButton.AddComponent<On_Click> ().target = manager.target;
		manager.fButton = new GameObject ("FireButton");
		manager.fButton.AddComponent<FireClick> ().launcher = launcher;
		// OnClick is private on On_Click and FireClick, so the buttons are reached through
		// SendMessage. Its reflection finds non-public methods and also reaches disabled scripts,
		// which check enabled themselves.
		clicks["Aim"] = () => manager.mButton.SendMessage ("OnClick");
		clicks["Fire"] = () => manager.fButton.SendMessage ("OnClick");

		// Enemy prefabs, with launchers and muzzles outside their own unit's collider.
		GameObject enemyMissile = Missile ("EnemyMissile", "Player", 25, 3, explosion);
		GameObject muzzle = Engine.Prefab (new GameObject ("MuzzleFlash"));
		GameObject shell = Engine.Prefab (new GameObject ("Shell"));
		shell.AddComponent<Rigidbody> ();
		shell.AddComponent<SphereCollider> ();
		canonfire shot = shell.AddComponent<canonfire> ();
		shot.damage = 3;
		shot.life = 5;
		shot.force = 150;
		shot.explosion = explosion;

		GameObject tent = Unit ("RocketTent");
		tent.AddComponent<TentLauncher> ();
		// A launcher height of 8 against the unit's radius of 5 plus a missile's 0.2 gives 8 >
		// 5.2, so a missile starting here does not overlap its own unit. The tank's and
		// artillery's launchers are at least 8 out as well.
		GameObject rockets = Make ("RocketLauncher", tent, new Vector3 (0, 8, 0));
		rockets.AddComponent<AudioSource> ();
		RocketLauncher rocketLauncher = rockets.AddComponent<RocketLauncher> ();
		rocketLauncher.missile = enemyMissile;
		rocketLauncher.fireFrequency = 4;
		rocketLauncher.fireSound = new AudioClip ("rocket");

		GameObject tank = Unit ("Tank");
		tank.AddComponent<TankScript> ();
		GameObject turret = Make ("Turret", tank, new Vector3 (0, 3, 0));
		turret.AddComponent<Turrent> ();
		TankFire tankFire = Make ("TankLauncher", turret, new Vector3 (0, 0, 8)).AddComponent<TankFire> ();
		tankFire.missile = shell;
		tankFire.fireFrequency = 4;
		tankFire.muzzleEffect = muzzle;

		GameObject artillery = Unit ("Artillery");
		artillery.AddComponent<ArtilleryFire> ().ROF = 2;
		GameObject barrel = Make ("barrel", artillery, new Vector3 (0, 0, 8));
		barrel.AddComponent<Animator> ();
		EnemyLauncher enemyLauncher = barrel.AddComponent<EnemyLauncher> ();
		enemyLauncher.missile = enemyMissile;
		enemyLauncher.fireFrequency = 5;
		enemyLauncher.muzzleeffect = muzzle;
		barrel.AddComponent<playrecoil> ();

		// Engine.Prefab pulls each unit and its children out of the scene before they ever get a
		// frame, so the templates never start. The copies stand ahead on the route; the controller
		// reaches x = 250 after 250 / 10 = 25 s.
		UnityEngine.Object.Instantiate (Engine.Prefab (tent), new Vector3 (250, 0, 0), Quaternion.identity);
		UnityEngine.Object.Instantiate (Engine.Prefab (tank), new Vector3 (300, 0, 30), Quaternion.identity);
		UnityEngine.Object.Instantiate (Engine.Prefab (artillery), new Vector3 (330, 0, -30), Quaternion.identity);

		groundobject spawner = new GameObject ("GroundSpawner").AddComponent<groundobject> ();
		// The spawner is given the three removed templates, not the copies placed above.
		spawner.GroundObjects = new[] { tent, tank, artillery };
		spawner.RateOfSpawning = 6;
		for (int i = 0; i < 12; i++) {
			// i = 0 gives (450, 0, 40), i = 1 gives (510, 0, -40), and so on up to (1110, 0, -40)
			// for i = 11: points 60 apart on alternating sides, beyond the placed units.
			Make ("Point", null, new Vector3 (450 + 60 * i, 0, i % 2 == 0 ? 40 : -40)).tag = "point";
		}
		GameObject walker = new GameObject ("Walker");
		// The agent moves only after SetDestination is called on it, and Engine's physics step
		// then moves it each frame.
		walker.AddComponent<NavMeshAgent> ();
		walker.AddComponent<dumm> ().pos = new Vector3 (20, 0, 20);
	}

	static GameObject Unit (string name) {
		GameObject unit = new GameObject (name);
		unit.tag = "Enemy";
		unit.AddComponent<Health> ().health = 100;
		unit.AddComponent<SphereCollider> ().radius = 5;
		return unit;
	}

	static GameObject Missile (string name, string seekTag, float speed, float damage, GameObject explosion) {
		// The missile is built straight into a prefab, so the template never flies; only copies
		// made by Instantiate enter the scene.
		GameObject missile = Engine.Prefab (new GameObject (name));
		missile.AddComponent<SphereCollider> ().radius = 0.2f;
		HomingMissile homing = missile.AddComponent<HomingMissile> ();
		homing.seekTag = seekTag;
		homing.seekTargets = true;
		homing.speed = speed;
		homing.damage = damage;
		homing.explosion = explosion;
		return missile;
	}
}
