using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one global state.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Game {

	// A new run in the level asked for, with the game's static state as at launch.
	public static void Start (string level) {
		Engine.Reset ();
		Health.gameover = GameManager.paused = help.helpison = MainMenuManager.quitmenuisvisible = false;
		AdsManager.bannerShown = PointTheTarget.enableTouch = EnemyLauncher.anim_playing = false;
		MainMenuManager.admobdisplayed = SoundOn.isOn = true;
		Engine.levels["Empty"] = () => { };
		Scenes.Register ();
		if (level != "MainMenu") {
			Application.LoadLevel (level);
			Engine.Frame ();
		}
		// The scene's scripts start.
		Engine.Frame ();
	}

	public static T Find<T> (string name) where T : class { return GameObject.Find (name).GetComponent<T> (); }

	public static int Named (string name) { return GameObject.FindGameObjectsWithTag ("Untagged").Count (o => o.name == name); }

	public static int Logged (string line) { return Engine.log.Count (l => l == line); }

	// Level1's prefabs as the level wires them: tent, tank, artillery, player missile, enemy
	// missile, shell; then an empty level.
	public static GameObject[] Prefabs () {
		Start ("Level1");
		GameObject[] units = Find<groundobject> ("GroundSpawner").GroundObjects;
		GameObject rockets = units[0].transform.FindChild ("RocketLauncher").GetComponent<RocketLauncher> ().missile;
		GameObject shell = units[1].transform.FindChild ("Turret").FindChild ("TankLauncher").GetComponent<TankFire> ().missile;
		GameObject missile = Find<MissileLauncher> ("MissileLauncher").missile;
		Application.LoadLevel ("Empty");
		Engine.Frame ();
		return new[] { units[0], units[1], units[2], missile, rockets, shell };
	}

	public static GameObject Spawn (GameObject prefab, Vector3 at) { return (GameObject)Object.Instantiate (prefab, at, Quaternion.identity); }

	// Something to hit: an Enemy with Health and a collider, or a Player with Health and a
	// Player-tagged child collider.
	public static GameObject Target (string tag, Vector3 at) {
		GameObject target = new GameObject ("Target") { tag = tag }, body = tag == "Player" ? new GameObject ("Body") { tag = tag } : target;
		target.AddComponent<Health> ();
		target.AddComponent<Vibration> ();
		body.transform.parent = target == body ? null : target.transform;
		target.transform.position = at;
		body.AddComponent<SphereCollider> ().radius = 4;
		return target;
	}

	public static bool Near (Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-3f; }
}
