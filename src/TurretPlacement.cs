/*
 * Drives build-mode interaction: a scene click raycasts to a tile, stores it as the selected tile
 * p and opens the build menu for an empty tile or the upgrade menu for an occupied one. Buying
 * spawns a preview turret on p and shows a confirm window; Confirm then clones the preview into
 * the real turret or, for a sell, refunds and destroys it. The UI handlers all read p, so a tile
 * must be clicked before any menu, upgrade or confirm button is used. confirmBuyOrSell and
 * previewTurret carry the pending action between the prepare step and Confirm.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TurretPlacement : MonoBehaviour {

	/// <summary>
	/// Limits the click raycast in Update to these layers.
	/// </summary>
	public LayerMask mask;

	[Header("GUI")]
	public Sprite[] btn;
	public Canvas canvas;
	public Button buildModeButton; //0 = Build, 1 = Exit
	public GameObject buildTurretMenu;
	public GameObject upgradeTurretMenu;
	public GameObject upgradeTurretMenuUpgradesParent;
	public GameObject maxedOutText;
	public GameObject playButton;
	public GameObject noMoneyPrefab;
	

	[Header("Tiles and placement")]
	public GameObject allTilesContainer;
	public GameObject placeableTile;
	public Transform placeableTilesContainer;

	[Header("Confirm Window Stuff")]
	public GameObject confirmWindow;
	public Text confirmWindowText;
	public Image confirmWindowImage;
	public Text confirmWindowCostText;

	CameraController cam;
	Ray ray;
	RaycastHit hit;
	/// <summary>
	/// Selected tile; menu, upgrade and confirm handlers read its currentTurret.
	/// </summary>
	Placeable p;
	/// <summary>
	/// Tile from the previous click, used to reset its texture and hide its range indicator.
	/// </summary>
	Placeable lastP;
	Animator buildTurretMenuAnimator;
	Animator upgradeTurretMenuAnimator;
	public Animator playButtonAnimator;
	/// <summary>
	/// Unconfirmed turret shown during a buy until Confirm clones or discards it.
	/// </summary>
	GameObject previewTurret;
	Texture notSelectedTexture;
	Texture selectedTexture;
	/// <summary>
	/// False while the confirm window is for a buy, true for a sell.
	/// </summary>
	bool confirmBuyOrSell;
	/// <summary>
	/// Start toggles this once, so the scene begins with build mode off.
	/// </summary>
	public bool buildMode = true;

	void Start () {
		buildTurretMenuAnimator = buildTurretMenu.GetComponent<Animator> ();
		upgradeTurretMenuAnimator = upgradeTurretMenu.GetComponent<Animator> ();
		playButtonAnimator = playButton.GetComponent<Animator> ();
		cam = Camera.main.GetComponent<CameraController> ();
		notSelectedTexture = Resources.Load ("NotSelected") as Texture;
		selectedTexture = Resources.Load ("Selected") as Texture;
		confirmWindow.SetActive (false);
		// Lets touches drive the mouse-button and mouse-position checks in Update.
		Input.simulateMouseWithTouches = true;
		ToggleBuildMode ();
		cam.SetCameraToBuilModeState ();
		// The overlays are parented to the container that ToggleBuildMode has just hidden, so they
		// stay hidden until build mode is turned on.
		InstantiatePlaceableTiles ();
	}

	public void ToggleBuildMode() {
		buildMode = !buildMode;
		// 1 when entering build mode, 0 when leaving; picks the button sprite from btn.
		int sIndex = buildMode ? 1:0;
		buildModeButton.image.sprite = btn[sIndex];
		placeableTilesContainer.gameObject.SetActive (buildMode);
		playButtonAnimator.SetBool("BuildMode", buildMode);

		if(buildMode) {
			cam.SetCameraToBuilModeState();
		} else {
			// Leaving build mode closes both menus, since tile clicks are then ignored.
			OpenCloseBuildTurretMenu(false);
			OpenCloseUpgradeTurretMenu(false);
			cam.SetCameraToNormalState();
		}
	}

	/// <summary>
	/// Walks every active RectTransform under parent, the parent included, and sets interactable on
	/// those carrying a Button, so a closed menu takes no clicks.
	/// </summary>
	void DisableEnableButtons(GameObject parent, bool state) {
		RectTransform[] bts = parent.transform.GetComponentsInChildren<RectTransform> ();
		foreach(RectTransform rect in bts) {
			Button b = rect.GetComponent<Button> ();
			if(b != null)  b.interactable = state;
		}
	}

	public void CameraToBuildMode() {
		cam.SetCameraToBuilModeState ();
		OpenCloseBuildTurretMenu (false);
	}

	public void OpenCloseBuildTurretMenu(bool open) {
		DisableEnableButtons (buildTurretMenu, open);
		buildTurretMenuAnimator.SetBool ("BuildMode", open);
		// Buttons are first set from open, then narrowed by price when opening.
		if (open)
						ShowButtonsBasedOnMoney ();
	}

	/// <summary>
	/// Reads each build button's label as its price and enables the button only if money covers it;
	/// e.g. a label of 50 with 40 money disables it. int.Parse throws on a label that is not a
	/// whole number, so every labelled button here must show just its cost.
	/// </summary>
	void ShowButtonsBasedOnMoney() {
		int currentMoney = GameManager.instance.GetMoneyAmount ();
		Button[] bts = buildTurretMenu.GetComponentsInChildren<Button> ();
		foreach(Button b in bts) {
			Text t = b.GetComponentInChildren<Text>();
			if(t != null) {
				string tex = t.text;
				if(currentMoney < int.Parse(tex))
					b.interactable = false;
				else
					b.interactable = true;
			}
		}
	}

	public void OpenCloseUpgradeTurretMenu(bool open) {
		DisableEnableButtons (upgradeTurretMenu, open);
		upgradeTurretMenuAnimator.SetBool ("UpgradeMode", open);

		// Check upgrade stats and set buttons
		if (open) SetupUpgrades ();
		else {
			// Closing also returns the camera to the build view and hides the selected turret's
			// range indicator.
			cam.SetCameraToBuilModeState();
			// Deactivate Turret's Range Indicator
			if(p != null)
			if(p.currentTurret != null)
				p.currentTurret.ShowHideRangeIndicator(false);
		}
	}

	void SetupUpgrades() {
		maxedOutText.SetActive (false);
		// Needs at least three upgrade buttons and three tiers; button i shows tier i.
		int tier = p.currentTurret.currentTier;
		Button[] bts = upgradeTurretMenuUpgradesParent.GetComponentsInChildren<Button> ();

		//Set preview images
		for(int i=0;i<3;i++) {
			bts[i].image.sprite = p.currentTurret.turretTiers[i].turretImage;
			bts[i].interactable = false; // Make all buttons inactive first then activate them accordingly
		}

		// Write upgrade costs
		bts[1].GetComponentInChildren<Text>().text = p.currentTurret.turretTiers[1].cost.ToString();
		bts[2].GetComponentInChildren<Text>().text = p.currentTurret.turretTiers[2].cost.ToString();
		
		// Check the level the turret is at
		switch (tier) {
		case 0:
			bts [1].interactable = true;
			break;
		case 1:
			bts[2].interactable = true;
			break;
		case 2:
			maxedOutText.SetActive(true);
			break;
		}


	}

	/// <summary>
	/// toIndex only picks the price; LevelUp always advances one tier, which matches because
	/// SetupUpgrades enables just the next tier's button.
	/// </summary>
	public void LevelUpTurret(int toIndex) {
		int cost = p.currentTurret.turretTiers [toIndex].cost;
		if (GameManager.instance.GetMoneyAmount () >= cost) {
			p.currentTurret.LevelUp();

			// Fancy effects
			Instantiate(Resources.Load("Particles/Particle_UpgradeTurret"), p.transform.position, Quaternion.Euler(-90f,0f,0f));

			// Refreshes the buttons so the next tier, or the maxed text, shows.
			SetupUpgrades();
            GameManager.instance.LoseMoney(cost);
        }
        else
        {
            GameObject noMoney = Instantiate(noMoneyPrefab) as GameObject;
            // false keeps the prefab's local layout under the canvas instead of its world
            // position.
            noMoney.transform.SetParent(canvas.transform, false);
        }
	}

	void Update () {

		// Work input: either normal input with EventSystem for controls or if clicked on the scene and the EventSystem is not firing events
		if (buildMode && Input.GetMouseButtonDown (0) && !EventSystem.current.IsPointerOverGameObject() ) {
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit, 100, mask)) {

				// Raycast hit a tile: check if buildable
				if (hit.collider.CompareTag ("Placement")) {
					p = hit.collider.GetComponent<Placeable> ();
					// Any pending confirm or preview is dropped and both menus closed before the
					// new tile's menu opens.
					CloseConfirmWindow();
					Destroy(previewTurret);
					OpenCloseBuildTurretMenu (false);
					OpenCloseUpgradeTurretMenu (false);
					SelectTile (p);

					 // The previous turret's range is hidden only when a different tile is
					 // clicked.
					 if(p != lastP && lastP != null)
					 if (lastP.currentTurret != null)
						lastP.currentTurret.ShowHideRangeIndicator(false);

					if(p.currentTurret != null)
						p.currentTurret.ShowHideRangeIndicator(true);

					// An empty tile opens the build menu, an occupied one the upgrade menu.
					if (p.isEmpty)
						OpenCloseBuildTurretMenu (true);
					else if (!p.isEmpty) {
						OpenCloseUpgradeTurretMenu(true);
					} 
					lastP = p;

				} else {
					// Hit something other than a placement tile: close menus and unhighlight the
					// last tile.
					OpenCloseBuildTurretMenu (false);
					OpenCloseUpgradeTurretMenu (false);
					if (lastP != null)
						lastP.renderer.material.SetTexture ("_MainTex", notSelectedTexture);
				}
			}
		} 
	}

	void ShowConfirmWindow(int state) {
		// Depending on position of the selected tile, will show the confirm window on the other side of the screen: if tile is on left of map show window to right
		if (p.transform.position.x < GameManager.instance.gameBoardSize.x / 2)
			confirmWindow.transform.position = new Vector2 (Screen.width / 2 + (Screen.width / 4), Screen.height / 2);
		else
			confirmWindow.transform.position = new Vector2 (Screen.width / 2 - (Screen.width / 4), Screen.height / 2);

		// Enable window as this function is not active by default
		confirmWindow.SetActive (true);

		// Depending on turret being built or deleted,
		if (state == 0) {
			// State 0 is a buy, 1 a sell; both show the current tier of p.currentTurret, which
			// during a buy is the preview.
			confirmWindowText.text = "BUY?";
			confirmWindowImage.sprite = p.currentTurret.turretTiers[p.currentTurret.currentTier].turretImage;
			confirmWindowCostText.text = p.currentTurret.turretTiers[p.currentTurret.currentTier].cost.ToString();
		} else if (state == 1) {
			confirmWindowText.text = "SELL?";
			confirmWindowImage.sprite = p.currentTurret.turretTiers[p.currentTurret.currentTier].turretImage;
			confirmWindowCostText.text = "for "+p.currentTurret.turretTiers[p.currentTurret.currentTier].sellCost.ToString()+"?";
		}

		// Stays locked until CloseConfirmWindow, so build mode can't be left mid-confirmation.
		buildModeButton.interactable = false;
	}

	void CloseConfirmWindow() {
		confirmWindow.SetActive (false);
		buildModeButton.interactable = true;
	}

	public void PrepareTurretForBuy(int index) {
		confirmBuyOrSell = false;
		OpenCloseBuildTurretMenu (false);
		// Loads the prefab named Turret_0 plus index, e.g. index 2 gives Turret_02.
		previewTurret = Instantiate (Resources.Load ("Turret_0" + index.ToString ())
		                             , p.transform.position, Quaternion.identity) as GameObject;
		// isEmpty stays true, so a cancelled buy leaves the tile buildable.
		p.currentTurret = previewTurret.GetComponent<Turret> (); //Igual que con SetTurret pero sin cambiar .isEmpty
		p.currentTurret.ShowHideRangeIndicator (true);
		ShowConfirmWindow (0);

		// Fancy effects
		Instantiate (Resources.Load ("Particles/Particle_BuildTurret"), p.transform.position, Quaternion.Euler (-90f, 0f, 0f));
		CameraShaker.shaker.Shake (0.3f, 0.5f);

	}

	public void Confirm(bool confirm) {
		if (confirm) {
			if(!confirmBuyOrSell) {
				int cCost = p.currentTurret.turretTiers[p.currentTurret.currentTier].cost;
				if(GameManager.instance.GetMoneyAmount() >= cCost)
					GameManager.instance.LoseMoney(cCost);
				
				//	Instantiate turret to replace the placeable tile
				GameObject finalTurret = Instantiate (previewTurret) as GameObject;
				p.SetTurret (finalTurret);

				//	Destroy the preview (game object, the variable is the same)
				Destroy (previewTurret);
				OpenCloseUpgradeTurretMenu(true);
			} else {
				// Selling refunds the current tier's sellCost, then destroys the turret and
				// reopens the build menu for the now empty tile.
				int cSellCost = p.currentTurret.turretTiers[p.currentTurret.currentTier].sellCost;
				GameManager.instance.AddMoney(cSellCost);
				// More fancy effects
				Instantiate (Resources.Load ("Particles/Particle_DestroyTurret"), p.transform.position, Quaternion.Euler (-90f, 0f, 0f));
				CameraShaker.shaker.Shake (0.3f, 0.4f);
				//	Destroy turret on the tile
				p.DestroyTurret();
				OpenCloseUpgradeTurretMenu(false);
				OpenCloseBuildTurretMenu(true);
			}
		} else {
			if(!confirmBuyOrSell)  {
				// Destroy takes effect at frame end, so the preview's range indicator can still be
				// hidden on the next line.
				Destroy(previewTurret);
				p.currentTurret.ShowHideRangeIndicator(false);
				OpenCloseUpgradeTurretMenu(false);
				OpenCloseBuildTurretMenu(true);
			}else {
				// Cancelling a sell returns to the upgrade menu.
				OpenCloseUpgradeTurretMenu(true);
			}
		}
		// Every path closes the window and unlocks the build-mode button.
		CloseConfirmWindow ();
	}

	public void PrepareTurretForDestroy() {
		// Makes Confirm take the sell branch.
		confirmBuyOrSell = true;
		OpenCloseBuildTurretMenu (false);
		OpenCloseUpgradeTurretMenu (false);
		ShowConfirmWindow (1);
		confirmWindow.SetActive (true);
	}

	void SelectTile(Placeable tile) {
		// Zooms on p, which Update sets to the same tile before calling.
		cam.SetCameraToZoomedState (p.transform); // Trigger camera transition to see the selected tile closer
		if(lastP != null)
			lastP.renderer.material.SetTexture("_MainTex",notSelectedTexture); // Deselect previous tile (first and before nulling) if any
		tile.renderer.material.SetTexture ("_MainTex",selectedTexture); // Select tile


	}

	void OnDrawGizmos() {
		Gizmos.color = Color.blue;
		// GetComponentInChildren returns the container's own Transform and enumerating a Transform
		// yields its direct children, so only immediate children tagged Placement get a sphere.
		foreach (Transform t in allTilesContainer.GetComponentInChildren<Transform>()) {
			if(t.tag == "Placement")
				Gizmos.DrawSphere(t.position,0.3f);
		}
	}

	// An extra tile is placed atop each tile with the class Placeable to show the effect of placing turrets
	void InstantiatePlaceableTiles() {
		// Unlike OnDrawGizmos, this searches every descendant of the container.
		foreach(Transform t in allTilesContainer.GetComponentsInChildren<Transform>()) {
			if(t.CompareTag("Placement")) {
				// The overlay sits 0.1 units up, turned 90 degrees on x to lie flat; parenting it
				// to placeableTilesContainer lets ToggleBuildMode show or hide all overlays at
				// once.
				GameObject newT = Instantiate(placeableTile, t.position+Vector3.up*0.1f, Quaternion.Euler(90f,0,0)) as GameObject;
				newT.transform.parent = placeableTilesContainer;
			}
		}
	}



}
