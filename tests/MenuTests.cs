/*
 * Tests the main menu scene (index 0) through the MainMenuManager singleton: showing the kill
 * count, the delayed level load after Play, panel switching, highscores and outbound links. Ads
 * are checked by counting ad log lines in the text that Game.Logged captures around an action.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {

	/// <summary>
	/// Counts the non-overlapping matches of the interstitial log line, one for each ad request.
	/// </summary>
	static int Ads(string log) { return Regex.Matches (log, "Chartboost: interstitial").Count; }

	[Fact]
	public void StartShowsKillsAndPlayLoadsTheLevel() {
		// Set before the load so that the menu reads 7 when it starts.
		PlayerPrefs.SetInt ("VirusesKilled", 7);
		Game.Load (0);
		MainMenuManager m = MainMenuManager.instance;
		Assert.Equal ("Viruses Killed: 7", m.virusKillCounter.text);

		string log = Game.Logged (() => {
			m.PressPlay ();
			// While loading, every button on the menu canvas is disabled and the second canvas is
			// shown.
			Assert.All (m.menuCanvas.GetComponentsInChildren<Button> (), b => Assert.False (b.interactable));
			Assert.True (m.menuCanvas2.activeSelf);
			Game.Frames (1.5f);
			// The level has not loaded after 1.5 seconds, but it has loaded by 3.
			Assert.True (GameManager.instance == null);
			Game.Frames (1.5f);
		});
		Assert.True (GameManager.instance != null);
		Assert.Equal (1, Ads (log));
	}

	[Fact]
	public void PanelsOpenAndCloseAndEveryXthCloseAsksForAnAd() {
		Game.Load (0);
		MainMenuManager m = MainMenuManager.instance;
		string log = Game.Logged (() => {
			// Cycles options, about and leaderboard for showAdEveryXClick rounds; each open hides
			// the main menu and each close brings it back, and exactly one ad is asked for over
			// the whole run.
			for (int i = 0; i < m.showAdEveryXClick; i++) {
				System.Action<bool> show = i % 3 == 0 ? m.ShowOptions : i % 3 == 1 ? (System.Action<bool>)m.ShowAbout : m.ShowLeaderboard;
				GameObject panel = i % 3 == 0 ? m.optionsPanel : i % 3 == 1 ? m.aboutPanel : m.leaderboardPanel;
				show (true);
				Assert.True (panel.activeSelf);
				Assert.False (m.mainMenuPanel.activeSelf);
				show (false);
				Assert.False (panel.activeSelf);
				Assert.True (m.mainMenuPanel.activeSelf);
			}
		});
		Assert.Equal (1, Ads (log));
	}

	[Fact]
	public void SentHighscoreShowsOnTheLeaderboard() {
		Game.Load (0);
		MainMenuManager m = MainMenuManager.instance;
		DisplayHighscores board = m.leaderboardPanel.GetComponent<DisplayHighscores> ();
		// Each send reads the score from VirusesKilled, so the prefs value is changed between the
		// two sends.
		PlayerPrefs.SetInt ("VirusesKilled", 2000000);
		m.SendHighscore (board.highscores);
		PlayerPrefs.SetInt ("VirusesKilled", 3000000);
		m.SendHighscore (board.highscores);
		m.ShowLeaderboard (true);
		// Highest first
		Assert.Matches (@"^1\. Guest\d{1,3} - 3000000$", board.highscoreFields[0].text);
		Assert.Matches (@"^2\. Guest\d{1,3} - 2000000$", board.highscoreFields[1].text);
	}

	[Fact]
	public void LinksOpenAndExitQuits() {
		Game.Load (0);
		MainMenuManager m = MainMenuManager.instance;
		// Links are logged as OpenURL lines; Exit also asks for one ad and sets Host.quit through
		// the stub Quit.
		string log = Game.Logged (() => { m.MoreGames (); m.RateGame (); m.Exit (); });
		Assert.Contains ("OpenURL " + m.moreGamesLink, log);
		Assert.Contains ("OpenURL market://details?id=" + m.appID, log);
		Assert.Equal (1, Ads (log));
		Assert.True (Host.quit);
	}
}
