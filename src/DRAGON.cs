/// <summary>
/// Values of LocalData.GetNewDragon: 1 when the dragon has been gained, 0 before.
/// </summary>
public class DRAGON
{
    public const int ACTIVE = 1;
}
