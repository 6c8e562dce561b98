/*
 * Holds the global sound switch and plays short effect clips chosen by a SoundEnum value. The
 * on/off state lives in a private flag and is mirrored into the mute setting of the assigned
 * AudioSource. It is persisted through GameModel's _isSoundDesabled value, where 1 means off.
 * Start reads that value, so GameModel must have run Awake first, which Unity does before any
 * Start. The options popups flip the state with SetIsSoundEnabled and read it back with
 * GetIsSoundEnabled.
 */
using UnityEngine;
using Assets.Main;
using Assets.Main.src.app.storage;
using Holoville.HOTween;

namespace Assets.Main.src.app.model
{
    public class SoundModel : MonoBehaviour
    {
        public static SoundModel Instance;

        public AudioSource AudioSource;
        public AudioClip ButtonClickClip;
        public AudioClip HitPlayerClip;
        public AudioClip HitWallClip;
        public AudioClip GameOverClip;
        public AudioClip GoalClip;
        public AudioClip SuccessClip;

        /// <summary>
        /// Starts true and is then overwritten in Start from the saved setting.
        /// </summary>
        private bool _isSoundEnabled = true;

        void Awake()
        {
            Instance = this;
        }

        // Use this for initialization
        void Start()
        {
            // Starts the assigned source playing. Sound is switched off later by muting this
            // source, not by stopping it.
            AudioSource.Play();
            // Any stored value other than 1 enables sound, including the 0 that PlayerPrefs
            // returns for a key never written.
            if (GameModel.Instance._isSoundDesabled != 1)
            {
                SetIsSoundEnabled(true);
            }
            else
            {
                SetIsSoundEnabled(false);
            }
        }

        /// <summary>
        /// Every call writes all of GameModel's stored values through Save, including the call made
        /// from Start on each launch.
        /// </summary>
        public void SetIsSoundEnabled(bool isSoundEnabled)
        {
            AudioSource.mute = !isSoundEnabled;
            _isSoundEnabled = isSoundEnabled;
            if (isSoundEnabled)
            {
                GameModel.Instance._isSoundDesabled = 0;
            }
            else
            {
                GameModel.Instance._isSoundDesabled = 1;
            }
            GameModel.Instance.Save();
        }

        public bool GetIsSoundEnabled()
        {
            return _isSoundEnabled;
        }

        /// <summary>
        /// Each case plays its clip once at full volume scale on this object's AudioSource
        /// component. A value with no case plays nothing.
        /// </summary>
        public void PlaySound(SoundEnum sound)
        {
            switch (sound)
            {
                case SoundEnum.ButtonClick:
                    this.GetComponent<AudioSource>().PlayOneShot(ButtonClickClip, 1);
                    break;
                case SoundEnum.HitPlayer:
                    this.GetComponent<AudioSource>().PlayOneShot(HitPlayerClip, 1);
                    break;
                case SoundEnum.HitWall:
                    this.GetComponent<AudioSource>().PlayOneShot(HitWallClip, 1);
                    break;
                case SoundEnum.GameOver:
                    this.GetComponent<AudioSource>().PlayOneShot(GameOverClip, 1);
                    break;
                case SoundEnum.Goal:
                    this.GetComponent<AudioSource>().PlayOneShot(GoalClip, 1);
                    break;
                case SoundEnum.Success:
                    this.GetComponent<AudioSource>().PlayOneShot(SuccessClip, 1);
                    break;
            }
        }

    }
}
