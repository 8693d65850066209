/// <summary>
/// Background track numbers for SoundManager.PlayBackGround and StopBackGround.
/// </summary>
public enum ESoundTypes
{
    LevelsBackgroundMusic = 0,
    CatAnimation = 8
}
