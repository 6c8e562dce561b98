namespace Assets.Main
{
    /// <summary>
    /// Screens that ScreenHolder owns; the start screen comes first.
    /// </summary>
    public enum ScreenEnum
    {
        StartScreen,
        Level
    }
}
