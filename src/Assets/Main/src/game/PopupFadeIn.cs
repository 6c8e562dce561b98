using Holoville.HOTween;
using UnityEngine;

namespace Assets.Main.src.game
{
    /// <summary>
    /// Scales this object from zero to full size over one second when it first starts.
    /// </summary>
    public class PopupFadeIn : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
            this.transform.localScale = new Vector3(0, 0, 0);

            HOTween.To(transform, 1, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.EaseOutBack));
        }

        // Update is called once per frame
        void Update()
        {
            
        }
    }
}
