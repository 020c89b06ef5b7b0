/// <summary>
/// Four directions follow NONE = 0, so LENGTH equals 5.
/// </summary>
public enum Popup_SP
{
    NONE = 0,

    UP,
    DOWN,
    LEFT,
    RIGHT,
    LENGTH
};
