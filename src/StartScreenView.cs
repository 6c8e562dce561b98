/*
 * Main menu. Awake binds four buttons, and each one plays a click sound and logs an analytics
 * button event. Single player and multiplayer open the level screen with the same default level;
 * multiplayer passes true so the level runs without AI. Both then display an interstitial ad,
 * which Init requests ahead of time. Options opens the options popup, and the remaining button
 * opens an external web page.
 */
using Assets.Main.src.app.model;
using Assets.Main.src.user;
using UnityEngine;
using UnityEngine.UI;
using Assets.Main.src.app.storage;

public class StartScreenView : MonoBehaviour
{
    public Button SingleplayerButton;
    public Button MultiplayerButton;
    public Button OptionsButton;
    public Button TalneNexButton;

    void Awake()
    {
        SingleplayerButton.onClick.AddListener(OnClickedSingleplayer);
        MultiplayerButton.onClick.AddListener(OnClickedMultiplayer);
        OptionsButton.onClick.AddListener(OnClickedOptionsButton);
        TalneNexButton.onClick.AddListener(OnClickedTalneNexButton);
    }

    void OnClickedTalneNexButton()
    {
		SoundModel.Instance.PlaySound(Assets.Main.SoundEnum.ButtonClick);
        Application.OpenURL("http://www.gamestudio.example");
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "Startscreen/TalneNexButton");
    }

    void OnClickedOptionsButton()
    {
		SoundModel.Instance.PlaySound(Assets.Main.SoundEnum.ButtonClick);
        ScreenHolder.Instance.ShowOptionsPopUp();
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "Startscreen/OptionsButton");
    }

    void Start()
    {
    }

    void OnClickedSingleplayer() {
		SoundModel.Instance.PlaySound(Assets.Main.SoundEnum.ButtonClick);
        ScreenHolder.Instance.ShowLevelScreen("Levels/LevelDefault");
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "Startscreen/SingleplayerButton");
        AdsHelper.Instance.DisplayInterstitial();
    }

    void OnClickedMultiplayer()
    {
		SoundModel.Instance.PlaySound(Assets.Main.SoundEnum.ButtonClick);
        ScreenHolder.Instance.ShowLevelScreen("Levels/LevelDefault", true);
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "Startscreen/MultiplayerButton");
        AdsHelper.Instance.DisplayInterstitial();
    }

    public void Init()
    {
        // Only loads the interstitial; the play buttons are what display it.
        AdsHelper.Instance.RequestInterstitial();
    }

    void OnFBClicked() {

    }

    void OnGui()
    {

    }


    void SetUserInfo()
    {
    }

    void RemoveUserInfo()
    {
    }

    void CallLogin() {
        
    }

    void Update()
    {
    }
}
