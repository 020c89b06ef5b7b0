/// <summary>
/// The shape of a combo match. NONE is a plain match. The _1 and _2 four-block lines tell which
/// side of the stand block has two blocks.
/// </summary>
public enum ComboType
{
    NONE = 0,

    P3X3,
    P3X5,
    P4X1_1,
    P4X1_2,
    P1X4_1,
    P1X4_2,
    P5X1,
    P1X5,
};
