/*
 * Tests turret placement in the level through the TurretPlacement returned by Game.Level: entering
 * build mode, selecting a tile, which zooms the camera and opens the build menu, buying or
 * cancelling through the confirm window, upgrading tier by tier, and selling. Money is read and
 * set on the GameManager singleton, so each purchase's cost shows up as a change in its amount.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlacementTests {

	[Fact]
	public void BuildModeShowsTilesAndAClickedTileOpensTheBuildMenu() {
		TurretPlacement tp = Game.Level ();
		// Set before build mode opens, so that the buttons' affordability is worked out from 120.
		GameManager.instance.money = 120;
		tp.ToggleBuildMode ();
		Assert.True (tp.placeableTilesContainer.gameObject.activeSelf);
		// While build mode is on, the toggle button shows the second sprite.
		Assert.Same (tp.btn[1], tp.buildModeButton.image.sprite);

		Placeable p = Game.Select (tp, 1);
		Assert.Equal ("Selected", p.renderer.material.GetTexture ("_MainTex").name);
		CameraController cam = Camera.main.GetComponent<CameraController> ();
		Assert.Equal (CameraState.ZoomedMode, cam.state);
		// The zoomed camera sits at the tile's position plus zoomOffset, within 0.01 units.
		Assert.True (Vector3.Distance (p.transform.position + cam.zoomOffset, cam.transform.position) < 0.01f);
		Assert.True (tp.buildTurretMenu.GetComponent<Animator> ().GetBool ("BuildMode"));
		// 120 money: the 100 turret can be paid for, the 150 one can't
		Button[] bts = tp.buildTurretMenu.GetComponentsInChildren<Button> ();
		Assert.True (bts[0].interactable);
		Assert.False (bts[1].interactable);

		// Clicking another tile deselects the first one, whose texture goes back to NotSelected.
		Game.Click (tp.allTilesContainer.GetComponentsInChildren<Placeable> ()[2].transform.position);
		Assert.Equal ("NotSelected", p.renderer.material.GetTexture ("_MainTex").name);
		tp.ToggleBuildMode ();
		Assert.False (tp.placeableTilesContainer.gameObject.activeSelf);
		Assert.Equal (CameraState.NormalMode, cam.state);
	}

	[Fact]
	public void BuyConfirmSpendsAndPlacesCancelRemovesThePreview() {
		TurretPlacement tp = Game.Level ();
		Placeable p = Game.Select (tp, 0);
		tp.PrepareTurretForBuy (0);
		Assert.Equal ("BUY?", tp.confirmWindowText.text);
		Assert.Equal ("100", tp.confirmWindowCostText.text);
		tp.Confirm (true);
		Game.Frames (Game.Dt);
		// Money is checked one frame after Confirm, once the purchase of the turret priced at 100
		// has gone through.
		Assert.Equal (200, GameManager.instance.GetMoneyAmount ());
		Assert.False (p.isEmpty);
		Assert.True (p.currentTurret != null);
		Assert.Equal (1, Game.Count<Capacitor> ());

		p = Game.Select (tp, 1);
		tp.PrepareTurretForBuy (1);
		// Cancelling must leave the tile empty, leave the money unchanged and leave no Inductor in
		// the scene.
		tp.Confirm (false);
		Game.Frames (Game.Dt);
		Assert.True (p.isEmpty);
		Assert.Equal (200, GameManager.instance.GetMoneyAmount ());
		Assert.Equal (0, Game.Count<Inductor> ());
	}

	[Fact]
	public void UpgradesChargeEachTierUntilMaxedOutAndNeedTheMoney() {
		TurretPlacement tp = Game.Level ();
		GameManager.instance.money = 600;
		Placeable p = Game.Build (tp, 0, 0);
		Button[] bts = tp.upgradeTurretMenuUpgradesParent.GetComponentsInChildren<Button> ();
		Assert.True (bts[1].interactable);
		tp.LevelUpTurret (1);
		// Each upgrade is paid for: 600 drops to 300 after tier 1, then to 0 after tier 2.
		Assert.Equal (300, GameManager.instance.money);
		Assert.Equal (1, p.currentTurret.currentTier);
		Assert.True (p.currentTurret.turretTiers[1].turretModel.activeSelf);
		// A tier that has been bought is no longer offered, and only the next tier's button stays
		// usable.
		Assert.False (bts[1].interactable);
		Assert.True (bts[2].interactable);
		tp.LevelUpTurret (2);
		Assert.Equal (0, GameManager.instance.money);
		Assert.Equal (2, p.currentTurret.currentTier);
		// Tier 2 is the last one, so the maxed-out text is shown.
		Assert.True (tp.maxedOutText.activeSelf);

		GameManager.instance.money = 100;
		p = Game.Build (tp, 1, 0);
		// With only 100 left the upgrade is refused: the tier stays 0 and a "Not enough money"
		// text appears on the canvas.
		tp.LevelUpTurret (1);
		Assert.Equal (0, p.currentTurret.currentTier);
		Assert.Contains (tp.canvas.GetComponentsInChildren<Text> (), t => t.text == "Not enough money");
	}

	[Fact]
	public void SellRefundsTheCurrentTiersSellCostAndEmptiesTheTile() {
		TurretPlacement tp = Game.Level ();
		Placeable p = Game.Build (tp, 0, 0);
		tp.LevelUpTurret (1);
		Turret turret = p.currentTurret;
		int money = GameManager.instance.money;
		tp.PrepareTurretForDestroy ();
		Assert.Equal ("SELL?", tp.confirmWindowText.text);
		// The refund is the sell cost of the turret's current tier, here tier 1, and it is added
		// to the money when the sale is confirmed.
		Assert.Equal ("for 100?", tp.confirmWindowCostText.text);
		tp.Confirm (true);
		Game.Frames (Game.Dt);
		Assert.Equal (money + 100, GameManager.instance.money);
		Assert.True (p.isEmpty);
		// Compared with == null, which is true once the turret has been destroyed, because a
		// destroyed object equals null.
		Assert.True (turret == null);
		// An emptied tile brings back the build menu.
		Assert.True (tp.buildTurretMenu.GetComponent<Animator> ().GetBool ("BuildMode"));
	}
}
