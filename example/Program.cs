/*
 * Does Unity's part: builds the scene, then plays the frames that each input line asks for (see the README).
 */
using System;
using System.Linq;
using UnityEngine;

// Reads lines until standard input ends. On each line the first token is a frame count, tokens
// named like a KeyCode are held keys, L and R press the mouse buttons, and an x,y token sets the
// cursor. After those frames, one status line reports the time, the player, the mana bar, the live
// skeletons, the morso healths, the camera and the live projectile and explosion counts. Game
// assembles the scene from plain GameObjects and component fields.
Game.Build();
var player = GameObject.Find("Player").GetComponent<playerControls>();
string line;
while ((line = Console.ReadLine()) != null) {
	var held = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (held.Length == 0) continue;
	// Keys are rebuilt from every line, so a key not named again is released; names must match
	// exactly, so a lowercase w holds nothing.
	Input.keys = Enum.GetValues<KeyCode>().Where(k => held.Contains(k.ToString())).ToHashSet();
	// Input.held still holds the last frame's buttons, so a new press counts as GetMouseButtonDown
	// only in the first frame of this run.
	Input.mouse = new[] { held.Contains("L"), held.Contains("R") };
	var at = held.FirstOrDefault(h => h.Contains(','))?.Split(',');
	if (at != null) Input.mousePosition = new(float.Parse(at[0]), float.Parse(at[1]), 0);
	// A first token that is not an integer makes int.Parse throw and ends the program; a zero or
	// negative count plays nothing but still prints.
	for (int i = int.Parse(held[0]); i > 0; i--) Scene.Frame();
	Console.WriteLine($"t={Time.time:0.00} player={player.transform.position}{(player ? "" : " dead")} mana={player.mana:0.#} bar={player.manabar.sizeDelta}"
		+ $" skeletons={GameObject.Find("SkeletonContainer").transform.childCount} morsos=[{string.Join(" ", Game.healths())}]"
		+ $" camera={Camera.main.transform.position} projectiles={Game.count("Projectile")} explosions={Game.count("Explosion")}");
}

public static class Game {
	/// <summary>
	/// Templates made here never enter Scene.objects, so they get no Start or Update, and Find and
	/// count miss them; Instantiate copies them into the scene.
	/// </summary>
	static Transform blank(string name) => new GameObject(name, prefab: true).transform;
	public static int count(string name) => Scene.objects.Count(g => g.name == name);

	public static float[] healths() {
		var morsos = GameObject.Find("MorsoContainer").transform;
		return Enumerable.Range(0, morsos.childCount).Select(i => morsos.GetChild(i).GetComponent<morsoBehaviour>().health).ToArray();
	}

	public static void Build() {
		Scene.Clear();
		var morsos = new GameObject("MorsoContainer").transform;
		foreach (var x in new[] { 4f, 6f, 12f }) {
			var morso = new GameObject("Morso", "Enemy");
			morso.AddComponent<Collider>();
			morso.AddComponent<morsoBehaviour>();
			morso.transform.position = new(x, .5f, 6);
			morso.transform.parent = morsos;
		}
		new GameObject("SkeletonContainer");
		var skeleton = new GameObject("Skeleton", "Minion", true);
		skeleton.AddComponent<Collider>();
		skeleton.AddComponent<healthScript>();
		skeleton.AddComponent<weaponCollision>();
		var player = new GameObject("Player", "Player");
		player.transform.position = new(0, .5f, 0);
		player.AddComponent<Rigidbody>();
		player.AddComponent<AudioSource>();
		player.AddComponent<Collider>();
		player.AddComponent<healthScript>();
		var controls = player.AddComponent<playerControls>();
		controls.speed = 500;
		controls.skeleton = skeleton.transform;
		controls._summonParticles = blank("SummonParticles");
		controls.explosion = blank("Explosion");
		controls.summon = new() { name = "summon" };
		controls.bomb = new() { name = "bomb" };
		controls.manabar = new GameObject("Manabar").AddComponent<RectTransform>();
		// Scene runs scripts in creation order, so the camera updates after the player in each
		// frame; Camera.main finds it by the MainCamera tag.
		var camera = new GameObject("Main Camera", "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<smoothFollow>().target = player.transform;
		camera.transform.position = new(0, 10, -5);
		var projectile = new GameObject("Projectile", "Untagged", true);
		projectile.AddComponent<Collider>();
		projectile.AddComponent<projectileMoving>().explosion = blank("Explosion");
		var weapon = projectile.AddComponent<weaponCollision>();
		weapon.isEnemy = weapon.isNormalProjectile = true;
		var shooter = new GameObject("Shooter");
		shooter.AddComponent<shooting>().projectile = projectile.transform;
		shooter.transform.position = new(2.5f, .5f, -6);
		shooter.transform.rotation = Quaternion.Euler(new(0, 40, 0));
		var spawner = new GameObject("Spawner").AddComponent<spawnExplosion>();
		spawner.explosion1 = blank("Explosion");
		spawner.explosion2 = blank("Explosion");
	}
}
