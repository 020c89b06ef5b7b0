/*
 * Network states numbered from NONE as 0; LENGTH, at 4, counts them.
 */
using ui;

public enum NetStatus
{
    NONE = 0,

    FIRST_START,
    GAME_START,
    GAME_END,

    LENGTH
};
