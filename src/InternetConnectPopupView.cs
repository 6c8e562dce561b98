/*
 * Popup whose button plays a click sound and closes the most recently opened popup. FadeIn grows
 * the panel from zero to full scale over 0.5 s with an overshooting ease.
 */
using UnityEngine;
using Assets.Main.src.app.storage;
using Assets.Main.src.user;
using UnityEngine.UI;
using Assets.Main.src.app.model;

public class InternetConnectPopupView : MonoBehaviour
{
    public GameObject Panel;
    public Button Button;

    void Awake()
    {
        Button.onClick.AddListener(OnButtonClicked);
    }

    void OnButtonClicked()
    {
		SoundModel.Instance.PlaySound(Assets.Main.SoundEnum.ButtonClick);
        ScreenHolder.Instance.CloseLastPopup();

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
        // Setting the scale to zero first makes each call replay the grow-in from nothing.
        Panel.transform.localScale = new Vector3(0, 0, 0);
        Holoville.HOTween.HOTween.To(Panel.transform, .5f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(Holoville.HOTween.EaseType.EaseOutBack));
    }
}
