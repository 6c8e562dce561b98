/*
 * Owns every screen and popup of the game. Awake instantiates each prefab from Resources, parents
 * it under this object and hides it, and the Show methods switch them on. Only one screen is
 * active at a time, tracked by _currentScreen and _currentScreenID, while popups stack in
 * _openedPopups in the order they opened. Opening a popup activates it, calls its view's Init and
 * then FadeIn, and records it; the options and game-over popups also show the ad banner, and both
 * close methods destroy it. The Show methods log to analytics, and the Escape key toggles
 * whichever options popup fits the current screen.
 */
using System;
using System.Collections.Generic;
using Assets.Main;
using Assets.Main.src.app.model;
using Assets.Main.src.app.storage;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScreenHolder : MonoBehaviour
{
    public static ScreenHolder Instance;

    /// <summary>
    /// Filled once in Awake. Lookups use TryGetValue, so a missing key silently skips showing the
    /// item but the analytics calls after the lookup still run.
    /// </summary>
    private readonly Dictionary<ScreenEnum, GameObject> _screens = new Dictionary<ScreenEnum, GameObject>();
    private readonly Dictionary<PopupEnum, GameObject> _popups = new Dictionary<PopupEnum, GameObject>();
    /// <summary>
    /// Holds popups in opening order, newest last. Each popup appears at most once because every
    /// Show method returns early when it is already listed, and the close methods rely on this when
    /// they remove by value.
    /// </summary>
    public List<GameObject> _openedPopups = new List<GameObject>();

    private GameObject _currentScreen;
    /// <summary>
    /// Holds the enum's default value, 0, until a screen is shown. The Escape handler and both
    /// options popups branch on it.
    /// </summary>
    public ScreenEnum _currentScreenID;

    // Use this for initialization
    private void Awake()
    {
        Instance = this;
        GameObject screenStart;

        // Resources.Load takes a path relative to a Resources folder. If the prefab is absent,
        // Instantiate receives null and throws, which stops the rest of Awake.
        screenStart = (GameObject)Instantiate(Resources.Load("StartScreen"));
        _screens.Add(ScreenEnum.StartScreen, screenStart);

        GameObject screenLevel;
        screenLevel = (GameObject)Instantiate(Resources.Load("LevelScreen"));
        _screens.Add(ScreenEnum.Level, screenLevel);

        // All screens start hidden, so nothing is current until ShowStartScreen or ShowLevelScreen
        // runs.
        foreach (GameObject screen in _screens.Values)
        {
            screen.transform.SetParent(transform);
            screen.SetActive(false);
        }

        GameObject popupOptions;
        GameObject popupOptionsIngame;
        GameObject popupGameOver;

        popupOptions = (GameObject)Instantiate(Resources.Load("OptionsPopup"));
        _popups.Add(PopupEnum.Options, popupOptions);

        popupOptionsIngame = (GameObject)Instantiate(Resources.Load("OptionsPopupIngame"));
        _popups.Add(PopupEnum.OptionsIngame, popupOptionsIngame);

        popupGameOver = (GameObject)Instantiate(Resources.Load("GameOverPopup"));
        _popups.Add(PopupEnum.GameOver, popupGameOver);

        // Dictionary.Add throws on a duplicate key, so each PopupEnum value can be registered only
        // once.
        _popups.Add(PopupEnum.Tutorial, (GameObject)Instantiate(Resources.Load("TutorialPopup")));
        _popups.Add(PopupEnum.TutorialScore, (GameObject)Instantiate(Resources.Load("TutorialScorePopup")));
        _popups.Add(PopupEnum.InternetConnect, (GameObject)Instantiate(Resources.Load("InternetConnectPopup")));
        _popups.Add(PopupEnum.FacebookConnect, (GameObject)Instantiate(Resources.Load("FacebookConnectPopup")));

        // Every popup starts inactive and stays hidden until a Show method activates it.
        foreach (GameObject popup in _popups.Values)
        {
            popup.transform.SetParent(transform);
            popup.SetActive(false);
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Escape works as a toggle. In a level it opens or closes the in-game options popup; on
        // any other screen it does the same with the regular options popup.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Instance._currentScreenID != ScreenEnum.Level)
            {
                GameObject popup;
                if (_popups.TryGetValue(PopupEnum.Options, out popup))
                {
                    // When the options popup is already listed, this closes the newest popup,
                    // which is a different one if another popup was opened after it.
                    if (_openedPopups.Contains(popup))
                    {
                        CloseLastPopup();
                    }
                    else
                    {
                        ShowOptionsPopUp();
                    }
                }
            }
            else
            {
                GameObject popup;
                if (_popups.TryGetValue(PopupEnum.OptionsIngame, out popup))
                {
                    if (_openedPopups.Contains(popup))
                    {
                        CloseLastPopup();
                    }
                    else
                    {
                        ShowOptionsPopUpIngame();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns without logging when the start screen is already current. Otherwise it hides the
    /// previous screen, calls StartScreenView's Init before activating the start screen, and
    /// dispatches the analytics hits immediately.
    /// </summary>
    public void ShowStartScreen()
    {
        GameObject screen;
        if (_screens.TryGetValue(ScreenEnum.StartScreen, out screen))
        {
            if (_currentScreen == screen)
            {
                return;
            }
            if (_currentScreen != null)
            {
                _currentScreen.SetActive(false);
            }
            screen.GetComponent<StartScreenView>().Init();
            screen.SetActive(true);
            _currentScreen = screen;
            _currentScreenID = ScreenEnum.StartScreen;
        }
        MainContext.Instance.GoogleAnalyticsV3.LogScreen("StartScreen");
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("show_screen", "StartScreen", string.Empty, 0);
        MainContext.Instance.GoogleAnalyticsV3.DispatchHits();
    }

    /// <summary>
    /// Unlike ShowStartScreen there is no early return, so calling this while a level is showing
    /// reloads the level; restart and replay rely on this.
    /// </summary>
    public void ShowLevelScreen(string levelPrefabId, bool isMultiplayer = false)
    {
        GameObject screen;
        if (_screens.TryGetValue(ScreenEnum.Level, out screen))
        {
            if (_currentScreen != null)
            {
                _currentScreen.SetActive(false);
            }
            screen.SetActive(true);
            _currentScreen = screen;
            _currentScreenID = ScreenEnum.Level;
            // GameModel still holds the previous game's level ID and mode while LoadLevel runs;
            // they are updated only after it returns.
            _currentScreen.GetComponent<LevelScreenView>().LoadLevel(levelPrefabId, isMultiplayer);
            GameModel.Instance._currentLevelID = levelPrefabId;
            GameModel.Instance._currentLevelIsMultiplayer = isMultiplayer;
            // Every call counts as a game played, including restarts, and Save stores the new
            // total at once.
            GameModel.Instance._gamesPlayed++;
            GameModel.Instance._gamesPlayedTotal++;
            GameModel.Instance.Save();
        }

        MainContext.Instance.GoogleAnalyticsV3.LogScreen("LevelScreen/" + levelPrefabId);
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("show_screen", "LevelScreen", levelPrefabId, 0);
    }

    private void CloseAllScreens()
    {

    }

    public void ShowGameOverPopup()
    {
        GameObject popup;
        if (_popups.TryGetValue(PopupEnum.GameOver, out popup))
        {
            if (_openedPopups.Contains(popup))
            {
                return;
            }
            // The popup is activated before Init and FadeIn run on its view, and the other Show
            // methods below follow the same order.
            popup.SetActive(true);
            popup.GetComponent<GameOverPopupView>().Init();
            popup.GetComponent<GameOverPopupView>().FadeIn();
            _openedPopups.Add(popup);
        }
        MainContext.Instance.GoogleAnalyticsV3.LogScreen("GameOverPopup");
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("show_screen", "GameOverPopup", string.Empty, 0L);
        // The banner appears only with this popup and the two options popups; the tutorial and
        // connect popups leave it as it is.
        AdsHelper.Instance.DisplaySmartBanner();
    }

    public void ShowOptionsPopUp()
    {
        GameObject popup;
        if (_popups.TryGetValue(PopupEnum.Options, out popup))
        {
            if (_openedPopups.Contains(popup))
            {
                return;
            }
            popup.SetActive(true);
            popup.GetComponent<Assets.Main.src.app.popup.options.OptionsPopupView>().Init();
            popup.GetComponent<Assets.Main.src.app.popup.options.OptionsPopupView>().FadeIn();
            _openedPopups.Add(popup);
        }
        MainContext.Instance.GoogleAnalyticsV3.LogScreen("OptionsPopup");
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("show_screen", "OptionsPopup", string.Empty, 0L);
        AdsHelper.Instance.DisplaySmartBanner();
    }

    public void ShowOptionsPopUpIngame()
    {
        GameObject popup;
        if (_popups.TryGetValue(PopupEnum.OptionsIngame, out popup))
        {
            if (_openedPopups.Contains(popup))
            {
                return;
            }
            popup.SetActive(true);
            popup.GetComponent<Assets.Main.src.app.popup.options.OptionsPopupInGameView>().Init();
            popup.GetComponent<Assets.Main.src.app.popup.options.OptionsPopupInGameView>().FadeIn();
            _openedPopups.Add(popup);
        }
        MainContext.Instance.GoogleAnalyticsV3.LogScreen("OptionsIngamePopup");
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("show_screen", "OptionsIngamePopup", string.Empty, 0L);
        AdsHelper.Instance.DisplaySmartBanner();
    }

    /// <summary>
    /// Follows the same open sequence as the game-over popup, but without showing the banner.
    /// </summary>
    public void ShowTutorialPopup()
    {
        GameObject popup;
        if (_popups.TryGetValue(PopupEnum.Tutorial, out popup))
        {
            if (_openedPopups.Contains(popup))
            {
                return;
            }
            popup.SetActive(true);
            popup.GetComponent<TutorialPopupView>().Init();
            popup.GetComponent<TutorialPopupView>().FadeIn();
            _openedPopups.Add(popup);
        }
        MainContext.Instance.GoogleAnalyticsV3.LogScreen("TutorialPopup");
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("show_screen", "TutorialPopup", string.Empty, 0L);
    }

    public void ShowTutorialScorePopup()
    {
        GameObject popup;
        if (_popups.TryGetValue(PopupEnum.TutorialScore, out popup))
        {
            if (_openedPopups.Contains(popup))
            {
                return;
            }
            popup.SetActive(true);
            popup.GetComponent<TutorialScorePopupView>().Init();
            popup.GetComponent<TutorialScorePopupView>().FadeIn();
            _openedPopups.Add(popup);
        }
        MainContext.Instance.GoogleAnalyticsV3.LogScreen("TutorialScorePopup");
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("show_screen", "TutorialScorePopup", string.Empty, 0L);
    }

    public void ShowInternetConnectPopup()
    {
        GameObject popup;
        if (_popups.TryGetValue(PopupEnum.InternetConnect, out popup))
        {
            if (_openedPopups.Contains(popup))
            {
                return;
            }
            popup.SetActive(true);
            popup.GetComponent<InternetConnectPopupView>().Init();
            popup.GetComponent<InternetConnectPopupView>().FadeIn();
            _openedPopups.Add(popup);
        }
        MainContext.Instance.GoogleAnalyticsV3.LogScreen("InternetConnectPopup");
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("show_screen", "InternetConnectPopup", string.Empty, 0L);
    }

    public void ShowFacebookConnectPopup()
    {
        GameObject popup;
        if (_popups.TryGetValue(PopupEnum.FacebookConnect, out popup))
        {
            if (_openedPopups.Contains(popup))
            {
                return;
            }
            popup.SetActive(true);
            popup.GetComponent<FacebookConnectPopupView>().Init();
            popup.GetComponent<FacebookConnectPopupView>().FadeIn();
            _openedPopups.Add(popup);
        }
        MainContext.Instance.GoogleAnalyticsV3.LogScreen("FacebookConnectPopup");
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("show_screen", "FacebookConnectPopup", string.Empty, 0L);
    }

    /// <summary>
    /// Walks from the newest entry down, so removals never shift entries not yet visited. Because
    /// no popup is listed twice, removing by value takes out exactly entry i. The banner is
    /// destroyed even when no popup was open.
    /// </summary>
    public void CloseAllPopups()
    {
        for (var i = _openedPopups.Count - 1; i >= 0; i--)
        {
            _openedPopups[i].SetActive(false);
            _openedPopups.Remove(_openedPopups[i]);
        }
        AdsHelper.Instance.DestroyBanner();
    }

    /// <summary>
    /// Hides and drops only the newest popup. With an empty list it still destroys the banner.
    /// </summary>
    public void CloseLastPopup()
    {
        if (_openedPopups.Count > 0)
        {
            _openedPopups[_openedPopups.Count - 1].SetActive(false);
            _openedPopups.Remove(_openedPopups[_openedPopups.Count - 1]);
        }
        AdsHelper.Instance.DestroyBanner();
    }
}
