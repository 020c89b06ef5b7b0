/// <summary>
/// A stage's star type, numbered as the dragon slots 0 to 5. The codes are not in the same
/// order: SKY is "0106", NATURE "0104" and GOLD "0105".
/// </summary>
public enum STAR_TYPE
{
    NORMAL = 0,     // 0101
    ICE,            // 0102
    FIRE,           // 0103
    SKY,            // 0106
    NATURE,         // 0104
    GOLD,           // 0105
};
