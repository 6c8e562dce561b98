/*
 * Keeps game state in public fields on one static Instance and persists part of it with
 * PlayerPrefs. Awake sets Instance and loads the stored values at once, so other components can
 * read them from their own Start. Save writes every persisted field and flushes to disk. The
 * current scores, level ID, multiplayer flag, session game count and _currentMaxNumber are never
 * written, so they reset on each launch.
 */
using UnityEngine;
using Assets.Main;

namespace Assets.Main.src.app.storage
{
    public class GameModel : MonoBehaviour
    {
        private const string MaxScoreKey = "MaxScore";
        private const string GamesPlayedTotal = "GamesPlayedTotal";
        private const string Level5 = "Level5";
        private const string Level6 = "Level6";
        private const string Level7 = "Level7";
        private const string Level8 = "Level8";
        private const string Level9 = "Level9";
        private const string Level10 = "Level10";
        private const string Level11 = "Level11";
        private const string Level12 = "Level12";
        private const string Level13 = "Level13";
        private const string SoundsDisabled = "SoundsDisabled";

        public static GameModel Instance;

        /// <summary>
        /// Other classes such as ScreenHolder and SoundModel write these fields directly, and the
        /// values reach storage only when Save is called.
        /// </summary>
        public int _maxScore;
        public int _currentScore;
        public int _currentScore1;
        public int _currentScore2;
        /// <summary>
        /// Counts games started in this run. _gamesPlayedTotal is the loaded value plus the games
        /// started since, and only the total is saved.
        /// </summary>
        public int _gamesPlayed;
        public int _gamesPlayedTotal;
        public string _currentLevelID;
        public bool _currentLevelIsMultiplayer;
        public int _currentMaxNumber;

        public int _level5Lock;
        public int _level6Lock;
        public int _level7Lock;
        public int _level8Lock;
        public int _level9Lock;
        public int _level10Lock;
        public int _level11Lock;
        public int _level12Lock;
        public int _level13Lock;

        /// <summary>
        /// 1 means sound is off; SoundModel writes only 0 or 1 here.
        /// </summary>
        public int _isSoundDesabled;

        private void Awake()
        {
            Instance = this;
            Init();
        }

        private void Start()
        {
        }

        /// <summary>
        /// PlayerPrefs.GetInt returns 0 for a key never written, so on first launch every field
        /// loaded here is 0 and sound counts as enabled.
        /// </summary>
        public void Init()
        {
            _maxScore = PlayerPrefs.GetInt(MaxScoreKey);

            _gamesPlayedTotal = PlayerPrefs.GetInt(GamesPlayedTotal);

            _level5Lock = PlayerPrefs.GetInt(Level5);
            _level6Lock = PlayerPrefs.GetInt(Level6);
            _level7Lock = PlayerPrefs.GetInt(Level7);
            _level8Lock = PlayerPrefs.GetInt(Level8);
            _level9Lock = PlayerPrefs.GetInt(Level9);
            _level10Lock = PlayerPrefs.GetInt(Level10);
            _level11Lock = PlayerPrefs.GetInt(Level11);
            _level12Lock = PlayerPrefs.GetInt(Level12);
            _level13Lock = PlayerPrefs.GetInt(Level13);

            _isSoundDesabled = PlayerPrefs.GetInt(SoundsDisabled);
        }

        /// <summary>
        /// Writes all persisted values at once, so a caller saving one change also stores any
        /// unsaved change to the others.
        /// </summary>
        public void Save()
        {
            PlayerPrefs.SetInt(MaxScoreKey, _maxScore);

            PlayerPrefs.SetInt(GamesPlayedTotal, _gamesPlayedTotal);

            PlayerPrefs.SetInt(Level5, _level5Lock);
            PlayerPrefs.SetInt(Level6, _level6Lock);
            PlayerPrefs.SetInt(Level7, _level7Lock);
            PlayerPrefs.SetInt(Level8, _level8Lock);
            PlayerPrefs.SetInt(Level9, _level9Lock);
            PlayerPrefs.SetInt(Level10, _level10Lock);
            PlayerPrefs.SetInt(Level11, _level11Lock);
            PlayerPrefs.SetInt(Level12, _level12Lock);
            PlayerPrefs.SetInt(Level13, _level13Lock);

            PlayerPrefs.SetInt(SoundsDisabled, _isSoundDesabled);

            // Flushes the values to disk immediately rather than waiting for the application to
            // quit.
            PlayerPrefs.Save();
        }
    }
}
