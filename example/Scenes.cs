// The example host's scenes, built in code from the classes in src/ (scenes are not written as
// files): 0 the main menu, 1 a level, and what Resources.Load is asked for. Art is blank.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public static class Scenes {

	public const int TileLayer = 8;

	public static void Setup() {
		if (Host.scenes.Count > 0) return;
		Host.scenes.Add (Menu);
		Host.scenes.Add (Level);
		foreach (string t in new[] { "NotSelected", "Selected", "PCPartsTexture0", "PCPartsTexture1", "PCPartsTexture2" })
			Host.resources[t] = new Texture { name = t };
		foreach (string p in new[] { "Particle_BuildTurret", "Particle_UpgradeTurret", "Particle_DestroyTurret" })
			Host.resources["Particles/" + p] = Host.Prefab (new GameObject (p));
		Host.resources["Turret_00"] = CapacitorPrefab ();
		Host.resources["Turret_01"] = InductorPrefab ();
		Host.resources["Turret_02"] = ResistorPrefab ();
		Host.resources["Turret_03"] = ThermalPrefab ();
	}

	static GameObject Make(string name, Transform parent, Vector3 position) {
		GameObject g = new GameObject (name);
		g.transform.position = position;
		g.transform.parent = parent;
		return g;
	}

	static GameObject Ui(string name, Transform parent) {
		GameObject g = new GameObject (name, typeof(RectTransform));
		g.transform.parent = parent;
		return g;
	}

	static Text Label(string name, Transform parent, string text) {
		Text t = Ui (name, parent).AddComponent<Text> ();
		t.text = text;
		return t;
	}

	static Button Btn(string name, Transform parent, string label) {
		GameObject g = Ui (name, parent);
		g.AddComponent<Image> ();
		if (label != null) Label ("Text", g.transform, label);
		return g.AddComponent<Button> ();
	}

	static T Panel<T>(string name, Transform parent) where T : Component, new() {
		return Ui (name, parent).AddComponent<T> ();
	}

	static void MainCamera(Vector3 position, Vector3 angles) {
		GameObject g = Make ("Main Camera", null, position);
		g.tag = "MainCamera";
		g.transform.rotation = Quaternion.Euler (angles.x, angles.y, angles.z);
		g.AddComponent<Camera> ();
	}

	static void Menu() {
		MainCamera (new Vector3 (0f, 2f, -10f), new Vector3 ());
		new GameObject ("EventSystem").AddComponent<EventSystem> ();
		MainMenuManager m = new GameObject ("MainMenuManager").AddComponent<MainMenuManager> ();
		m.appID = "com.example.viruses";
		m.moreGamesLink = "https://example.com/more-games";
		m.menuCanvas = Ui ("MenuCanvas", null);
		m.menuCanvas.AddComponent<Canvas> ();
		m.menuCanvas.AddComponent<Animator> ();
		m.menuCanvas2 = Ui ("MenuCanvas2", null);
		m.menuCanvas2.AddComponent<Canvas> ();
		m.arrowTrans = (RectTransform)Ui ("Arrow", m.menuCanvas2.transform).transform;
		m.fadeObject = Panel<Animator> ("Fade", null).gameObject;
		m.fadeTime = 1f;
		m.mainMenuPanel = Ui ("MainMenuPanel", m.menuCanvas.transform);
		foreach (string b in new[] { "Play", "Options", "About", "Leaderboard", "MoreGames", "Rate", "Exit" })
			Btn (b, m.mainMenuPanel.transform, b);
		m.optionsPanel = Ui ("OptionsPanel", m.menuCanvas.transform);
		m.aboutPanel = Ui ("AboutPanel", m.menuCanvas.transform);
		m.virusKillCounter = Label ("VirusKillCounter", m.menuCanvas.transform, "");
		DisplayHighscores board = Panel<DisplayHighscores> ("LeaderboardPanel", m.menuCanvas.transform);
		board.highscores = new GameObject ("Highscores").AddComponent<Highscores> ();
		board.highscoreFields = Enumerable.Range (0, 5).Select (i => Label ("Score" + i, board.transform, "")).ToArray ();
		m.leaderboardPanel = board.gameObject;
		m.leaderboardPanel.SetActive (false);
		m.ethernetPlug = Make ("EthernetPlug", null, new Vector3 (-3f, 0f, 0f)).AddComponent<EthernetPlug> ();
		m.ethernetPlug.socket = Make ("Socket", null, new Vector3 ()).transform;
		m.ethernetPlug.speed = 3f;
	}

	static void Level() {
		MainCamera (new Vector3 (5f, 10f, -3f), new Vector3 (60f, 0f, 0f));
		GameObject cam = Camera.main.gameObject;
		CameraController cc = cam.AddComponent<CameraController> ();
		cc.normalPosition = cam.transform.position;
		cc.normalRotation = new Vector3 (60f, 0f, 0f);
		cc.buildModePosition = new Vector3 (5f, 12f, 4f);
		cc.buildModeRotation = new Vector3 (90f, 0f, 0f);
		cc.zoomOffset = new Vector3 (0f, 6f, 0f);
		cam.AddComponent<CameraShaker> ();
		cam.AddComponent<CameraDrag> ().groundNormal = Vector3.up;
		new GameObject ("EventSystem").AddComponent<EventSystem> ();
		Canvas canvas = Panel<Canvas> ("Canvas", null);
		Panel<FPSCounter> ("FPS", null).fpsText = Label ("FPSText", canvas.transform, "");

		// The path, the spawner with its five viruses and the game manager
		GameObject gmo = new GameObject ("GameManager");
		GameManager gm = gmo.AddComponent<GameManager> ();
		gm.canvas = canvas;
		gm.gameBoardSize = new Vector2 (10f, 8f);
		gm.money = 300;
		gm.moneyText = Label ("Money", canvas.transform, "");
		gm.hddHealthText = Label ("HDDHealth", canvas.transform, "");
		gm.waypointObject = Make ("Waypoints", null, new Vector3 ());
		foreach (Vector3 w in new[] { new Vector3 (0f, 0f, 2f), new Vector3 (10f, 0f, 2f), new Vector3 (10f, 0f, 6f), new Vector3 (0f, 0f, 6f) })
			Make ("Waypoint", gm.waypointObject.transform, w);
		VirusSpawner spawner = gmo.AddComponent<VirusSpawner> ();
		spawner.spawnPoint = Make ("SpawnPoint", null, new Vector3 (-1f, 0f, 2f)).transform;
		spawner.virusAvailabilityWaves = new[] { 1, 2, 3, 4, 5 };
		spawner.viruses = Enumerable.Range (0, 5).Select (VirusPrefab).ToArray ();

		// The tiles, and the placement with its menus
		GameObject tiles = Make ("Tiles", null, new Vector3 ());
		foreach (Vector3 p in new[] { new Vector3 (2f, 0f, 4f), new Vector3 (5f, 0f, 4f), new Vector3 (8f, 0f, 4f), new Vector3 (2f, 0f, 0f), new Vector3 (8f, 0f, 0f) }) {
			GameObject tile = Make ("Tile", tiles.transform, p);
			tile.tag = "Placement";
			tile.layer = TileLayer;
			tile.AddComponent<Placeable> ();
			tile.AddComponent<SphereCollider> ();
			tile.AddComponent<MeshRenderer> ();
		}
		TurretPlacement tp = new GameObject ("TurretPlacement").AddComponent<TurretPlacement> ();
		tp.mask = 1 << TileLayer;
		tp.btn = new[] { new Sprite { name = "Build" }, new Sprite { name = "Exit" } };
		tp.canvas = canvas;
		tp.buildModeButton = Btn ("BuildModeButton", canvas.transform, null);
		tp.buildTurretMenu = Panel<Animator> ("BuildTurretMenu", canvas.transform).gameObject;
		for (int i = 0; i < 4; i++)
			Btn ("Turret" + i, tp.buildTurretMenu.transform, ((GameObject)Host.resources["Turret_0" + i]).GetComponent<Turret> ().turretTiers[0].cost.ToString ());
		tp.upgradeTurretMenu = Panel<Animator> ("UpgradeTurretMenu", canvas.transform).gameObject;
		tp.upgradeTurretMenuUpgradesParent = Ui ("Upgrades", tp.upgradeTurretMenu.transform);
		for (int i = 0; i < 3; i++) Btn ("Upgrade" + i, tp.upgradeTurretMenuUpgradesParent.transform, "");
		tp.maxedOutText = Label ("MaxedOut", tp.upgradeTurretMenu.transform, "MAXED OUT").gameObject;
		tp.playButton = Btn ("PlayButton", canvas.transform, null).gameObject;
		tp.playButton.AddComponent<Animator> ();
		tp.noMoneyPrefab = Host.Prefab (Label ("NoMoney", null, "Not enough money").gameObject);
		tp.allTilesContainer = tiles;
		tp.placeableTile = Host.Prefab (new GameObject ("PlaceableTile"));
		tp.placeableTile.AddComponent<MeshRenderer> ();
		tp.placeableTilesContainer = Make ("PlaceableTiles", null, new Vector3 ()).transform;
		tp.confirmWindow = Ui ("ConfirmWindow", canvas.transform);
		tp.confirmWindowText = Label ("Text", tp.confirmWindow.transform, "");
		tp.confirmWindowImage = Panel<Image> ("Image", tp.confirmWindow.transform);
		tp.confirmWindowCostText = Label ("Cost", tp.confirmWindow.transform, "");

		// Scenery
		Rotator fan = Make ("Fan", null, new Vector3 (12f, 0f, 4f)).AddComponent<Rotator> ();
		fan.speed = 90f;
		fan.axis = Vector3.up;
		fan.updateFreq = 0.05f;
		TextureScroller water = Make ("Water", null, new Vector3 (5f, -1f, 4f)).AddComponent<TextureScroller> ();
		water.gameObject.AddComponent<MeshRenderer> ();
		water.updateFrequency = 0.1f;
		water.speed = new Vector2 (0.1f, 0f);
		GameObject parts = Make ("PCParts", null, new Vector3 (-3f, 0f, 4f));
		TextureLoader loader = parts.AddComponent<TextureLoader> ();
		loader.rend = parts.AddComponent<MeshRenderer> ();
	}

	static GameObject VirusPrefab(int id) {
		GameObject g = new GameObject ("Virus" + id);
		g.tag = "Virus";
		g.AddComponent<SphereCollider> ().radius = 0.3f;
		Virus v = g.AddComponent<Virus> ();
		v.id = id;
		v.speed = 2f + 0.25f * id;
		v.health = 20 + 10 * id;
		v.moneyPerKill = 5 + id;
		v.healthbarUpdateFreq = 0.1f;
		v.healthBarHeight = 1f;
		v.normalHealthBarColor = new Color (0f, 1f, 0f);
		v.infectColor = new Color (0.6f, 0f, 1f);
		v.anim = g.AddComponent<Animator> ();
		v.healthBar = Panel<Slider> ("HealthBar", g.transform);
		v.healthBarFill = Panel<Image> ("Fill", v.healthBar.transform);
		PathFollower f = g.AddComponent<PathFollower> ();
		f.currentWaypoint = 1;
		f.radius = 0.2f;
		return Host.Prefab (g);
	}

	// A turret with three tiers' models, a range indicator and the sphere that finds viruses.
	static GameObject TurretPrefab(string name, int cost) {
		GameObject g = new GameObject (name);
		Turret t = g.AddComponent<Turret> ();
		t.rangeIndicator = Make ("RangeIndicator", g.transform, new Vector3 ());
		t.rangeIndicator.SetActive (false);
		t.turretTiers = Enumerable.Range (0, 3).Select (i => new Turret.Tier {
			cost = cost * (i + 1), sellCost = cost * (i + 1) / 2,
			turretModel = Make ("Model" + i, g.transform, new Vector3 ()), turretImage = new Sprite { name = name + i } }).ToArray ();
		g.AddComponent<SphereCollider> ();
		return g;
	}

	static GameObject CapacitorPrefab() {
		GameObject g = TurretPrefab ("Capacitor", 100);
		Capacitor c = g.AddComponent<Capacitor> ();
		c.isLaser = true;
		c.castTransform = Make ("Cast", g.transform, new Vector3 ()).transform;
		c.castTransform.gameObject.AddComponent<Light> ();
		c.castPositionY = 1.5f;
		c.attackColors = new[] { new Color (1f, 0f, 0f), new Color (1f, 1f, 0f) };
		c.damage = 5;
		c.cooldown = 0.5f;
		c.col = g.GetComponent<SphereCollider> ();
		c.colliderRadius = 3f;
		c.rangeIndicator = g.GetComponent<Turret> ().rangeIndicator;
		c.haloColor = new Color (1f, 0.5f, 0f);
		c.HaloSize = 2f;
		c.attackVisual = g.AddComponent<LineRenderer> ();
		c.startWidth = 0.1f;
		c.endWidth = 0.05f;
		return Host.Prefab (g);
	}

	static GameObject InductorPrefab() {
		GameObject g = TurretPrefab ("Inductor", 150);
		Inductor c = g.AddComponent<Inductor> ();
		c.castPosition = new Vector3 (0f, 2f, 0f);
		c.damage = 10;
		c.cooldown = 1f;
		c.col = g.GetComponent<SphereCollider> ();
		c.colliderRadius = 4f;
		c.rangeIndicator = g.GetComponent<Turret> ().rangeIndicator;
		c.missile = new GameObject ("Missile");
		Missile m = c.missile.AddComponent<Missile> ();
		m.updateFrequency = 0.02f;
		m.moveSpeed = 8f;
		m.particle = Host.Prefab (new GameObject ("MissileParticle"));
		c.missile.AddComponent<SphereCollider> ().radius = 0.2f;
		Host.Prefab (c.missile);
		return Host.Prefab (g);
	}

	static GameObject ResistorPrefab() {
		GameObject g = TurretPrefab ("Resistor", 120);
		Resistor c = g.AddComponent<Resistor> ();
		c.bonusDamageToViruses = 1.5f;
		c.slowPercent = 0.5f;
		c.slowTime = 2f;
		c.cooldown = 3f;
		c.col = g.GetComponent<SphereCollider> ();
		c.colliderRadius = 3f;
		c.rangeIndicator = g.GetComponent<Turret> ().rangeIndicator;
		return Host.Prefab (g);
	}

	static GameObject ThermalPrefab() {
		GameObject g = TurretPrefab ("Thermal", 130);
		Thermal c = g.AddComponent<Thermal> ();
		c.stunTime = 1.5f;
		c.castPosition = new Vector3 (0f, 2f, 0f);
		c.cooldown = 2f;
		c.col = g.GetComponent<SphereCollider> ();
		c.colliderRadius = 3.5f;
		c.rangeIndicator = g.GetComponent<Turret> ().rangeIndicator;
		ThermalTrap trap = new GameObject ("Trap").AddComponent<ThermalTrap> ();
		trap.speed = 6f;
		trap.trajectoryHeight = 2f;
		trap.swampPrefab = new GameObject ("Swamp");
		trap.swampPrefab.AddComponent<Swamp> ().liveTime = 3f;
		trap.swampPrefab.AddComponent<SphereCollider> ().radius = 0.8f;
		Host.Prefab (trap.swampPrefab);
		c.trapPrefab = Host.Prefab (trap.gameObject);
		return Host.Prefab (g);
	}
}
