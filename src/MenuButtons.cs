/// <summary>
/// An index into SoundManager.Buttons.
/// </summary>
public enum MenuButtons
{
    ExtraButtons
}
