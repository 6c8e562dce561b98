/*
 * Swaps the Image sprite on its object between two sprites and tracks which one is shown with a
 * flag that starts in the first state. Callers set the state explicitly when a popup opens and
 * flip it on each click.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.popup.options
{
    public class ToggleButton : MonoBehaviour
    {
        public Sprite FirstSprite;
        public Sprite SecondSprite;

        private bool _firstStateActive = true;

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        public void SwitchState()
        {
            _firstStateActive = !_firstStateActive;
            if (_firstStateActive)
            {
                gameObject.GetComponent<Image>().sprite = FirstSprite;
            }
            else
            {
                gameObject.GetComponent<Image>().sprite = SecondSprite;
            }
        }

        /// <summary>
        /// Sets the flag and the sprite together, so a later SwitchState shows the other sprite.
        /// </summary>
        public void SetIsFirstStateActive(bool isFirstStateActive)
        {
            if (isFirstStateActive)
            {
                _firstStateActive = true;
                gameObject.GetComponent<Image>().sprite = FirstSprite;
            }
            else
            {
                _firstStateActive = false;
                gameObject.GetComponent<Image>().sprite = SecondSprite;
            }
        }
    }
}
