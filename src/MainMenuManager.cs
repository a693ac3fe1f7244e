/*
 * Drives the main menu: it shows one panel at a time, starts play by rotating the menu canvas and
 * letting the plug move, loads a random scene after a fade, and opens the store and leaderboard.
 * The panel toggles share ShowHideMainMenuPanel, which brings the main panel back on close and may
 * show an ad. Start caches the Animators, so it must run before any button handler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour
{
    public string appID;
    public string moreGamesLink;

    /// <summary>
    /// Set in Awake, so the last instance to wake is the one other scripts reach.
    /// </summary>
    public static MainMenuManager instance;

    public EthernetPlug ethernetPlug;

    [Header("Fade Object / Transition")]
    public GameObject fadeObject;
    public float fadeTime;

    [Header("GUI")]
    public RectTransform arrowTrans;
    public GameObject menuCanvas;
    public GameObject menuCanvas2;
    public GameObject mainMenuPanel;
    public GameObject optionsPanel;
    public GameObject aboutPanel;
    public GameObject leaderboardPanel;
    public Text virusKillCounter;

    public int showAdEveryXClick = 4;



    private Animator fadeAnimator;
    private Animator canvasAnimator;
    private Transform plugTrans;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        fadeAnimator = fadeObject.GetComponent<Animator>();
        canvasAnimator = menuCanvas.GetComponent<Animator>();
        plugTrans = ethernetPlug.gameObject.transform;

        EnableSecondCanvas(false);

        menuCanvas.SetActive(true);
        mainMenuPanel.SetActive(true);
        optionsPanel.SetActive(false);
        aboutPanel.SetActive(false);

        // Reads the saved kill count; PlayerPrefs returns 0 if it was never saved.
        virusKillCounter.text = "Viruses Killed: " + PlayerPrefs.GetInt("VirusesKilled");
    }

    private void EnableDisableButtons(bool state, Transform obj)
    {
        foreach (Button b in obj.GetComponentsInChildren<Button>())
        {
            b.interactable = state;
        }
    }


    #region BUTTONS
    public void PressPlay()
    {
        canvasAnimator.SetTrigger("Rotate");
        // Menu buttons are disabled so they can't be pressed again while the canvas rotates.
        EnableDisableButtons(false, menuCanvas.transform);
        EnableSecondCanvas(true);
        // Places the arrow at the screen position of a world point 3 units above and 1 unit right
        // of the plug.
        arrowTrans.position = Camera.main.WorldToScreenPoint(plugTrans.position + Vector3.up * 3f + Vector3.right * 1f);
        ethernetPlug.SetMove(true);
    }

    public void EnableSecondCanvas(bool state)
    {
        menuCanvas2.SetActive(state);
    }


    public void LoadActualLevel()
    {
        // Integer Random.Range excludes its upper bound, so scene 0 is never chosen: with 4
        // scenes, idx is 1, 2 or 3.
        int idx = Random.Range(1, Application.levelCount);
        StartCoroutine("LoadLevelWithFade", idx);
    }

    public void MoreGames()
    {
        Application.OpenURL(moreGamesLink);
    }

    public void RateGame()
    {
        Application.OpenURL("market://details?id=" + appID);
    }

    #endregion

    private IEnumerator LoadLevelWithFade(int levelToLoad)
    {
        AdManager.ShowChartboostAD(ChartboostSDK.CBLocation.HomeScreen);
        fadeAnimator.SetTrigger("Fade");
        // Waits fadeTime so the fade animation plays before the scene is replaced.
        yield return new WaitForSeconds(fadeTime);
        Application.LoadLevel(levelToLoad);
    }

    public void ShowOptions(bool state)
    {
        ShowHideMainMenuPanel(state);
        optionsPanel.SetActive(state);
    }

    public void ShowAbout(bool state)
    {
        ShowHideMainMenuPanel(state);
        aboutPanel.SetActive(state);
    }

    public void ShowLeaderboard(bool state)
    {
        ShowHideMainMenuPanel(state);
        leaderboardPanel.SetActive(state);
        if (state)
            leaderboardPanel.GetComponent<DisplayHighscores>().RefreshHighscores();
    }

    public void SendHighscore(Highscores hs)
    {
        string enteredName = string.Empty;
        // The typed name is used only if the keyboard already reports done at this point;
        // otherwise, or if the name is empty, a Guest name with a 0–999 suffix is submitted.
        TouchScreenKeyboard keyboard = TouchScreenKeyboard.Open(enteredName);
        if (keyboard != null)
        {
            if (keyboard.done)
            {
                enteredName = keyboard.text;
            }
        }
        if (string.IsNullOrEmpty(enteredName))
        {
            enteredName = "Guest" + Random.Range(0, 1000);
        }

        hs.AddNewHighscore(enteredName, PlayerPrefs.GetInt("VirusesKilled"));
    }

    private void ShowHideMainMenuPanel(bool state)
    {
        // A false state means a sub-panel is closing, so the main panel returns and an ad may be
        // shown; true hides the main panel.
        if (state == false)
        {
            mainMenuPanel.SetActive(true);
            if (AdManager.CanShowAd(showAdEveryXClick))
            {
                AdManager.ShowChartboostAD(ChartboostSDK.CBLocation.HomeScreen);
            }
        }
        else
        {
            mainMenuPanel.SetActive(false);
        }
    }

    public void Exit()
    {
        AdManager.ShowChartboostAD(ChartboostSDK.CBLocation.HomeScreen);
        Application.Quit();
    }
}
