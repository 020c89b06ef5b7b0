/// <summary>
/// Which animation a block plays: SM_ANI uses its Animation component, SP_ANI its tk2d sprite
/// animator.
/// </summary>
public enum AniType
{
    SM_ANI = 0,
    SP_ANI,
};
