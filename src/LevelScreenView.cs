/*
 * Hosts one level at a time. LoadLevel destroys any current level, instantiates a prefab from
 * Resources by id, wires the level's game-over and options signals, turns AI on for single player,
 * parents the level under this object and logs an analytics event. On game over it saves
 * GameModel, logs the result and shows the game-over popup 1.5 s later. Options clicks open the
 * in-game options popup.
 */
using System.Collections;
using Assets.Main.src.app.model;
using strange.extensions.signal.impl;
using UnityEngine;

public class LevelScreenView : MonoBehaviour
{
    private GameObject _currentLevel;

    void Awake()
    {
    }

    void Start()
    {
    }

    void OnClickedOptionsButton()
    {
        Debug.Log("OnClickedOptionsButton");
		SoundModel.Instance.PlaySound(Assets.Main.SoundEnum.ButtonClick);
        ScreenHolder.Instance.ShowOptionsPopUpIngame();

        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Button", "Click", "LEvelScreen/OptionsButton");
    }

    public void LoadLevel(string levelId, bool isMultiplayer = false)
    {
        if (_currentLevel != null)
        {
            DestroyLevel();
        }
        _currentLevel = Instantiate(Resources.Load<GameObject>(levelId));
        // AddOnce detaches the handler after its first dispatch, so a level can trigger the
        // game-over flow only once. The options listener stays attached for the level's lifetime.
        _currentLevel.GetComponent<LevelEngineAir>().SignalGameOver.AddOnce(HandlerGameOver);
        _currentLevel.GetComponent<LevelEngineAir>().SignalOptionsClick.AddListener(() => OnClickedOptionsButton());
        _currentLevel.GetComponent<LevelEngineAir>()._isAIEnabled = !isMultiplayer;
        if (_currentLevel != null) _currentLevel.transform.SetParent(this.transform);
        MainContext.Instance.GoogleAnalyticsV3.LogEvent("Level", "LoadLevel", levelId);
    }

    void HandlerSignallevelInitialized()
    {

    }

    void HandlerGameOver()
    {
        Assets.Main.src.app.storage.GameModel.Instance.Save();
        MainContext.Instance.GoogleAnalyticsV3.LogEvent(Assets.Main.src.app.storage.GameModel.Instance._currentLevelID, "gameOver", Assets.Main.src.app.storage.GameModel.Instance._currentMaxNumber.ToString(), Assets.Main.src.app.storage.GameModel.Instance._currentScore);
        StartCoroutine(WaitForEnd());
    }

    IEnumerator WaitForEnd()
    {
        yield return new WaitForSeconds(1.5f);
        ScreenHolder.Instance.ShowGameOverPopup();
    }

    public void DestroyLevel()
    {
        if (_currentLevel != null)
        {
            Destroy(_currentLevel);
        }
    }

    void Update()
    {
    }
}
