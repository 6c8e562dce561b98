using UnityEngine;

/// <summary>
/// Holds the analytics tracker that every view logs through, and starts the game on the start
/// screen once every object in the scene is awake.
/// </summary>
public class MainContext : MonoBehaviour
{
    public static MainContext Instance;

    public GoogleAnalyticsV3 GoogleAnalyticsV3;

    void Awake()
    {
        Instance = this;
    }

    // ScreenHolder's Awake leaves every screen hidden, so the game opens here.
    void Start()
    {
        ScreenHolder.Instance.ShowStartScreen();
    }
}
