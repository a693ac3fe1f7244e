using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the best scores, highest first, in PlayerPrefs so that they outlive the scene.
/// </summary>
public class Highscores : MonoBehaviour {

	[System.Serializable]
	public class Highscore {
		public string username;
		public int score;
	}

	public int maxHighscores = 10;

	public void AddNewHighscore(string username, int score) {
		List<Highscore> list = GetHighscores ();
		int i = 0;
		while (i < list.Count && list[i].score >= score) i++;
		list.Insert (i, new Highscore { username = username, score = score });
		for (i = 0; i < list.Count && i < maxHighscores; i++) {
			PlayerPrefs.SetString ("HighscoreName" + i, list[i].username);
			PlayerPrefs.SetInt ("HighscoreScore" + i, list[i].score);
		}
	}

	public List<Highscore> GetHighscores() {
		List<Highscore> list = new List<Highscore> ();
		for (int i = 0; i < maxHighscores && PlayerPrefs.HasKey ("HighscoreName" + i); i++)
			list.Add (new Highscore { username = PlayerPrefs.GetString ("HighscoreName" + i), score = PlayerPrefs.GetInt ("HighscoreScore" + i) });
		return list;
	}
}
