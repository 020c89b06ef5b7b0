/// <summary>
/// Indexes of the first in-game tutorial of a stage, as TutorialManager.SetAppearInGameTutorial
/// picks them.
/// </summary>
public class Tutorial_ID
{
    public const int STAGE14 = 18;
    public const int STAGE23 = 22;
    public const int STAGE33 = 24;
    public const int STAGE62 = 28;
    public const int STAGE82 = 32;
    public const int STAGE147 = 37;
}
