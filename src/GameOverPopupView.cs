/*
 * Shows the end-of-game result with both scores and a victory or defeat image, and offers replay
 * or a return to the start screen. ScreenHolder calls Init and then FadeIn on opening. Init also
 * requests an interstitial ad, which the replay button later displays. Both buttons close every
 * open popup before changing the screen.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Main;
using Assets.Main.src.app.model;
using Assets.Main.src.app.storage;
using Holoville.HOTween;

public class GameOverPopupView : MonoBehaviour
{
    public GameObject Panel;
    public Button AgainButton;
    public Button BackButton;
    public GameObject VictoryImage;
    public GameObject DefeatImage;
    public Text Score1Text;
    public Text Score2Text;
    

	// Use this for initialization
    void Awake()
	{
	    AgainButton.onClick.AddListener(OnAgainButtonClicked);
        BackButton.onClick.AddListener(OnBackButtonClicked);
	}

    private void OnAgainButtonClicked()
    {
        SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
        ScreenHolder.Instance.CloseAllPopups();
        // Like restart from the pause menu, this keeps the multiplayer flag of the last game.
        ScreenHolder.Instance.ShowLevelScreen(GameModel.Instance._currentLevelID, GameModel.Instance._currentLevelIsMultiplayer);
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "GameOverPopup/PlayAgainButton", 0L);
        // Shown after the new level has been loaded, using the interstitial requested when this
        // popup was initialized.
        AdsHelper.Instance.DisplayInterstitial();
    }

    private void OnBackButtonClicked()
    {
        SoundModel.Instance.PlaySound(SoundEnum.ButtonClick);
        ScreenHolder.Instance.CloseAllPopups();
        ScreenHolder.Instance.ShowStartScreen();
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "GameOverPopup/BackButton", 0L);
    }

    // Use this for initialization
    void Start ()
    {
        
    }
	
	// Update is called once per frame
	void Update ()
	{
	}

    public void Init()
    {
        // The text is a 0 followed by the score, so 3 shows as 03 and 12 as 012.
        Score1Text.text = "0" + GameModel.Instance._currentScore1;
        Score2Text.text = "0" + GameModel.Instance._currentScore2;
        // Both images are hidden first so that an image left from a previous game does not stay
        // visible alongside the one chosen below.
        VictoryImage.SetActive(false);
        DefeatImage.SetActive(false);
        // A multiplayer game always shows victory. Otherwise the first score must be strictly
        // greater, so a 5 to 5 result shows defeat.
        if (GameModel.Instance._currentLevelIsMultiplayer)
        {
            VictoryImage.SetActive(true);
        }
        else
        {
            if (GameModel.Instance._currentScore1 > GameModel.Instance._currentScore2)
            {
                VictoryImage.SetActive(true);
            }
            else
            {
                DefeatImage.SetActive(true);
            }
        }
        AdsHelper.Instance.RequestInterstitial();
    }

    public void FadeIn()
    {
        // Grows the panel from zero to full scale over half a second with a slight overshoot.
        Panel.transform.localScale = new Vector3(0, 0, 0);
        HOTween.To(this.Panel.transform, 0.5f,
            new TweenParms()
                .Prop("localScale", new Vector3(1, 1, 1))
                .Ease(EaseType.EaseOutBack)
            );
    }
}
