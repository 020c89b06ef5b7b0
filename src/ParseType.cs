/*
 * Parse kinds numbered NONE = 0 to BUY_INGAME_ITEM = 15; LENGTH, 16, counts them all.
 */
using ui;
using ui.data;

public enum ParseType
{
    NONE = 0,

    FIRST_START,
    GAME_START,
    GAME_END,
    BUY_COIN,
    BUY_LIFE,
    BUY_JEWEL,
    COLL_COIN,
    BUY_ITEM,
    BUY_KEY,
    LEVEL_OPEN,
    FREEKEY,
    COIN_ACCEPT,
    HEART_ACCEPT,
    USE_INGAME_ITEM,
    BUY_INGAME_ITEM,
    LENGTH
};
