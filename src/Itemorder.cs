/// <summary>
/// The in-game item being used, in the order of the item buttons (slots 0 to 6). NONE means no
/// item is in use.
/// </summary>
public enum Itemorder
{
    NONE = 0,

    TRICKLE,        // 물방울
    SPOON,          // 숟가락
    STRAW,          // 빨대
    RAIN,           // 구름
    POCKET,         // 주머니
    CLEAN,          // 거품
    WAND,           // 요술봉
};
