/*
 * Popup with a single button that plays a click sound. If the connection check passes, it starts a
 * login when the user is not logged in and then closes itself; otherwise it closes itself and
 * opens the connection popup. FadeIn scales the panel from zero to full size over half a second
 * with an overshooting ease.
 */
using UnityEngine;
using Assets.Main.src.app.model;
using Assets.Main.src.user;
using UnityEngine.UI;
using Assets.Main.src;

public class FacebookConnectPopupView : MonoBehaviour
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
        if (FacebookUtil.IsInternetConnectionAwailable())
        {
            if (!UserManager.Instance.IsLoggendIn())
            {
                FacebookHelper.Instance.Login();
            }
            ScreenHolder.Instance.CloseLastPopup();
        }
        else
        {
            ScreenHolder.Instance.CloseLastPopup();
            ScreenHolder.Instance.ShowInternetConnectPopup();
        }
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
        // Setting the scale to zero first makes every FadeIn call replay the full grow-in, even
        // when the panel was already visible.
        Panel.transform.localScale = new Vector3(0,0,0);
        Holoville.HOTween.HOTween.To(Panel.transform, .5f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1,1,1)).Ease(Holoville.HOTween.EaseType.EaseOutBack));
    }
}
