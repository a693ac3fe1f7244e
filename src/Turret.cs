/*
 * Holds a turret's upgrade tiers, each with cost, sell value, model and image, and keeps only the
 * current tier's model active as LevelUp advances.
 */
using UnityEngine;

public class Turret : MonoBehaviour {

	[System.Serializable]
	public class Tier {
		public int cost;
		public int sellCost;
		public GameObject turretModel;
		public Sprite turretImage;
	}

	public GameObject rangeIndicator;
	public Tier[] turretTiers;
	public int currentTier;

	void Start() {
		currentTier = 0;

		foreach(Tier t in turretTiers) t.turretModel.SetActive(false); // Deactivate all models

		turretTiers[currentTier].turretModel.SetActive(true); // Activate initial one
	}

	public void LevelUp() {
		currentTier++;
		ChangeTurretModel();
	}

	void ChangeTurretModel() {
		// currentTier is not bounds-checked, so callers must only level up while it is below
		// turretTiers.Length minus one.
		turretTiers[currentTier-1].turretModel.SetActive(false);
		turretTiers[currentTier].turretModel.SetActive(true);
	}

	public void ShowHideRangeIndicator(bool state) {
		rangeIndicator.SetActive(state);
	}
}
