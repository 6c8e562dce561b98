namespace Assets.Main
{
    /// <summary>
    /// Popups that ScreenHolder can show over a screen.
    /// </summary>
    public enum PopupEnum
    {
        Options,
        OptionsIngame,
        GameOver,
        Tutorial,
        TutorialScore,
        InternetConnect,
        FacebookConnect
    }
}
