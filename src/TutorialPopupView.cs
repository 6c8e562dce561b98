/*
 * Tutorial popup whose play button plays a click sound, closes every open popup, opens the level
 * screen for GameModel's current level id and logs an analytics event. FadeIn grows the panel from
 * zero scale with an overshooting ease.
 */
using UnityEngine;
using Assets.Main.src.app.storage;
using Assets.Main.src.app.model;
using Assets.Main.src.user;
using Assets.Main.src;

public class TutorialPopupView : MonoBehaviour
{
    public GameObject Panel;
    public UnityEngine.UI.Button PlayButton;

    void Awake()
    {
        PlayButton.onClick.AddListener(OnPlayClicked);
    }

    void OnPlayClicked()
    {
		SoundModel.Instance.PlaySound(Assets.Main.SoundEnum.ButtonClick);
        // Closing every popup first matters because LevelEngineAir hides the table and freezes
        // play while any popup remains open.
        ScreenHolder.Instance.CloseAllPopups();
        ScreenHolder.Instance.ShowLevelScreen(GameModel.Instance._currentLevelID);
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "TutorialPopup/PlayButton");
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void Init()
    {
    }

    public void FadeIn()
    {
        Panel.transform.localScale = new Vector3(0, 0, 0);
        Holoville.HOTween.HOTween.To(Panel.transform, .5f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(Holoville.HOTween.EaseType.EaseOutBack));
    }
}
