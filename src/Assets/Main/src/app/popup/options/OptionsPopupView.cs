/*
 * Drives the options popup opened outside a level: back, sound toggle, and an exit button whose
 * action depends on the current screen. Init picks the exit sprite and sets the sound icon from
 * SoundModel, and FadeIn slides the panel in. ScreenHolder calls both when it opens the popup.
 * Every click plays the button sound and logs an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Main;
using Assets.Main.src.app.model;
using Holoville.HOTween;

namespace Assets.Main.src.app.popup.options
{
    public class OptionsPopupView : MonoBehaviour
    {
        public GameObject Panel;
        public Button BackButton;
        public Button SoundButton;
        public Button ExitButton;
        public Sprite ExitSprite1;
        public Sprite ExitSprite2;

        void Awake()
        {
            BackButton.onClick.AddListener(OnBackButtonClicked);
            SoundButton.onClick.AddListener(OnSoundButtonClicked);
            ExitButton.onClick.AddListener(OnExitButtonClicked);
        }

        /// <summary>
        /// Mirrors the sprite chosen in Init: away from the start screen it goes home, and on the
        /// start screen it quits the application.
        /// </summary>
        private void OnExitButtonClicked()
        {
            MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "OptionsPopup/ExitButton", 0L);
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
        /// The click sound plays before the new setting is applied. The icon flip relies on Init
        /// having synced the toggle to the current sound state.
        /// </summary>
        void OnSoundButtonClicked()
        {
            MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "OptionsPopup/SoundButton", 0L);
            SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
            SoundButton.GetComponent<ToggleButton>().SwitchState();
            SoundModel.Instance.SetIsSoundEnabled(!SoundModel.Instance.GetIsSoundEnabled());
        }

        void OnBackButtonClicked()
        {
            MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "OptionsPopup/BackButton", 0L);
            SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
            // Closing the whole stack also destroys the banner that was shown when this popup
            // opened.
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

        public void Init()
        {
            SoundButton.GetComponent<ToggleButton>().SetIsFirstStateActive(SoundModel.Instance.GetIsSoundEnabled());
            // ExitSprite2 is shown when exit means going home and ExitSprite1 when it means
            // quitting, matching the branches of OnExitButtonClicked. The screen is read only at
            // opening time.
            if (ScreenHolder.Instance._currentScreenID != ScreenEnum.StartScreen)
            {
                ExitButton.GetComponent<Image>().sprite = ExitSprite2;
            }
            else
            {
                ExitButton.GetComponent<Image>().sprite = ExitSprite1;
            }
        }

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
