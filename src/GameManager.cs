using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the level's money, the HDD's health and play mode. Sits on the same object as
/// VirusSpawner.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager instance;

	public Canvas canvas; // virus health bars move into this canvas
	public GameObject waypointObject; // parent of the path's waypoints, in order
	public Vector2 gameBoardSize;

	[Header("Stats")]
	public int money = 200;
	public int hddHealth = 100;
	public bool playMode;

	[Header("GUI")]
	public Text moneyText;
	public Text hddHealthText;

	VirusSpawner spawner;

	void Awake () {
		instance = this;
	}

	void Start () {
		spawner = GetComponent<VirusSpawner> ();
		UpdateTexts ();
	}

	public int GetMoneyAmount() {
		return money;
	}

	public void AddMoney(int amount) {
		money += amount;
		UpdateTexts ();
	}

	public void LoseMoney(int amount) {
		money -= amount;
		UpdateTexts ();
	}

	// A virus reached the end of the path; at zero health the game is over and the menu loads.
	public void TakeDamage(int damage) {
		hddHealth -= damage;
		UpdateTexts ();
		if (hddHealth <= 0)
			Application.LoadLevel (0);
	}

	public void VirusKilled() {
		PlayerPrefs.SetInt ("VirusesKilled", PlayerPrefs.GetInt ("VirusesKilled") + 1);
	}

	// Play button: starts the next wave unless one is running.
	public void TurnOnPlayMode() {
		if (playMode) return;
		playMode = true;
		spawner.NextWave ();
	}

	public void TurnOffPlayMode() {
		playMode = false;
	}

	void UpdateTexts() {
		moneyText.text = money.ToString ();
		hddHealthText.text = hddHealth.ToString ();
	}
}
