/*
 * One short test a job, each through the example's scene and the stand-in's frame loop.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	readonly StringWriter output = new();
	readonly playerControls player;
	readonly Transform morsos, skeletons, shot;

	public GameTests() {
		// Console is captured so the tests can read the sound lines printed by PlayOneShot;
		// Console and Scene are static, so parallel runs are off.
		System.Console.SetOut(output);
		Game.Build();
		player = GameObject.Find("Player").GetComponent<playerControls>();
		morsos = GameObject.Find("MorsoContainer").transform;
		skeletons = GameObject.Find("SkeletonContainer").transform;
		shot = GameObject.Find("Shooter").GetComponent<shooting>().projectile;
	}

	static void play(int frames) {
		while (frames-- > 0) Scene.Frame();
	}
	static void near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < .01f);
	static Transform put(Transform prefab, Vector3 at) => Object.Instantiate(prefab, at, Quaternion.identity);
	static void remove(string name) => Object.Destroy(GameObject.Find(name));

	[Theory]
	[InlineData(KeyCode.W, -1, 0)]
	[InlineData(KeyCode.S, 1, 0)]
	[InlineData(KeyCode.A, 0, -1)]
	[InlineData(KeyCode.D, 0, 1)]
	public void KeysPushThePlayerAndTurnIt(KeyCode key, int x, int z) {
		Input.keys.Add(key);
		play(60);
		// 59 × 500 × 0.02 × 0.02 gives 11.8 along the key's axis, with W pushing toward −x, and
		// the player must turn to face that axis.
		near(new Vector3(x, 0, z) * (59 * 500 * .02f * .02f), player.GetComponent<Rigidbody>().velocity);
		near(new(x, 0, z), player.transform.forward);
	}

	[Fact]
	public void ManaRegeneratesUpToItsStartAndSizesTheBar() {
		play(1);
		player.mana = 40;
		// From 40, 50 frames (one second) must give 55 mana and a bar of 165 by 20, its width
		// three times the mana.
		play(50);
		Assert.Equal(55, player.mana, 2);
		Assert.Equal(165, player.manabar.sizeDelta.x, 2);
		Assert.Equal(20, player.manabar.sizeDelta.y);
		play(200);
		Assert.Equal(100, player.mana);
	}

	[Fact]
	public void HoldingLeftSummonsUnderTheCursorEveryCooldownUpToTheCap() {
		Camera.main.transform.position = new(0, 5, 0);
		// With the camera at (0, 5, 0), the cursor 100 pixels left of and below (400, 300) maps to
		// x = z = −2, where the first skeleton must appear.
		Input.mousePosition = new(300, 200, 0);
		Input.mouse[0] = true;
		play(16);
		near(new(-2, .5f, -2), skeletons.GetChild(0).position);
		Assert.Contains("sound summon 0.4", output.ToString());
		Assert.Equal(1, count("SummonParticles"));
		play(17);
		Assert.Equal(2, skeletons.childCount);
		play(300);
		Assert.Equal(15, skeletons.childCount);
	}

	[Fact]
	public void RightClickAboveTheCostPaysOnceAndBlastsMorsosNearSkeletons() {
		// Regeneration is off, so mana changes only by casting; releasing the button a frame later
		// makes each round a fresh press.
		player.manaRegen = 0;
		play(1);
		foreach (var mana in new[] { 50, 51, 60 }) {
			if (mana < 60) put(player.skeleton, new(3, .5f, 8.5f)).parent = skeletons;
			player.mana = mana;
			Input.mouse[1] = true;
			play(1);
			Input.mouse[1] = false;
			play(1);
		}
		Assert.Equal(10, player.mana);
		Assert.Equal(0, skeletons.childCount);
		Assert.Equal(2, count("Explosion"));
		Assert.Equal(new[] { 2f, 10, 10 }, healths());
		Assert.Single(output.ToString().Split('\n'), l => l.StartsWith("sound bomb"));
	}

	[Fact]
	public void ProjectileFliesForwardThenExplodesOnceAndGoes() {
		remove("Shooter");
		remove("Spawner");
		// Yaw 90 turns forward to +x, so 50 frames (one second) must carry it from x = 20 to 22.
		var flying = Object.Instantiate(shot, new(20, .5f, 20), Quaternion.Euler(new(0, 90, 0)));
		var killed = put(shot, new(-20, .5f, -20));
		play(50);
		near(new(22, .5f, 20), flying.position);
		killed.GetComponent<projectileMoving>().killThis();
		Assert.False(killed);
		// It must live 250 frames in all and be gone on the 251st; with Shooter and Spawner
		// removed, both explosions come from these two projectiles.
		play(200);
		Assert.True(flying);
		play(1);
		Assert.False(flying);
		Assert.Equal(2, count("Explosion"));
	}

	[Fact]
	public void ShooterFiresFannedVolleysEverySpeedSeconds() {
		GameObject.Find("Shooter").GetComponent<shooting>().startingDir = 10;
		float[] yaws() => Scene.objects.Where(g => g.name == "Projectile").Select(g => g.transform.rotation.eulerAngles.y).ToArray();
		play(10);
		Assert.Single(yaws());
		play(40);
		// A startingDir of 10 fans the volley into yaws 10, −10 and −30.
		Assert.Equal(new[] { 10f, -10, -30 }, yaws());
		play(1);
		Assert.Equal(10, yaws()[3]);
	}

	[Fact]
	public void CameraClosesSmoothPowerOfTheGapAndStaysOnceThePlayerDies() {
		play(1);
		near(new(0, 8.1f, -4), Camera.main.transform.position);
		// Default health is 10, so this destroys the player, and the camera must not move
		// afterward.
		player.GetComponent<healthScript>().substractHealth(10, null);
		play(5);
		near(new(0, 8.1f, -4), Camera.main.transform.position);
	}

	[Fact]
	public void SpawnerSetsOffBothExplosionsEveryTwoSeconds() {
		remove("Shooter");
		play(100);
		// 100 frames at 0.02 s make two seconds, so both explosions must appear on frame 101 and
		// again 100 frames later.
		Assert.Equal(0, count("Explosion"));
		play(1);
		Assert.Equal(2, count("Explosion"));
		play(100);
		Assert.Equal(4, count("Explosion"));
	}

	[Fact]
	public void WeaponsHurtOnlyTheOtherSide() {
		remove("Shooter");
		var morso = morsos.GetChild(0);
		morso.GetComponent<morsoBehaviour>().health = 2;
		// Two skeletons share the weakened morso's spot, one stands far off, and the player is at
		// the origin; the shots sit on the far skeleton, the player and the second morso.
		var friends = new[] { put(player.skeleton, morso.position), put(player.skeleton, morso.position), put(player.skeleton, new(-10, .5f, -10)), player.transform };
		var shots = new[] { put(shot, friends[2].position), put(shot, Vector3.zero), put(shot, morsos.GetChild(1).position) };
		play(1);
		// The weakened morso is gone, enemy shots cost the far skeleton and the player 1 each and
		// vanish, and the shot on a morso harms nothing and stays.
		Assert.Equal(new[] { 10f, 10 }, healths());
		Assert.Equal(new[] { 10f, 10, 9, 9 }, friends.Select(f => f.GetComponent<healthScript>().health));
		Assert.Equal(new[] { false, false, true }, shots.Select(s => (bool)s));
	}
}
