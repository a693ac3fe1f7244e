using UnityEngine;
using Xunit;

// Turrets on tile 0, at (2, 0, 4), with slow viruses on the path at z = 2.
public class TurretTests {

	static Virus Slow(float x, float speed) {
		Virus v = Game.Spawn (3, new Vector3 (x, 0f, 2f), 2);
		v.speed = speed;
		return v;
	}

	[Fact]
	public void CapacitorHitsTheFirstVirusInRangeEveryCooldown() {
		Game.Build (Game.Level (), 0, 0);
		Virus first = Slow (2f, 0.2f), second = Slow (1f, 0.2f);
		Game.Frames (Game.Dt);
		Assert.Equal (45f, first.healthBar.value);
		Assert.Equal (50f, second.healthBar.value);
		Game.Frames (0.6f);
		Assert.Equal (40f, first.healthBar.value);
		Assert.Equal (50f, second.healthBar.value);

		// Switched off and on again, it takes up the viruses in range and attacks again
		GameObject capacitor = Game.Find<Capacitor> ().gameObject;
		capacitor.SetActive (false);
		Game.Frames (Game.Dt);
		capacitor.SetActive (true);
		Game.Frames (0.6f);
		Assert.True (first.healthBar.value < 40f);
	}

	[Fact]
	public void InductorMissileDamagesTheFirstVirusAndShakesTheCamera() {
		Game.Build (Game.Level (), 0, 1);
		Game.Frames (0.5f);
		Vector3 rest = Camera.main.transform.position;
		Virus v = Slow (2f, 0.2f);
		Slow (1f, 0.2f);
		Game.Frames (Game.Dt);
		Assert.Equal (1, Game.Count<Missile> ());
		for (int i = 0; i < 40 && Game.Count<Missile> () > 0; i++) Game.Frames (Game.Dt);
		Assert.Equal (40f, v.healthBar.value);
		Assert.NotEqual (rest, Camera.main.transform.position);
		Game.Frames (0.5f);
		Assert.True (Vector3.Distance (rest, Camera.main.transform.position) < 0.001f);
	}

	[Fact]
	public void ResistorSlowsVirusesInRangeAndMultipliesTheirDamage() {
		Game.Build (Game.Level (), 0, 2);
		Virus v = Slow (2f, 2f);
		Game.Frames (Game.Dt);
		Assert.Equal (1f, v.GetSpeed ());
		Assert.Equal (v.infectColor, v.healthBarFill.color);
		v.TakeDamage (10);
		Assert.Equal (35f, v.healthBar.value);

		// The resistor going off, or the virus leaving its range, ends the slow and the bonus damage
		GameObject resistor = Game.Find<Resistor> ().gameObject;
		resistor.SetActive (false);
		Assert.Equal (2f, v.GetSpeed ());
		v.TakeDamage (10);
		Assert.Equal (25f, v.healthBar.value);
		Game.Frames (Game.Dt);
		resistor.SetActive (true);
		Game.Frames (Game.Dt);
		Assert.Equal (1f, v.GetSpeed ());
		v.transform.position = new Vector3 (20f, 0f, 2f);
		Game.Frames (Game.Dt);
		Assert.Equal (2f, v.GetSpeed ());
	}

	[Fact]
	public void ThermalTrapStunsTheNextVirusNotStunnedAndPays() {
		TurretPlacement tp = Game.Level ();
		Virus stunned = Slow (1f, 0f), target = Slow (3.5f, 0f);
		Game.Frames (Game.Dt);
		stunned.Stun (100f);
		Game.Build (tp, 0, 3);
		int money = GameManager.instance.money;
		// The first throw comes as the stunned virus enters, before the other: it throws nothing
		Game.Frames (3f);
		Assert.True (target.stunned);
		Assert.Equal (0f, target.GetSpeed ());
		Assert.Equal (money + 1, GameManager.instance.money);
	}
}
