/*
 * Drives the pause menu shown during a level: resume, restart, sound toggle and exit. Each click
 * plays the button sound and logs an analytics event. ScreenHolder activates the popup, calls Init
 * so the sound icon matches SoundModel, then calls FadeIn to slide the panel up. Every action
 * closes the popup stack through ScreenHolder before anything else changes on screen, and restart
 * replays the level recorded in GameModel.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Main;
using Assets.Main.src.app.model;
using Holoville.HOTween;

namespace Assets.Main.src.app.popup.options
{
    public class OptionsPopupInGameView : MonoBehaviour
    {
        public GameObject Panel;
        public Button BackButton;
        public Button RestartButton;
        public Button SoundButton;
        public Button ExitButton;

        void Awake()
        {
            BackButton.onClick.AddListener(OnBackButtonClicked);
            RestartButton.onClick.AddListener(OnRestartButtonClicked);
            SoundButton.onClick.AddListener(OnSoundButtonClicked);
            ExitButton.onClick.AddListener(OnExitButtonClicked);
        }

        /// <summary>
        /// From a level this returns to the start screen. It quits the application only when the
        /// start screen is already current, and Unity ignores Application.Quit in the editor.
        /// </summary>
        private void OnExitButtonClicked()
        {
            MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "OptionsIngamePopup/HomeButton", 0L);
            SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
            if (ScreenHolder.Instance._currentScreenID != ScreenEnum.StartScreen)
            {
                ScreenHolder.Instance.CloseAllPopups();
                ScreenHolder.Instance.ShowStartScreen();
            }
            else
            {
                Application.Quit();
            }
        }

        /// <summary>
        /// The icon is flipped and the sound state inverted in the same click. Both stay in step
        /// only if Init set the icon from the sound state when the popup opened.
        /// </summary>
        void OnSoundButtonClicked()
        {
            SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
            SoundButton.GetComponent<ToggleButton>().SwitchState();
            SoundModel.Instance.SetIsSoundEnabled(!SoundModel.Instance.GetIsSoundEnabled());
            MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "OptionsIngamePopup/SoundButton", 0L);
        }

        void OnRestartButtonClicked()
        {
            SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
            // Closing first also removes the banner and empties the open-popup list, so the level
            // restarts with no popup counted as open.
            ScreenHolder.Instance.CloseAllPopups();
            // Restart replays the mode being played, as the game-over popup's Again does.
            ScreenHolder.Instance.ShowLevelScreen(storage.GameModel.Instance._currentLevelID, storage.GameModel.Instance._currentLevelIsMultiplayer);
            MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "OptionsIngamePopup/RestartLevelButton", 0L);
        }

        void OnBackButtonClicked()
        {
            MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "OptionsIngamePopup/BackButton", 0L);
            SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
            ScreenHolder.Instance.CloseAllPopups();
        }

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// Must run on every opening, because the toggle's icon is not updated when sound is
        /// changed elsewhere, such as in the other options popup.
        /// </summary>
        public void Init()
        {
            SoundButton.GetComponent<ToggleButton>().SetIsFirstStateActive(SoundModel.Instance.GetIsSoundEnabled());
        }

        /// <summary>
        /// Places the panel 800 units below the origin in world space, then tweens its position
        /// back to the origin over half a second. EaseOutBack overshoots slightly before settling.
        /// </summary>
        public void FadeIn()
        {
            Panel.transform.position = new Vector3(0, -800, 0);
            HOTween.To(this.Panel.transform, 0.5f,
                new TweenParms()
                    .Prop("position", new Vector3(0, 0))
                    .Ease(EaseType.EaseOutBack)
                );
        }
    }
}
