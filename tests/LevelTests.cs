/*
 * Drives the level scene (index 1) end to end: each test loads it fresh, works through the
 * GameManager singleton and the VirusSpawner on the same object, runs frames and checks waves,
 * virus movement, damage to the hdd, kill rewards, pooling, camera panning and the scenery
 * scripts. The kill test reads the kill count from PlayerPrefs first, because these prefs are kept
 * in memory and outlive scene loads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests {

	/// <summary>
	/// Looked up on every call, so after a Game.Load it returns the spawner of the newly loaded
	/// scene rather than a stale one.
	/// </summary>
	static VirusSpawner Spawner() {
		return GameManager.instance.GetComponent<VirusSpawner> ();
	}

	[Fact]
	public void WavesSpawnVirusesThatWalkHurtTheHddAndEndTheGame() {
		Game.Load (1);
		GameManager gm = GameManager.instance;
		gm.TurnOnPlayMode ();
		// Single also asserts that exactly one virus is active right after play mode turns on for
		// the first wave.
		GameObject v = Spawner ().activeViruses.Single ();
		Vector3 start = v.transform.position;
		Game.Frames (1f);
		Assert.True (Vector3.Distance (start, v.transform.position) > 1f);
		// A second call while the wave is still running must not start another wave, so
		// currentWave stays 1.
		gm.TurnOnPlayMode ();
		Assert.Equal (1, Spawner ().currentWave);

		// After this long the single virus has reached the end; once the wave is over the text
		// mirrors the new health and play mode is off again.
		Game.Frames (20f);
		Assert.Equal (90, gm.hddHealth);
		Assert.Equal ("90", gm.hddHealthText.text);
		Assert.False (gm.playMode);

		// With only 10 health left, wave 2 is expected to end the game; the test detects this by
		// the main menu's singleton existing.
		gm.hddHealth = 10;
		gm.TurnOnPlayMode ();
		Assert.Equal (2, Spawner ().currentWave);
		Game.Frames (20f);
		Assert.True (MainMenuManager.instance != null);
	}

	[Fact]
	public void KillsPayAndCountDeadVirusesArePooledAndTrojansSplit() {
		Game.Load (1);
		GameManager gm = GameManager.instance;
		// Read before the kill so that the asserts compare against deltas, whatever earlier tests
		// left in PlayerPrefs.
		int kills = PlayerPrefs.GetInt ("VirusesKilled"), money = gm.money;
		gm.TurnOnPlayMode ();
		Game.Frames (Game.Dt);
		Virus v = Spawner ().activeViruses[0].GetComponent<Virus> ();
		v.TakeDamage (1000);
		// A hit during the death animation kills no second time
		v.TakeDamage (1000);
		Assert.Equal (money + v.moneyPerKill, gm.money);
		Assert.Equal (kills + 1, PlayerPrefs.GetInt ("VirusesKilled"));
		Game.Frames (1f);
		Assert.False (v.gameObject.activeSelf);
		// Index 0 of availableViruses is the pool that the dead virus must be returned to.
		Assert.Contains (v.gameObject, Spawner ().availableViruses[0]);
		Assert.False (gm.playMode);

		Virus trojan = Game.Spawn (4, new Vector3 (5f, 0f, 2f), 2);
		Game.Frames (Game.Dt);
		trojan.TakeDamage (1000);
		// Killing the trojan leaves three viruses with id 1 and two with id 0 active.
		Assert.Equal (3, Spawner ().activeViruses.Count (g => g.GetComponent<Virus> ().id == 1));
		Assert.Equal (2, Spawner ().activeViruses.Count (g => g.GetComponent<Virus> ().id == 0));
		// The pooled virus came back at full health
		Assert.True (v.gameObject.activeSelf);
		v.TakeDamage (1);
		// One point of damage leaves the bar at one below its maximum, which proves health was
		// reset when the object came back from the pool.
		Assert.Equal (v.healthBar.maxValue - 1, v.healthBar.value);
	}

	[Fact]
	public void AVirusAtTheEndDoesDamageScaledByItsHealthLeft() {
		Game.Load (1);
		Virus v = Game.Spawn (0, new Vector3 (1f, 0f, 6f), 4);
		Game.Frames (Game.Dt);
		// The virus is damaged before it reaches the end, and the hdd loss asserted below depends
		// on the health it has left.
		v.TakeDamage (10);
		Game.Frames (1f);
		Assert.Equal (95, GameManager.instance.hddHealth);
	}

	[Fact]
	public void WavesGrowInSetsAndVirusesPerSet() {
		Game.Load (1);
		Spawner ().currentWave = 8;
		GameManager.instance.TurnOnPlayMode ();
		// The set count is exact, while virusesPerSet is only bounded to 7–9 inclusive.
		Assert.Equal (3, Spawner ().wave.numberOfSets);
		Assert.InRange (Spawner ().wave.virusesPerSet, 7, 9);
	}

	[Fact]
	public void CameraDragPansButNotFromAPressOverUI() {
		Game.Load (1);
		Game.Frames (1f);
		Transform cam = Camera.main.transform;
		Vector3 start = cam.position;
		// The drag moves the pointer to the right, and the camera must end up more than 0.5 units
		// further left, against the pointer's motion.
		Drag ();
		Assert.True (cam.position.x < start.x - 0.5f);

		start = cam.position;
		// A drag that starts while the pointer is over UI must leave the camera exactly where it
		// was.
		Host.pointerOverUI = true;
		Drag ();
		Assert.Equal (start, cam.position);
	}

	static void Drag() {
		// 960, 540 is the centre of the stub's fixed 1920 by 1080 screen.
		Input.mousePosition = new Vector3 (960f, 540f);
		Host.mouseButton = true;
		Game.Frames (Game.Dt);
		Input.mousePosition = new Vector3 (1260f, 540f);
		// The press lasts one frame at the start point and two more frames after moving 300 pixels
		// right; the stub reports a button-down only in its first held frame, so the later frames
		// count as a drag.
		Game.Frames (2 * Game.Dt);
		Host.mouseButton = false;
		Game.Frames (Game.Dt);
	}

	[Fact]
	public void FpsCounterWritesTheFramesPerSecond() {
		Game.Load (1);
		Game.Frames (1f);
		// 20 frames a second
		Assert.InRange (float.Parse (Game.Find<FPSCounter> ().fpsText.text, System.Globalization.CultureInfo.InvariantCulture), 16f, 21f);
	}

	[Fact]
	public void SceneryRotatesScrollsAndPicksATexture() {
		Game.Load (1);
		Game.Frames (1f);
		Assert.NotEqual (Quaternion.identity, Game.Find<Rotator> ().transform.rotation);
		Assert.True (Game.Find<TextureScroller> ().renderer.material.GetTextureOffset ("_MainTex").x > 0f);
		// The chosen texture must be one of three names, PCPartsTexture0, 1 or 2.
		Assert.Matches ("^PCPartsTexture[012]$", Game.Find<TextureLoader> ().rend.sharedMaterials[0].GetTexture ("_MainTex").name);
	}
}
