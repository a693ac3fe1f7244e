/*
 * Helpers that let tests play the example host's scenes frame by frame, at a fixed step of Dt.
 * Load resets the host's input flags and runs the two frames a scene needs to load and start.
 * Clicks, builds and spawns then act on that scene. Tests run one at a time because they share the
 * host's static state and the console.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example host's scenes as a player would.
static class Game {

	public const float Dt = 0.05f;

	public static void Load(int scene) {
		Scenes.Setup ();
		// The host is static and outlives scenes, so input left over from an earlier test is
		// cleared here.
		Host.quit = Host.mouseButton = Host.pointerOverUI = false;
		Application.LoadLevel (scene);
		Frames (2 * Dt);
	}

	// The level scene, started, with its turret placement.
	public static TurretPlacement Level() {
		Load (1);
		return Find<TurretPlacement> ();
	}

	public static void Frames(float seconds) {
		// The small margin keeps float drift in t from adding an extra step, so Frames(0.1f) steps
		// exactly twice.
		for (float t = 0f; t < seconds - 1e-4f; t += Dt) Host.Step (Dt);
	}

	public static T Find<T>() where T : Component {
		return Host.Find<T> (c => true);
	}

	public static int Count<T>() where T : Component {
		int n = 0;
		// The predicate never accepts, so n counts each component that Find offers.
		Host.Find<T> (c => { n++; return false; });
		return n;
	}

	public static void Click(Vector3 world) {
		Input.mousePosition = Camera.main.WorldToScreenPoint (world);
		// The button is held for one frame and released in the next, so the press begins in
		// exactly one frame.
		Host.mouseButton = true;
		Host.Step (Dt);
		Host.mouseButton = false;
		Host.Step (Dt);
	}

	public static string Logged(Action run) {
		TextWriter was = Console.Out;
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		// Console.Out is restored even if run throws, and because Debug.Log writes to the console,
		// its lines are captured.
		try { run (); } finally { Console.SetOut (was); }
		return log.ToString ();
	}

	// Opens build mode, clicks the tile and lets the camera settle.
	public static Placeable Select(TurretPlacement tp, int tile) {
		if (!tp.buildMode) tp.ToggleBuildMode ();
		Frames (1f);
		Placeable p = tp.allTilesContainer.GetComponentsInChildren<Placeable> ()[tile];
		Click (p.transform.position);
		Frames (1f);
		return p;
	}

	public static Placeable Build(TurretPlacement tp, int tile, int type) {
		Placeable p = Select (tp, tile);
		tp.PrepareTurretForBuy (type);
		tp.Confirm (true);
		Frames (Dt);
		return p;
	}

	// A virus of the level's spawner, put on the path at a waypoint.
	public static Virus Spawn(int id, Vector3 position, int waypoint) {
		VirusSpawner spawner = GameManager.instance.GetComponent<VirusSpawner> ();
		GameObject g = UnityEngine.Object.Instantiate (spawner.viruses[id], position, Quaternion.identity) as GameObject;
		g.GetComponent<PathFollower> ().currentWaypoint = waypoint;
		spawner.activeViruses.Add (g);
		return g.GetComponent<Virus> ();
	}
}
