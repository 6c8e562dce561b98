/*
 * Popup whose button plays a click sound and closes all open popups at once, which lets a paused
 * level resume. FadeIn grows the panel from zero to full size over 0.5 s with an overshooting
 * ease.
 */
using UnityEngine;
using Assets.Main.src.app.storage;
using Assets.Main.src.app.model;

public class TutorialScorePopupView : MonoBehaviour
{
    public GameObject Panel;
    public UnityEngine.UI.Button Button;

    void Awake()
    {
        Button.onClick.AddListener(OnButtonClicked);
    }

    void OnButtonClicked()
    {
		SoundModel.Instance.PlaySound(Assets.Main.SoundEnum.ButtonClick);
        ScreenHolder.Instance.CloseAllPopups();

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
