using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Writes the kept highscores into the leaderboard's Text fields, one a line, highest first.
/// </summary>
public class DisplayHighscores : MonoBehaviour {

	public Highscores highscores;
	public Text[] highscoreFields;

	public void RefreshHighscores() {
		List<Highscores.Highscore> list = highscores.GetHighscores ();
		for (int i = 0; i < highscoreFields.Length; i++)
			highscoreFields[i].text = (i + 1) + ". " + (i < list.Count ? list[i].username + " - " + list[i].score : "");
	}
}
