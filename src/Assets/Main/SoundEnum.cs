namespace Assets.Main
{
    /// <summary>
    /// Effects that SoundModel.PlaySound plays, one clip each.
    /// </summary>
    public enum SoundEnum
    {
        ButtonClick,
        HitPlayer,
        HitWall,
        GameOver,
        Goal,
        Success
    }
}
