/*
 * Drives the combat and spawner scripts frame by frame. Each test begins with Game.Prefabs or
 * Game.Start, which reset the engine and the game's static flags. It then places units and targets
 * and advances time with Engine.Run or Engine.Frame. Finally it checks health, transforms, object
 * counts by name and lines in Engine.log. Removal is asserted through UnityEngine.Object's bool
 * conversion, which turns false once an object is destroyed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests {

	/// <summary>
	/// Indices into the array Game.Prefabs returns, in the same order.
	/// </summary>
	const int Tent = 0, Tank = 1, Artillery = 2, PlayerMissile = 3, EnemyMissile = 4, Shell = 5;

	[Fact]
	public void MissileTurnsTowardATargetAheadAndDamagesItsHealth () {
		GameObject[] prefab = Game.Prefabs ();
		// 15 to the side and 100 ahead of a missile spawned facing +z, so the target lies ahead
		// but off its heading.
		GameObject enemy = Game.Target ("Enemy", new Vector3 (15, 0, 100));
		enemy.GetComponent<Health> ().health = 150;
		Game.Spawn (prefab[PlayerMissile], Vector3.zero);
		Engine.Run (2);
		// 150 down to 50: the test expects one hit to take 100 health.
		Assert.Equal (50, enemy.GetComponent<Health> ().health);
		// The missile is gone and one explosion remains, so the hit both removes the missile and
		// leaves the effect.
		Assert.Equal (0, Game.Named ("PlayerMissile"));
		Assert.Equal (1, Game.Named ("Explosion"));
	}

	[Fact]
	public void MissileKeepsItsHeadingWhenNoTargetIsInItsCone () {
		GameObject[] prefab = Game.Prefabs ();
		// One target is behind the missile and one is far to the side, both outside the cone ahead
		// of its +z heading.
		Game.Target ("Enemy", new Vector3 (10, 0, -100));
		Game.Target ("Enemy", new Vector3 (100, 0, 30));
		GameObject missile = Game.Spawn (prefab[PlayerMissile], Vector3.zero);
		Engine.Run (1);
		// Identity rotation points the missile along +z, so a forward z above 0.99 means it has
		// barely turned.
		Assert.True (missile.transform.forward.z > 0.99f);
	}

	[Fact]
	public void MissilesExplodeAtTheEndOfTheirLifeAndPlayerSeekersGoAt10AndAHalfSeconds () {
		GameObject[] prefab = Game.Prefabs ();
		Game.Spawn (prefab[PlayerMissile], Vector3.zero);
		// The enemy missile's lifetime is pushed to 100, so its removal between 10.5 and 10.7
		// seconds cannot come from that field.
		Game.Spawn (prefab[EnemyMissile], new Vector3 (100, 0, 0)).GetComponent<HomingMissile> ().lifetime = 100;
		Engine.Run (9.9f);
		Assert.Equal (1, Game.Named ("PlayerMissile"));
		// At 10.1 seconds the player missile is gone and has left one explosion.
		Engine.Run (0.2f);
		Assert.Equal (0, Game.Named ("PlayerMissile"));
		Assert.Equal (1, Game.Named ("Explosion"));
		Engine.Run (0.4f);
		// At 10.5 seconds the enemy missile still exists; by 10.7 it is gone.
		Assert.Equal (1, Game.Named ("EnemyMissile"));
		Engine.Run (0.2f);
		Assert.Equal (0, Game.Named ("EnemyMissile"));
	}

	[Fact]
	public void HealthAtZeroDestroysAnEnemyButEndsThePlayersGame () {
		Game.Start ("Level1");
		Health enemy = GameObject.FindGameObjectWithTag ("Enemy").GetComponent<Health> ();
		// 99 damage leaves the enemy alive and one more point removes it; the frame after each
		// change lets it take effect.
		enemy.ChangeHealth (-99);
		Engine.Frame ();
		Assert.True (enemy);
		enemy.ChangeHealth (-1);
		Engine.Frame ();
		Assert.False (enemy);
		Health player = Game.Find<Health> ("Helicopter");
		player.ChangeHealth (-100);
		Engine.Frame ();
		// At zero the player is not destroyed; the static gameover flag is raised instead, and the
		// test checks both.
		Assert.True (Health.gameover && player);
	}

	[Fact]
	public void AHitOnThePlayerColliderDamagesItsParentVibratesAndShakes () {
		GameObject[] prefab = Game.Prefabs ();
		// The Player target carries Health on the parent and its collider on a Player-tagged
		// child, so the hit must be passed up to the parent.
		GameObject player = Game.Target ("Player", new Vector3 (0, 0, 20));
		Game.Spawn (prefab[EnemyMissile], Vector3.zero);
		Engine.Run (0.8f);
		// 97 health and one vibrate line after 0.8 seconds mean a single hit landed.
		Assert.Equal (97, player.GetComponent<Health> ().health);
		Assert.Equal (1, Game.Logged ("vibrate"));
		// The shake moves the player off its spot, and 0.5 seconds later it must be back exactly
		// where it was.
		Assert.NotEqual (new Vector3 (0, 0, 20), player.transform.position);
		Engine.Run (0.5f);
		Assert.Equal (new Vector3 (0, 0, 20), player.transform.position);
	}

	[Fact]
	public void ShellFliesAtThePlayerAndExplodesOnTheHitOrAtTheEndOfItsLife () {
		GameObject[] prefab = Game.Prefabs ();
		// Up and ahead of the shell, which must reach it within a second.
		GameObject player = Game.Target ("Player", new Vector3 (0, 50, 50));
		GameObject shell = Game.Spawn (prefab[Shell], Vector3.zero);
		Engine.Run (1);
		Assert.False (shell);
		Assert.Equal (97, player.GetComponent<Health> ().health);
		Assert.Equal (1, Game.Logged ("vibrate"));
		Assert.Equal (1, Game.Named ("Explosion"));
		// Moved 2000 away so the shell cannot reach it and must end by its own lifetime, between
		// 4.9 and 5.1 seconds after spawning.
		player.transform.position = new Vector3 (0, 0, 2000);
		shell = Game.Spawn (prefab[Shell], Vector3.zero);
		Engine.Run (4.9f);
		Assert.True (shell);
		Engine.Run (0.2f);
		Assert.False (shell);
		// The first explosion is still counted alongside the second.
		Assert.Equal (2, Game.Named ("Explosion"));
	}

	[Fact]
	public void ArtilleryRisesFacesThePlayerAndFiresItsBarrel () {
		GameObject[] prefab = Game.Prefabs ();
		Game.Target ("Player", new Vector3 (0, 10, 0));
		GameObject unit = Game.Spawn (prefab[Artillery], new Vector3 (200, 0, 0));
		// 10.1 seconds lets the artillery rise to height 10, turn toward the player along -x and
		// fire twice.
		Engine.Run (10.1f);
		Assert.Equal (10, unit.transform.position.y);
		Assert.True (Game.Near (unit.transform.forward, new Vector3 (-1, 0, 0)));
		Assert.Equal (2, Game.Named ("EnemyMissile"));
		Assert.Equal (2, Game.Named ("MuzzleFlash"));
		Animator animator = unit.transform.FindChild ("barrel").GetComponent<Animator> ();
		// After firing, firetrigger is set, but Gun_Missile waits until the static anim_playing
		// flag is true and one frame runs.
		Assert.True (animator.GetBool ("firetrigger") && !animator.GetBool ("Gun_Missile"));
		EnemyLauncher.anim_playing = true;
		Engine.Frame ();
		Assert.True (animator.GetBool ("Gun_Missile"));
	}

	[Fact]
	public void TentFacesThePlayerOnTheGroundAndItsLauncherAimsAndFires () {
		GameObject[] prefab = Game.Prefabs ();
		Vector3 player = new Vector3 (0, 50, 0);
		Game.Target ("Player", player);
		GameObject tent = Game.Spawn (prefab[Tent], new Vector3 (200, 0, 0));
		Transform launcher = tent.transform.FindChild ("RocketLauncher");
		// A clip named rocket makes each shot log "sound rocket", so Logged counts launches.
		launcher.GetComponent<RocketLauncher> ().fireSound = new AudioClip ("rocket");
		Engine.Run (8.1f);
		Assert.True (Game.Near (tent.transform.forward, new Vector3 (-1, 0, 0)));
		// The launcher aims straight at the player above the ground, while the tent itself turns
		// only toward -x in the horizontal plane.
		Assert.True (Game.Near (launcher.forward, (player - launcher.position).normalized));
		Assert.Equal (2, Game.Named ("EnemyMissile"));
		Assert.Equal (2, Game.Logged ("sound rocket"));
	}

	[Fact]
	public void TankTurretFacesThePlayerAndFiresShellsWithAMuzzleEffect () {
		GameObject[] prefab = Game.Prefabs ();
		Vector3 player = new Vector3 (0, 30, 0);
		Game.Target ("Player", player);
		GameObject tank = Game.Spawn (prefab[Tank], new Vector3 (200, 0, 0));
		Engine.Run (8.1f);
		Transform turret = tank.transform.FindChild ("Turret");
		Assert.True (Game.Near (turret.forward, (player - turret.position).normalized));
		// Two shells in 8.1 seconds, each with its own muzzle flash.
		Assert.Equal (2, Game.Logged ("spawned Shell"));
		Assert.Equal (2, Game.Named ("MuzzleFlash"));
	}

	// Each unit fires strictly inside its range and is removed strictly inside 80, or on touching
	// an Enemy, measured where its script measures (the tank fires from its turret, 3 up; the
	// artillery rises 10).
	[Theory]
	[InlineData (Tent, 100)]
	[InlineData (Tank, 120)]
	[InlineData (Artillery, 120)]
	public void UnitsFireStrictlyInsideTheirRangeAndAreRemovedInside80OrOnTouchingAnEnemy (int kind, float low) {
		GameObject[] prefab = Game.Prefabs ();
		Transform player = new GameObject ("Player") { tag = "Player" }.transform;
		GameObject unit = Game.Spawn (prefab[kind], new Vector3 (0, kind == Artillery ? -10 : 0, 0));
		// For Tent, low is 100. At 320 and 100, the boundaries, it must not fire. At 319.9 and
		// 100.1 it fires once in each 5.1-second step. At 80 it fires nothing yet keeps the unit,
		// and at 79.9 the unit is removed.
		float[] distance = { 320, 319.9f, low, low + 0.1f, 80, 79.9f };
		for (int i = 0; i < distance.Length; i++) {
			// The tank's player is raised to 3 only for the four firing steps; for the removal
			// steps it sits at height 0.
			player.position = new Vector3 (-distance[i], kind == Tank && i < 4 ? 3 : 0, 0);
			// Clearing the log makes each step's count its own.
			Engine.log.Clear ();
			Engine.Run (5.1f);
			// Only indices 1 and 3 are inside the range, so only they expect a shot.
			Assert.Equal (i == 1 || i == 3 ? 1 : 0, Game.Logged (kind == Tank ? "spawned Shell" : "spawned EnemyMissile"));
			// The unit survives every step before the last one, at 79.9.
			Assert.Equal (i < 5, (bool)unit);
		}
		// Placed 500 up, beyond every range from the player, so only the Enemy touch can remove
		// it.
		unit = Game.Spawn (prefab[kind], new Vector3 (0, 500, 0));
		// The frame lets the new unit start before the Enemy appears on top of it.
		Engine.Frame ();
		Game.Target ("Enemy", unit.transform.position);
		Engine.Frame ();
		Assert.False (unit);
	}

	[Fact]
	public void GroundSpawnerSpawnsFromEightSecondsAtPointsNeverTwiceAtTheSameInARow () {
		Game.Start ("Empty");
		// Twelve distinct points along x, so a spawn position identifies its point.
		Vector3[] points = Enumerable.Range (0, 12).Select (i => new Vector3 (i, 0, 0)).ToArray ();
		foreach (Vector3 point in points) {
			new GameObject ("Point") { tag = "point" }.transform.position = point;
		}
		groundobject spawner = new GameObject ("Spawner").AddComponent<groundobject> ();
		// A single tagged crate prefab lets every spawn be found and counted by tag.
		spawner.GroundObjects = new[] { Engine.Prefab (new GameObject ("Crate") { tag = "Crate" }) };
		spawner.RateOfSpawning = 0.1f;
		Engine.Run (7.9f);
		// Nothing is spawned before eight seconds.
		Assert.Empty (GameObject.FindGameObjectsWithTag ("Crate"));
		Engine.Run (10);
		Vector3[] spawned = GameObject.FindGameObjectsWithTag ("Crate").Select (c => c.transform.position).ToArray ();
		// Between 60 and 101 crates are expected over the following 9.9 seconds.
		Assert.InRange (spawned.Length, 60, 101);
		Assert.All (spawned, p => Assert.Contains (p, points));
		// The index overload pairs each element after the first with the one before it: spawned[1]
		// is compared with spawned[0], so no point repeats back to back.
		Assert.All (spawned.Skip (1), (p, i) => Assert.NotEqual (spawned[i], p));
	}

	[Fact]
	public void EachGenerateMethodPlacesItsPickupAtTheSpawner () {
		Game.Start ("Empty");
		BonusSpawner spawner = new GameObject ("BonusSpawner").AddComponent<BonusSpawner> ();
		spawner.transform.position = new Vector3 (1, 2, 3);
		spawner.transform.rotation = Quaternion.Euler (0, 45, 0);
		// Four tagged prefabs, one per bonus field, in the order the Generate methods are called
		// below.
		GameObject[] pickup = new[] { "Health", "Weapon", "Shield", "Missiles" }.Select (n => Engine.Prefab (new GameObject (n) { tag = "Bonus" })).ToArray ();
		(spawner.HealthBonus, spawner.WeaponBonus, spawner.ShieldBonus, spawner.missiles) = (pickup[0], pickup[1], pickup[2], pickup[3]);
		spawner.GenerateHealthBonus ();
		spawner.GenerateWeaponBonus ();
		spawner.GenerateShieldBonus ();
		spawner.GenerateMissileBonus ();
		GameObject[] made = GameObject.FindGameObjectsWithTag ("Bonus");
		// The found bonuses must come back in generation order, with their prefabs' names.
		Assert.Equal (pickup.Select (p => p.name), made.Select (m => m.name));
		// Each bonus sits at the spawner and faces where the spawner's 45-degree yaw points.
		Assert.All (made, m => Assert.True (m.transform.position == spawner.transform.position && Game.Near (m.transform.forward, spawner.transform.forward)));
	}
}
